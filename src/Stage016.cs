/*
 * Runs the same four-prompt tap puzzle with the actions swapped. 'Tap Here' needs the panel and
 * 'Tap There' the word text. 'Tap Later' must be tapped on either target before TapLater's count
 * of about 2 s ends. 'Tap Now' needs the player to wait out TapNow's count, after which either
 * target gives AnswerRight. m_playIndex holds the step, the two flags choose between ChangeIndex
 * and AnswerWrong, and both count coroutines share m_countTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage016 : BaseStage
{
	public GameObject m_TherePanel;

	public GameObject m_BottomPanel;

	public GameObject m_RightPanel;

	public Text m_wordText;

	private float m_countTime;

	private int m_playIndex;

	private bool m_canTouchWordText;

	private bool m_canTouchTherePanel;

	public override void PrepareView()
	{
		StopCoroutine("TapLater");
		StopCoroutine("TapNow");
		m_playIndex = 0;
		m_countTime = 0;
		m_wordText.gameObject.SetActive(true);
		m_wordText.text = "Tap Here";
		m_canTouchWordText = false;
		m_canTouchTherePanel = true;
		// The bottom and right panel images have raycasts off here and in every later state, so
		// those images never take pointer hits.
		m_BottomPanel.GetComponent<Image>().raycastTarget = false;
		m_RightPanel.GetComponent<Image>().raycastTarget = false;
	}

	public override void StartStage()
	{
		base.StartStage();
	}

	public void OnClickUpWordText(BaseEventData eventData)
	{
		PointerEventData data = (PointerEventData)eventData;

		if (m_canTouchWordText)
		{
			ChangeIndex(((PointerEventData)eventData).position);
		}
		else
		{
			AnswerWrong(data.position.ToCanvasPoint());
			// A wrong tap in step 2 can only come after TapLater has run out and closed both
			// targets. This branch restores the prompt and reopens both targets without restarting
			// the count, so the next tap on either target advances.
			if (m_playIndex == 2)
			{
				m_countTime = 0;
				m_wordText.gameObject.SetActive(true);
				m_wordText.text = "Tap Later";
				m_canTouchTherePanel = true;
				m_canTouchWordText = true;

				m_BottomPanel.GetComponent<Image>().raycastTarget = false;
				m_RightPanel.GetComponent<Image>().raycastTarget = false;
			}
			// In step 3, a tap before TapNow finishes zeroes m_countTime, and the still-running
			// TapNow reads that field, so its 2 s wait starts over.
			if (m_playIndex == 3)
			{
				m_countTime = 0;
				m_wordText.gameObject.SetActive(true);
				m_wordText.text = "Tap Now";
				m_canTouchTherePanel = false;
				m_canTouchWordText = false;

				m_BottomPanel.GetComponent<Image>().raycastTarget = false;
				m_RightPanel.GetComponent<Image>().raycastTarget = false;
			}
		}
	}

	public void OnClickTherePanel(BaseEventData eventData)
	{
		PointerEventData data = (PointerEventData)eventData;

		if (m_canTouchTherePanel)
		{
			ChangeIndex(((PointerEventData)eventData).position);
		}
		else
		{
			AnswerWrong(data.position.ToCanvasPoint());
			if (m_playIndex == 2)
			{
				m_countTime = 0;
				m_wordText.gameObject.SetActive(true);
				m_wordText.text = "Tap Later";
				m_canTouchTherePanel = true;
				m_canTouchWordText = true;

				m_BottomPanel.GetComponent<Image>().raycastTarget = false;
				m_RightPanel.GetComponent<Image>().raycastTarget = false;
			}
			if (m_playIndex == 3)
			{
				m_countTime = 0;
				m_wordText.gameObject.SetActive(true);
				m_wordText.text = "Tap Now";
				m_canTouchTherePanel = false;
				m_canTouchWordText = false;

				m_BottomPanel.GetComponent<Image>().raycastTarget = false;
				m_RightPanel.GetComponent<Image>().raycastTarget = false;
			}
		}
	}

	/// <summary>
	/// The top and right handlers advance a step on every call and do not check the flags.
	/// </summary>
	public void OnClickTopPanel(BaseEventData eventData)
	{
		ChangeIndex(((PointerEventData)eventData).position);
	}

	public void OnClickRightPanel(BaseEventData eventData)
	{
		ChangeIndex(((PointerEventData)eventData).position);
	}

	public void ChangeIndex(Vector2 pos)
	{
		m_playIndex++;
		if (m_playIndex == 1)
		{
			m_wordText.gameObject.SetActive(true);
			m_wordText.text = "Tap There";
			m_canTouchTherePanel = false;
			m_canTouchWordText = true;

			m_BottomPanel.GetComponent<Image>().raycastTarget = false;
			m_RightPanel.GetComponent<Image>().raycastTarget = false;
		}
		if (m_playIndex == 2)
		{
			m_wordText.gameObject.SetActive(true);
			m_wordText.text = "Tap Later";
			m_canTouchTherePanel = true;
			m_canTouchWordText = true;
			m_countTime = 0;

			m_BottomPanel.GetComponent<Image>().raycastTarget = false;
			m_RightPanel.GetComponent<Image>().raycastTarget = false;

			StopCoroutine("TapLater");
			StartCoroutine("TapLater");
		}
		if (m_playIndex == 3)
		{
			// Stopping TapLater here keeps it from later hiding the 'Tap Now' text and closing
			// both targets.
			StopCoroutine("TapLater");
			m_wordText.gameObject.SetActive(true);
			m_wordText.text = "Tap Now";
			m_canTouchTherePanel = false;
			m_canTouchWordText = false;
			// Zeroed so TapNow counts a fresh 2 s rather than continuing from where TapLater
			// stopped.
			m_countTime = 0;

			m_BottomPanel.GetComponent<Image>().raycastTarget = false;
			m_RightPanel.GetComponent<Image>().raycastTarget = false;

			StopCoroutine("TapNow");
			StartCoroutine("TapNow");
		}
		if (m_playIndex == 4)
		{
			AnswerRight();
		}
	}

	private IEnumerator TapLater()
	{
		while (m_countTime < 2f)
		{
			m_countTime += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}

		// When the window closes, both targets become wrong, so later taps go through the step 2
		// branch of the click handlers.
		m_wordText.gameObject.SetActive(false);
		m_canTouchTherePanel = false;
		m_canTouchWordText = false;
	}

	private IEnumerator TapNow()
	{
		while (m_countTime < 2f)
		{
			m_countTime += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}

		// After the wait, the prompt hides and both targets open, so the next tap on either enters
		// step 4 and AnswerRight.
		m_wordText.gameObject.SetActive(false);
		m_canTouchTherePanel = true;
		m_canTouchWordText = true;
	}
}

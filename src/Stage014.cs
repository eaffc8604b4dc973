/*
 * Runs a four-prompt tap puzzle. m_playIndex holds the step, and the two flags decide whether a
 * tap on each target advances it or counts as wrong. 'Tap Here' needs the word text and 'Tap
 * There' the panel. 'Tap Later' accepts nothing until TapLater has waited about 2 s, then hides
 * the word and opens both targets. 'Tap Now' takes either target, and that fourth advance calls
 * AnswerRight at the tap position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage014 : BaseStage
{
	public GameObject m_TherePanel;

	public Text WordText; //Here, There, Later, or Now..

	private bool m_canTouchWordText;

	private bool m_canTouchTherePanel;

	private int m_playIndex;

	private float m_countTime;

	public override void PrepareView()
	{
		StopCoroutine("ChangeIndexCoroutine");
		StopCoroutine("TapLater");
		m_playIndex = 0;
		m_countTime = 0;
		WordText.gameObject.SetActive(true);
		WordText.text = "Tap Here";
		m_canTouchWordText = true;
		m_canTouchTherePanel = false;
	}

	public override void StartStage()
	{
		base.StartStage();
	}

	public void OnClickUpWordText(BaseEventData eventData)
	{
		if (m_canTouchWordText)
		{
			ChangeIndex(((PointerEventData)eventData).position);
		}
		else
		{
			AnswerWrong(((PointerEventData)eventData).position.ToCanvasPoint());
			// A wrong tap during 'Tap Later' zeroes the shared counter and restarts the wait, so
			// the player must hold still for a full 2 s again.
			if (m_playIndex == 2)
			{
				m_countTime = 0;
				StopCoroutine("TapLater");
				StartCoroutine("TapLater");
			}
		}
	}

	public void OnClickTherePanel(BaseEventData eventData)
	{
		if (m_canTouchTherePanel)
		{
			ChangeIndex(((PointerEventData)eventData).position);
		}
		else
		{
			AnswerWrong(((PointerEventData)eventData).position.ToCanvasPoint());
			if (m_playIndex == 2)
			{
				m_countTime = 0;
				StopCoroutine("TapLater");
				StartCoroutine("TapLater");
			}
		}
	}

	/// <summary>
	/// Each call moves one step; pos is used only by the fourth call, as the AnswerRight position,
	/// and later calls match no branch.
	/// </summary>
	public void ChangeIndex(Vector2 pos)
	{
		m_playIndex++;
		if (m_playIndex == 1)
		{
			WordText.gameObject.SetActive(true);
			WordText.text = "Tap There";
			m_canTouchTherePanel = true;
			m_canTouchWordText = false;
		}
		if (m_playIndex == 2)
		{
			WordText.gameObject.SetActive(true);
			WordText.text = "Tap Later";
			m_canTouchTherePanel = false;
			m_canTouchWordText = false;
			StopCoroutine("TapLater");
			StartCoroutine("TapLater");
		}
		if (m_playIndex == 3)
		{
			WordText.gameObject.SetActive(true);
			WordText.text = "Tap Now";
			m_canTouchTherePanel = true;
			m_canTouchWordText = true;
		}
		if (m_playIndex == 4)
		{
			AnswerRight(pos.ToCanvasPoint());
		}
	}

	/// <summary>
	/// Counts in 0.1 s ticks on the shared m_countTime, so zeroing that field from outside also
	/// restarts the count.
	/// </summary>
	private IEnumerator TapLater()
	{
		while (m_countTime < 2f)
		{
			m_countTime += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}


		WordText.gameObject.SetActive(false);
		m_canTouchTherePanel = true;
		m_canTouchWordText = true;
	}

	private IEnumerator ChangeIndexCoroutine()
	{
		yield return new WaitForSeconds(2f);
		ChangeIndex(Vector2.zero);
	}
}

/*
 * A drag puzzle: the answer word follows the pointer and, once inside the pass panel, slides to
 * (0,0), with AnswerRight 0.4 seconds later. Released outside the panel, it snaps back to its
 * starting spot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class Stage039 : BaseStage
{
	public Text m_answerText;
	public RectTransform m_passPanel;

	bool m_isInThePanel;
	Vector3 m_answerTextPosition = new Vector3();

	public override void PrepareView()
	{
		m_isInThePanel = false;

		if (LocalizationManager.CurrentLanguageCode.Contains ("zh-TW"))
		{
			m_answerText.transform.localPosition = new Vector3 (-166, 796);
		}
		// Captured after the zh-TW move, so the return spot matches that language's layout.
		m_answerTextPosition = m_answerText.GetComponent <RectTransform> ().localPosition;		
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnDragWord(BaseEventData eventData)
	{
		// Once the word has landed, further drags and releases do nothing.
		if (m_isInThePanel)
			return;

		PointerEventData pointerEventData = (PointerEventData)eventData;
		RectTransform draggedRect = pointerEventData.pointerDrag.GetComponent<RectTransform> ();
		draggedRect.anchoredPosition = GameHelper.ToCanvasPoint (pointerEventData.position);
		bool isInPanel = IsWordIncameraFrame (m_passPanel, new Vector3 (draggedRect.anchoredPosition.x, draggedRect.anchoredPosition.y));
		if (isInPanel)
		{
			m_isInThePanel = true;
			// Stopping first keeps a single pass sequence.
			StopCoroutine ("DelayPassAnimation");
			StartCoroutine ("DelayPassAnimation");
		}
	}

	public void OnWordPointUp(BaseEventData eventData)
	{
		if (m_isInThePanel)
			return;
		
		m_answerText.GetComponent <RectTransform> ().localPosition = m_answerTextPosition;
	}

	/// <summary>
	/// Half-open rectangle centred on the panel's localPosition; left and bottom edges count as
	/// inside, right and top do not.
	/// </summary>
	bool IsWordIncameraFrame(RectTransform panel, Vector3 pos)
	{
		bool isInside = false;
		if (pos.x >= panel.transform.localPosition.x - panel.rect.width * 0.5f)
		{
			if (pos.x < panel.transform.localPosition.x + panel.rect.width * 0.5f)
			{
				if (pos.y >= panel.transform.localPosition.y - panel.rect.height * 0.5f)
				{
					if (pos.y < panel.transform.localPosition.y + panel.rect.height * 0.5f)
					{
						isInside = true;
					}
				}
			}
		}

		return isInside;
	}

	IEnumerator DelayPassAnimation()
	{
		LeanTween.moveLocal (m_answerText.gameObject, new Vector3 (0f, 0f), 0.1f).setEase (LeanTweenType.easeOutSine);
		yield return new WaitForSeconds (0.4f);
		AnswerRight ();
	}
}

/*
 * Runs a drag-and-drop word puzzle: the touched word is lifted, follows the pointer while dragged,
 * and is checked against two screen areas. While the pointer is over ChangeColorPanel,
 * m_questionText2 takes the FORCED_SQUARE font and a second colour. Releasing over PassPanel snaps
 * the word beside PassPanel, moves it into m_sentenceGroup and plays WordAnimation, which ends in
 * AnswerRight. Releasing anywhere else restores the position saved in PrepareView and the default
 * look. PrepareView must run before any drag, since it arms m_canMove and records that return
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage018 : BaseStage {

	private bool m_canMove;

	/// <summary>
	/// Saved in PrepareView after the zh-TW layout change, so a failed drop sends m_questionText2
	/// back to the position used for the current language.
	/// </summary>
	private Vector2 m_questionTextPos;

	public RectTransform PassPanel;
	public RectTransform ChangeColorPanel;
	public GameObject m_sentenceGroup;
	public GameObject m_questionText2;
	public GameObject m_questionText3;

	public Font JosefinSansRegular;
	public Font FORCED_SQUARE;
	public override void PrepareView ()
	{
		m_canMove = true;
		if(I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("zh-TW")){
			m_questionText2.transform.localPosition = new Vector3(256,762);
			m_questionText2.transform.localScale = Vector3.one * 1.3f;
			m_questionText3.transform.localPosition = new Vector3(74,m_questionText3.transform.localPosition.y);
		}
		m_questionTextPos = m_questionText2.GetComponent<RectTransform> ().anchoredPosition;
	}
	public override void StartStage ()
	{
		base.StartStage ();
	}

	public void OnPointerDownWord(BaseEventData eventData){
		PointerEventData pData = (PointerEventData)eventData;
		GameObject target = pData.pointerDrag;
		// Lifts the pressed object 80 units on touch. This runs even after m_canMove is cleared,
		// and no release handler lowers it again.
		target.GetComponent<RectTransform>().anchoredPosition += Vector2.up * 80;
	}

	public void OnDragWord(BaseEventData eventData){
		if (!m_canMove) {
			return;
		}
		PointerEventData pData = (PointerEventData)eventData;
		Vector2 pointerDelta = pData.delta;
		GameObject target = pData.pointerDrag;
		// The pixel delta is scaled by 2272 / Screen.height, so on a 1136-pixel-tall screen a
		// 10-pixel move becomes 20 units.
		target.GetComponent<RectTransform>().anchoredPosition = target.GetComponent<RectTransform>().anchoredPosition + pointerDelta * (2272f / Screen.height);

		// The look of m_questionText2 changes whichever object is dragged. It is re-checked on
		// every drag event, so leaving the panel brings back the default font and colour.
		if (RectTransformUtility.RectangleContainsScreenPoint (ChangeColorPanel, pData.position, Camera.main)) {
			m_questionText2.GetComponent<Text> ().font = FORCED_SQUARE;
			m_questionText2.GetComponent<Text> ().color = OGGameUtil.HexToColor ("804729");
		} else {
			m_questionText2.GetComponent<Text> ().font = JosefinSansRegular;
			m_questionText2.GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEE");
		}
	}

	public void OnEndDragWord(BaseEventData eventData){
		if (!m_canMove) {
			return;
		}
		PointerEventData pData = (PointerEventData)eventData;
		GameObject target = pData.pointerDrag;
		RectTransform targetRect = target.GetComponent<RectTransform> ();

		if (RectTransformUtility.RectangleContainsScreenPoint (PassPanel, pData.position, Camera.main)) {
			// Clearing m_canMove first stops later drag and end-drag events from moving the word
			// while it animates.
			m_canMove = false;
			Vector3 endPos = Vector3.zero;
			// The snap offset from PassPanel depends on the language: +16.7, +4.2 for zh-TW,
			// otherwise +23.4 on x only.
			if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains ("zh-TW")) {
				endPos = new Vector3 (PassPanel.anchoredPosition.x + 16.7f, PassPanel.anchoredPosition.y + 4.2f);
			}else{
				endPos = new Vector3 (PassPanel.anchoredPosition.x + 23.4f, PassPanel.anchoredPosition.y);
			}
			LeanTween.move (targetRect, endPos, 0.3f);
			targetRect.transform.SetParent (m_sentenceGroup.transform);
			StartCoroutine ("WordAnimation");
		} else {
			// A miss resets m_questionText2's position, font, colour and scale, rather than those
			// of the dragged target.
			m_questionText2.GetComponent<RectTransform> ().anchoredPosition = m_questionTextPos;
			m_questionText2.GetComponent<Text> ().font = JosefinSansRegular;
			m_questionText2.GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEE");
			m_questionText2.transform.localScale = Vector3.one;
		}
	}

	IEnumerator WordAnimation(){
		// Waits for the 0.3 s move tween, then bounces the whole sentence group 30 units up and
		// back down. AnswerRight is reached 0.9 s after the drop.
		yield return new WaitForSeconds (0.3f);
		LeanTween.moveLocalY (m_sentenceGroup, m_sentenceGroup.transform.localPosition.y + 30, 0.1f).setEase (LeanTweenType.easeOutSine);
		yield return new WaitForSeconds (0.1f);
		LeanTween.moveLocalY (m_sentenceGroup, m_sentenceGroup.transform.localPosition.y - 30, 0.1f).setEase (LeanTweenType.easeInSine);
		yield return new WaitForSeconds (0.5f);
		AnswerRight ();
	}
}

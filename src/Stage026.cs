/*
 * Shows a window that can be dragged only sideways, within ±220 units, and passes when the close
 * panel is released. OnTouchClosePanelPointerUp locks dragging and starts DelayPass. DelayPass
 * hides the window, shows an alert for 2 s, then hides the window group and calls AnswerRight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage026 : BaseStage {

	public GameObject m_windowGroup;

	public Image m_windowImage;
	public Image m_windowBGImage;
	public Image m_windowFrameImage;
	public Text m_alertText;
	public Text m_explainText;

	bool m_isStagePass;

	public override void PrepareView ()
	{
		IsShowPassAnimation = true;
		m_isStagePass = false;
	}
	public override void StartStage ()
	{
		base.StartStage ();
	}

	public void OnTouchClosePanelPointerUp(){
		// Setting m_isStagePass first ends dragging. Calling again restarts DelayPass, so the 2.3
		// s sequence runs from the last release.
		m_isStagePass = true;
		StopCoroutine ("DelayPass");
		StartCoroutine ("DelayPass");
	}

	public void OnDragWindow(BaseEventData eventData){
		if (m_isStagePass) {
			return;
		}
		PointerEventData pData = (PointerEventData)eventData;
		RectTransform window = pData.pointerDrag.GetComponent<RectTransform>();
		Vector2 pointerDelta = pData.delta;
		// Clamp example: at x 200, a 15-pixel drag on a 2272-pixel-tall screen reaches 215. A
		// further 15 pixels would give 230, which is clamped to 220.
		window.anchoredPosition = new Vector2(window.anchoredPosition.x + pointerDelta.x * (2272f / Screen.height), window.anchoredPosition.y);
		if (window.anchoredPosition.x < -220) {
			window.anchoredPosition = new Vector2 (-220,window.anchoredPosition.y);
		} else if(window.anchoredPosition.x > 220){
			window.anchoredPosition = new Vector2 (220,window.anchoredPosition.y);
		}
	}

	public void OnDragEndWindow(BaseEventData eventData){
		if(m_isStagePass)return;
		PointerEventData pData = (PointerEventData)eventData;
		RectTransform window = pData.pointerDrag.GetComponent<RectTransform>();
		// The same ±220 clamp is applied again when the drag ends.
		if (window.anchoredPosition.x < -220) {
			window.anchoredPosition = new Vector2 (-220,window.anchoredPosition.y);
		}
		if (window.anchoredPosition.x > 220) {
			window.anchoredPosition = new Vector2 (220,window.anchoredPosition.y);
		}
	}

	IEnumerator DelayPass(){
		yield return new WaitForSeconds (0.3f);
		// After 0.3 s only the window picture and background are hidden, and the alert is shown;
		// the rest of the group stays until the 2 s alert ends.
		m_windowImage.gameObject.SetActive (false);
		m_windowBGImage.gameObject.SetActive (false);
		m_alertText.gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		m_alertText.gameObject.SetActive (false);
		m_windowGroup.SetActive (false);
		AnswerRight ();
	}

	public override void ShowExplain ()
	{
		// Fades m_explainText's alpha up to 1 over 0.3 s.
		LeanTween.textAlpha (m_explainText.GetComponent<RectTransform> (), 1, 0.3f).setEase (LeanTweenType.easeInOutSine);
	}
}

/*
 * Runs a pinch puzzle. A coroutine started in StartStage polls two-finger touches each frame and
 * shrinks the phone image as the fingers close, passing once its target scale falls to 0.5 or
 * below. Side handlers slide a word text away on a long drag and flash an alert frame for one
 * second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Net.Mail;
using System.Net.Security;
using System.Collections.Generic;

public class Stage073 : BaseStage {

	//---------------------------------------
	// Public
	//---------------------------------------
	public UnityEngine.UI.Text m_explainText;
	public UnityEngine.UI.Image m_phoneImage;
	public UnityEngine.UI.Image m_thumbImage;
	public UnityEngine.UI.Image m_alertFrameImage;
	public UnityEngine.UI.Text m_wordMicroText;
	public UnityEngine.UI.Text m_wordPhoneText;

	//---------------------------------------
	// Private
	//---------------------------------------
	bool m_isPass;
	/// <summary>
	/// Set while the alert coroutine runs, so further presses are ignored until the frame hides
	/// again.
	/// </summary>
	bool m_isAnimation;
	/// <summary>
	/// Pinch delta of the previous two-finger frame; a frame is applied only if its delta is not
	/// below this one.
	/// </summary>
	float m_lastDeltaMagnitudeDiff;
	/// <summary>
	/// Target scale of the last applied frame; it starts at zero, so the first applied frame only
	/// cancels tweens.
	/// </summary>
	Vector3 m_lastScale;
	Vector2 m_textPosition;
	/// <summary>
	/// Scale change per pixel of pinch: fingers closing by 20 px shrink the image by 0.2.
	/// </summary>
	float m_zoomIn_zoomInSpeed = 0.01f;

	//---------------------------------------
	// Public - Override Methods
	//---------------------------------------
	public override void PrepareView () {
		IsShowPassAnimation = true;
		m_isAnimation = false;
		m_lastScale = Vector3.zero;
	}

	public override void StartStage() {
		base.StartStage ();
		StopCoroutine ("DetectTouch");
		StartCoroutine ("DetectTouch");
	}

	public override void ShowExplain() {
		LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
	}

	//---------------------------------------
	// Public - UI Methods
	//---------------------------------------
	public void OnTouchTextPointerDown(BaseEventData baseEventData) {
		m_textPosition = Input.mousePosition;
	}

	public void OnTouchTextDrag(BaseEventData baseEventData) {
		// The stored Vector2 is widened with z at 0; moving more than 50 px from the press slides
		// the text to local x 350.
		if(Vector3.Distance(m_textPosition, Input.mousePosition) > 50f) {
			LeanTween.cancel(m_wordPhoneText.gameObject);
			LeanTween.moveLocalX(m_wordPhoneText.gameObject, 350f, 0.1f).setEase(LeanTweenType.easeOutSine);
		}
	}

	public void OnAlertPointerDown() {
		if(!m_isAnimation) {
			m_isAnimation = true;
			StopCoroutine("ShowAlertMessage");
			StartCoroutine("ShowAlertMessage");
		}
	}

	IEnumerator ShowAlertMessage() {
		m_alertFrameImage.gameObject.SetActive (true);
		yield return new WaitForSeconds (1f);
		m_alertFrameImage.gameObject.SetActive (false);
		m_isAnimation = false;
	}

	IEnumerator DetectTouch() {
		while(!m_isPass) {
			if(!GameMgr.IsPausing()) {
				if(Input.touchCount == 2) {
					Touch touch0 = Input.GetTouch(0);
					Touch touch1 = Input.GetTouch(1);

					Vector2 touch0PrevPos = touch0.position - touch0.deltaPosition;
					Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;

					float prevTouchDeltaMag = (touch0PrevPos - touch1PrevPos).magnitude;
					float touchDeltaMag = (touch0.position - touch1.position).magnitude;

					// Negative when the fingers close, positive when they spread.
					float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

					if(deltaMagnitudeDiff >= m_lastDeltaMagnitudeDiff) {
						// Example: scale 1.0 and a delta of -10 give 1.0 + -10 * 0.01 = 0.9.
						Vector3 scaleTo = m_phoneImage.transform.localScale + Vector3.one * deltaMagnitudeDiff * m_zoomIn_zoomInSpeed;
						// A target larger than the last one, as when spreading, is not applied;
						// running tweens are only cancelled.
						if(scaleTo.x > m_lastScale.x) {
							LeanTween.cancel(m_phoneImage.gameObject);
						}else if(scaleTo.x <= 0.5f) {
							// Set before the yield so the loop ends after AnswerRight instead of
							// passing again.
							m_isPass = true;
							LeanTween.scale(m_phoneImage.gameObject, Vector3.one * 0.2f, 0.1f).setEase(LeanTweenType.easeOutSine);
							yield return new WaitForSeconds(0.1f);
							AnswerRight();
						}else {
							LeanTween.scale(m_phoneImage.gameObject, scaleTo, 0.01f);
						}

						// Above 1.2 the phone is drawn at index 4; otherwise the thumb takes index
						// 4 and is drawn over it.
						if(m_phoneImage.transform.localScale.x > 1.2f) {
							m_phoneImage.transform.SetSiblingIndex(4);
						}else {
							m_phoneImage.transform.SetSiblingIndex(3);
							m_thumbImage.transform.SetSiblingIndex(4);
						}

						m_lastScale = scaleTo;
					}

					m_lastDeltaMagnitudeDiff = deltaMagnitudeDiff;
				}
			}	

			yield return new WaitForEndOfFrame();
		}
	}
}

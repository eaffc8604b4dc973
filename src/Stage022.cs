/*
 * Lets the player swipe the elephant image and the elephant word text off screen sideways, and
 * passes once both are gone. OnObjectDrag moves the dragged object on x only. When the object
 * passes 80% of half the screen width either way, it records the direction, marks that object as
 * passed and starts MoveAnimation to slide it out. The two objects are told apart by substrings of
 * their GameObject names, so renaming them breaks the logic. Presses on the image count as wrong
 * until the elephant has been swiped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class Stage022 : BaseStage {

	public Image m_elephantImage;
	public Text m_questionLeftText;
	public Text m_questionRightText;
	public Text m_elephantWordText;
	public Text m_explainText;
	/// <summary>
	/// Shared by both objects. MoveAnimation reads it before its first yield, so each swipe uses
	/// the direction set just before its own StartCoroutine.
	/// </summary>
	AnimationDirection m_direction;
	bool m_isElephantPass;
	bool m_isElephantWordPass;
	enum AnimationDirection{
		None,
		Left,
		Right,
		Top,
		Bottom
	}

	public override void PrepareView ()
	{
		m_direction = AnimationDirection.None;
		m_isElephantPass = false;
		m_isElephantWordPass = false;
		if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains ("zh-TW")) {
			m_questionLeftText.transform.localPosition = new Vector3 (-251,m_questionLeftText.transform.localPosition.y);
			m_questionRightText.transform.localPosition = new Vector3 (211,m_questionRightText.transform.localPosition.y);
			m_elephantWordText.transform.localPosition = new Vector3 (-84,m_elephantWordText.transform.localPosition.y);
		}

	}

	public override void StartStage ()
	{
		base.StartStage ();
	}

	public void OnObjectDrag(BaseEventData eventData){
		if (m_isElephantPass && m_isElephantWordPass) {
			return;
		}
		PointerEventData pData = (PointerEventData)eventData;
		Vector2 pointerDelta = pData.delta;
		GameObject target = pData.pointerDrag;
		// An object that has already passed ignores further drags, while the other one can still
		// move.
		if (target.name.Contains ("Elephant Image") && m_isElephantPass) {
			return;
		}
		if (target.name.Contains ("Elephant Word Text") && m_isElephantWordPass) {
			return;
		}
		// Only x changes. A 10-pixel drag on a 1136-pixel-tall screen adds 20 units.
		pData.pointerDrag.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (pData.pointerDrag.GetComponent<RectTransform> ().anchoredPosition.x + pointerDelta.x * (2272f / Screen.height), pData.pointerDrag.GetComponent<RectTransform> ().anchoredPosition.y);

		if (target.name.Contains ("Elephant Image") || target.name.Contains ("Elephant Word Text")) {
			float halfScreenWidth = Screen.width / 2f;
			// Example: with Screen.width 1080, halfScreenWidth is 540 and the swipe triggers at x
			// ≤ -432 or x ≥ 432. The threshold comes from screen pixels, while x is in anchored
			// units.
			if (pData.pointerDrag.GetComponent<RectTransform> ().anchoredPosition.x <= -halfScreenWidth * 0.8f) { //Move left
				m_direction = AnimationDirection.Left;
				StartCoroutine("MoveAnimation", target.gameObject);
				if (target.name.Contains ("Elephant Image")) {
					m_isElephantPass = true;
				} else if (target.name.Contains ("Elephant Word Text")){
					m_isElephantWordPass = true;
				}
			} else if (pData.pointerDrag.GetComponent<RectTransform> ().anchoredPosition.x >= halfScreenWidth * 0.8f) { //Move right
				m_direction = AnimationDirection.Right;
				StartCoroutine("MoveAnimation", target.gameObject);
				if (target.name.Contains ("Elephant Image")) {
					m_isElephantPass = true;
				} else if (target.name.Contains ("Elephant Word Text")){
					m_isElephantWordPass = true;
				}
			}
		}
	}

	IEnumerator MoveAnimation(GameObject obj){
		float leantweenTime = 1;
		switch (m_direction) {
		case AnimationDirection.Right:
			LeanTween.moveLocalX (obj, 1289, leantweenTime).setEase (LeanTweenType.easeInSine);
			break;
		case AnimationDirection.Left:
			LeanTween.moveLocalX (obj, -1289, leantweenTime).setEase (LeanTweenType.easeInSine);
			break;
		}
		// After the 1 s slide plus 0.5 s, this checks whether both objects are out. Only then does
		// it fade in the explanation text and call AnswerRight 1.5 s later.
		yield return new WaitForSeconds (leantweenTime + 0.5f);
		if (m_isElephantPass && m_isElephantWordPass) {
			LeanTween.textAlpha (m_explainText.GetComponent<RectTransform> (), 1, 0.5f).setEase (LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds (leantweenTime + 0.5f);
			AnswerRight ();
		}
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Both pressing and releasing on the image report a wrong answer while the elephant is still
	/// on screen.
	/// </summary>
	public void OnPointerUpImage(BaseEventData eventData){
		if (m_isElephantPass) return;
		AnswerWrong (eventData);
	}
	public void OnPointerDownImage(BaseEventData eventData){
		if (m_isElephantPass)return;
		AnswerWrong (eventData);
	}
}

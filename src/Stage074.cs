/*
 * Runs a tilt puzzle: a coroutine reads the accelerometer each frame and marks the device upside
 * down while acceleration.y is at least 0.2, and a button tap passes only in that state. Taps on
 * the tree, door or monitor, or on the button while not upside down, play a short bump and then
 * call AnswerWrong. The correct tap bumps the button, swaps Text2 for Text1 and calls AnswerRight
 * half a second later. A shared busy flag blocks new taps while any bump runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Net.Mail;
using System.Net.Security;
using System.Collections.Generic;

public class Stage074 : BaseStage {

	//---------------------------------------
	// Public
	//---------------------------------------
	public GameObject Text2;
	public GameObject Text1;
	public GameObject MonitorImage;
	public GameObject DoorImage;
	public GameObject TreeImage;
	public GameObject ButtonImage;

	//---------------------------------------
	// Private
	//---------------------------------------
	bool m_isUpsideDown;
	/// <summary>
	/// Set once the correct tap starts; later button taps are then ignored.
	/// </summary>
	bool m_isGamePass;
	/// <summary>
	/// Busy flag held for each bump coroutine, about one frame plus 0.6 s, so taps cannot start a
	/// second animation.
	/// </summary>
	bool isButtonAct;

	//---------------------------------------
	// Public - Override Methods
	//---------------------------------------
	public override void PrepareView () {
		m_isGamePass = false;
		m_isUpsideDown = false;
		IsShowPassAnimation = true;
	}

	public override void StartStage() {
		base.StartStage ();

		StopCoroutine ("DetectDirection");
		StartCoroutine ("DetectDirection");
	}

	//---------------------------------------
	// Public - UI Methods
	//---------------------------------------
	public void OnClickButtonImage(BaseEventData data) {
		if (m_isGamePass) {
			return;
		}

		// 버튼이 눌려지고 있을 때는, 리턴시킵니다.
		if (isButtonAct) {
			return;
		}

		// The editor has no accelerometer and DetectDirection's loop does not run there, so the
		// tilt condition is treated as met.
		if (Application.isEditor) {
			m_isUpsideDown = true;
		}

		// 정답 처리를 합니다.
		if (m_isUpsideDown == false) {
			StartCoroutine ("ButtonImageError",data);
		} else {
			if (m_isGamePass == false) {
				m_isGamePass = true;
				StartCoroutine ("ButtonClickPass", data);
			}
		}
	}

	public void OnClickTreeImage(BaseEventData data) {
		// 버튼이 눌려지고 있을 때는, 리턴시킵니다.
		if (isButtonAct) {
			return;
		}
		StartCoroutine ("TreeImageError",data);
	}

	public void OnClickDoorImage(BaseEventData data) {
		// 버튼이 눌려지고 있을 때는, 리턴시킵니다.
		if (isButtonAct) {
			return;
		}
		StartCoroutine ("DoorImageError",data);
	}

	public void OnClickMonitorImage(BaseEventData data) {
		// 버튼이 눌려지고 있을 때는, 리턴시킵니다.
		if (isButtonAct) {
			return;
		}
		StartCoroutine ("MonitorImageError",data);
	}
		
	IEnumerator ButtonImageError(BaseEventData data) {
		isButtonAct = true;
		// Snaps to scale 1 so the bump starts from rest, grows to 1.05 over 0.1 s, returns over
		// 0.1 s, then waits 0.5 s more before the wrong answer is reported.
		LeanTween.scale (ButtonImage.GetComponent<RectTransform> (), Vector2.one, 0.01f);
		yield return new WaitForEndOfFrame ();
		LeanTween.scale (ButtonImage.GetComponent<RectTransform> (), new Vector2 (1.05f, 1.05f), 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.scale (ButtonImage.GetComponent<RectTransform> (), Vector2.one, 0.1f);
		yield return new WaitForSeconds (0.5f);
		AnswerWrong (data);
		// Cleared only after AnswerWrong returns, so taps stay blocked through the whole bump.
		isButtonAct = false;
	}

	IEnumerator TreeImageError(BaseEventData data) {
		isButtonAct = true;
		// Same bump as the button error, applied to the tree image.
		LeanTween.scale (TreeImage.GetComponent<RectTransform> (), Vector2.one, 0.01f);
		yield return new WaitForEndOfFrame ();
		LeanTween.scale (TreeImage.GetComponent<RectTransform> (), new Vector2 (1.05f, 1.05f), 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.scale (TreeImage.GetComponent<RectTransform> (), Vector2.one, 0.1f);
		yield return new WaitForSeconds (0.5f);
		AnswerWrong (data);
		isButtonAct = false;
	}

	IEnumerator DoorImageError(BaseEventData data) {
		isButtonAct = true;
		LeanTween.scale (DoorImage.GetComponent<RectTransform> (), Vector2.one, 0.01f);
		yield return new WaitForEndOfFrame ();
		LeanTween.scale (DoorImage.GetComponent<RectTransform> (), new Vector2 (1.05f, 1.05f), 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.scale (DoorImage.GetComponent<RectTransform> (), Vector2.one, 0.1f);
		yield return new WaitForSeconds (0.5f);
		AnswerWrong (data);
		isButtonAct = false;
	}

	IEnumerator MonitorImageError(BaseEventData data) {
		isButtonAct = true;
		LeanTween.scale (MonitorImage.GetComponent<RectTransform> (), Vector2.one, 0.01f);
		yield return new WaitForEndOfFrame ();
		LeanTween.scale (MonitorImage.GetComponent<RectTransform> (), new Vector2 (1.05f, 1.05f), 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.scale (MonitorImage.GetComponent<RectTransform> (), Vector2.one, 0.1f);
		yield return new WaitForSeconds (0.5f);
		AnswerWrong (data);
		isButtonAct = false;
	}


	IEnumerator ButtonClickPass(BaseEventData data) {
		isButtonAct = true;
		LeanTween.scale (ButtonImage.GetComponent<RectTransform> (), Vector2.one, 0.01f);
		yield return new WaitForEndOfFrame ();
		LeanTween.scale (ButtonImage.GetComponent<RectTransform> (), new Vector2 (1.05f, 1.05f), 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.scale (ButtonImage.GetComponent<RectTransform> (), Vector2.one, 0.1f);
		yield return new WaitForSeconds (0.5f);
		// Stopping first keeps a second PassAnimation from overlapping one already running.
		StopCoroutine ("PassAnimation");
		StartCoroutine ("PassAnimation",data);
		// The busy flag clears right after PassAnimation starts, but m_isGamePass still blocks
		// further button taps.
		isButtonAct = false;
	}

	IEnumerator DetectDirection() {
		// In the editor the body never runs, so m_isUpsideDown is changed only by the tap handler.
		while(!Application.isEditor) {
			// At or above 0.2 the device counts as upside down; any lower reading resets it to
			// false on the next frame.
			if(Input.acceleration.y >= 0.2f) {
				m_isUpsideDown = true;
			}else {
				m_isUpsideDown = false;
			}
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator PassAnimation(BaseEventData data) {
		// Swaps the two texts, then waits half a second before reporting the right answer.
		Text2.SetActive (false);
		Text1.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		AnswerRight (data);
	}
}

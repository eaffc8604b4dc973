/*
 * Runs a stage that passes by tilting the device. A coroutine polls the accelerometer each frame.
 * Once its z component reaches 0.75, it locks the stage and starts a sequence that waits for the
 * tilt to ease, squashes the elephant image flat and calls AnswerRight. The unicycle, elephant and
 * curtain images can be slid horizontally, but releasing any of them before the tilt counts as a
 * wrong answer and tweens the image back to its cached start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage015 : BaseStage
{
	public Image UnicycleImage;
	public Image ElephantSImage;
	public Image CurtainImage;
	public Text ExplainText;
	/// <summary>
	/// Zero marks a position not yet cached. PrepareView records the layout position on first use
	/// and restores it on later calls.
	/// </summary>
	private Vector2 unicycleImagePos = Vector2.zero;
	private Vector2 elephantImagePos = Vector2.zero;
	private Vector2 curtainImagePos = Vector2.zero;

	private bool isPass = false;

	public override void PrepareView ()
	{
		isPass = false;
		IsShowPassAnimation = true;
		RectTransform unicycleRT = UnicycleImage.GetComponent<RectTransform> ();
		if (Vector2.zero == unicycleImagePos) {
			unicycleImagePos = unicycleRT.anchoredPosition;
		}
		unicycleRT.anchoredPosition = unicycleImagePos;
		RectTransform elephantRT = ElephantSImage.GetComponent<RectTransform> ();
		if (Vector2.zero == elephantImagePos) {
			elephantImagePos = elephantRT.anchoredPosition;
		}
		elephantRT.anchoredPosition = elephantImagePos;
		RectTransform curtainRT = CurtainImage.GetComponent<RectTransform> ();
		if (Vector2.zero == curtainImagePos) {
			curtainImagePos = curtainRT.anchoredPosition;
		}
		curtainRT.anchoredPosition = curtainImagePos;
		ExplainText.gameObject.SetActive (false);
		// Cancels a running squash tween before the scale reset, so the tween cannot overwrite it.
		LeanTween.cancel (ElephantSImage.gameObject);
		elephantRT.localScale = Vector3.one;
	}

	public override void StartStage ()
	{
		base.StartStage ();
		StartCoroutine ("DetectDirection");
	}

	public override void EndStage ()
	{
		base.EndStage ();
		StopCoroutine ("DetectDirection");
		StopCoroutine ("WaitToPass");
		LeanTween.cancel (ElephantSImage.gameObject);
		LeanTween.cancel (UnicycleImage.gameObject);
		LeanTween.cancel (CurtainImage.gameObject);
	}

	public override void ShowExplain ()
	{
		base.ShowExplain ();
		ExplainText.gameObject.SetActive (true);
	}

	private IEnumerator DetectDirection()
	{
		// Polls once per frame while the view is shown. In the editor the accelerometer is never
		// checked, so the stage cannot pass this way there.
		while (true == m_view.activeSelf) {
			if (false == Application.isEditor) {
				if (Input.acceleration.z >= 0.75f) {
					// isPass makes the drag and release handlers return at once, so no wrong
					// answers are counted during the pass sequence.
					isPass = true;
					StopCoroutine ("DetectDirection");
					StartCoroutine ("WaitToPass");
					break;
				}
			}
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForEndOfFrame ();
	}

	private IEnumerator WaitToPass()
	{
		OGAudioMgr.Instance.PlaySfx (GameMgr.Audios.BtnClickSFX);
		// Waits until z falls back to 0.75 or below before continuing. In the editor the loop
		// exits at once.
		while (true == m_view.activeSelf) {
			if (false == Application.isEditor) {
				if (Input.acceleration.z <= 0.75f) {
					break;
				}
			} else {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds (2.5f);
		RectTransform ElephantSImageRectTransform = ElephantSImage.GetComponent<RectTransform> ();
		// A target scale with y and z of 0 flattens the elephant while widening it to 1.4 over 0.3
		// s.
		LeanTween.scale (ElephantSImageRectTransform, new Vector3(1.4f, 0f), 0.3f);
		yield return new WaitForSeconds (1f);
		// Passes only if the view is still shown after the waits.
		if (true == m_view.activeSelf) {
			AnswerRight ();
		}
	}

	public void OnDragUnicycleImage(BaseEventData baseEventdata)
	{
		if (true == isPass) {
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)baseEventdata;
		Vector2 delta = pointerEventData.delta;
		RectTransform unicycleRT = UnicycleImage.GetComponent<RectTransform> ();
		// Only x changes. The delta is scaled by 2272/Screen.height, so 10 pixels on a
		// 1136-pixel-tall screen moves the image 20 units.
		unicycleRT.anchoredPosition = new Vector2(unicycleRT.anchoredPosition.x + 
			delta.x*(2272f/Screen.height),  unicycleRT.anchoredPosition.y);
	}

	public void OnPointerUpUnicycleImage(BaseEventData baseEventdata)
	{
		if (true == isPass) {
			return;
		}
		// Any release before the tilt pass is a wrong answer. Cancelling first keeps repeated
		// releases from stacking return tweens.
		AnswerWrong ();
		LeanTween.cancel (UnicycleImage.gameObject);
		RectTransform unicycleRT = UnicycleImage.GetComponent<RectTransform> ();
		LeanTween.move (unicycleRT, unicycleImagePos, 0.1f);
	}

	public void OnDragElephantSImage(BaseEventData baseEventdata)
	{
		if (true == isPass) {
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)baseEventdata;
		Vector2 delta = pointerEventData.delta;
		RectTransform elephantRT = ElephantSImage.GetComponent<RectTransform> ();
		elephantRT.anchoredPosition = new Vector2(elephantRT.anchoredPosition.x + 
			delta.x*(2272f/Screen.height),  elephantRT.anchoredPosition.y);
	}

	public void OnPointerUpElephantSImage(BaseEventData baseEventdata)
	{
		if (true == isPass) {
			return;
		}
		AnswerWrong ();
		LeanTween.cancel (ElephantSImage.gameObject);
		RectTransform elephantRT = ElephantSImage.GetComponent<RectTransform> ();
		LeanTween.move (elephantRT, elephantImagePos, 0.1f);
	}

	public void OnDragCurtainImage(BaseEventData baseEventdata)
	{
		if (true == isPass) {
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)baseEventdata;
		Vector2 delta = pointerEventData.delta;
		RectTransform curtainRT = CurtainImage.GetComponent<RectTransform> ();
		curtainRT.anchoredPosition = new Vector2(curtainRT.anchoredPosition.x + 
			delta.x*(2272f/Screen.height),  curtainRT.anchoredPosition.y);
	}

	public void OnPointerUpCurtainImage(BaseEventData baseEventdata)
	{
		if (true == isPass) {
			return;
		}
		AnswerWrong ();
		LeanTween.cancel (CurtainImage.gameObject);
		RectTransform curtainRT = CurtainImage.GetComponent<RectTransform> ();
		LeanTween.move (curtainRT, curtainImagePos, 0.1f);
	}
}

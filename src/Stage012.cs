/*
 * Runs a two-finger spread stage over a sleeping scene. The stage itself handles pointer down,
 * drag and up. Up to two presses on the Touch Panel are stored, and dragging opens the windows and
 * lightens the dark overlay. When the fingers' combined travel exceeds PassValue, PassStage locks
 * input and plays the rose animation before AnswerRight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage012 : BaseStage, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public GameObject ExplainText;
	public GameObject TouchPanel;
	public GameObject Window1Image;
	public GameObject Window2Image;
	public GameObject BlackPanel;
	public GameObject RoseImage;
	public GameObject Bed2Image;

	private Image blackImg;

	public GameObject ZText1;
	public GameObject ZText2;
	public GameObject ZText3;

	private Image W1Img;
	private Image W2Img;

	private bool isPassStage;
	private int pointerId;
	private PointerEventData touchData1;
	private PointerEventData touchData2;

	/// <summary>
	/// Combined finger travel, in pointer units, needed to pass. The spread effect starts at 30.
	/// </summary>
	private int PassValue = 250;

	// Use this for initialization
	public override void PrepareView () {
		base.IsShowPassAnimation = true;
		blackImg = BlackPanel.GetComponent<Image> ();
		W1Img = Window1Image.GetComponent<Image> ();
		W2Img = Window2Image.GetComponent<Image> ();
	}

	public override void StartStage () {
		base.StartStage ();
		StartCoroutine ("Sleep");
	}

	/// <summary>
	/// Fades the three Z texts in 0.3 s apart and fades them out in the same order. It then pauses
	/// 1.2 s and repeats.
	/// </summary>
	IEnumerator Sleep ()
	{
		float time1 = 0.6f;
		float time2 = 0.3f;
		while (true) {
			LeanTween.textAlpha (ZText1.GetComponent<RectTransform>(), 1f, time1);
			yield return new WaitForSeconds (time2);
			LeanTween.textAlpha (ZText2.GetComponent<RectTransform> (), 1f, time1);
			yield return new WaitForSeconds (time2);
			LeanTween.textAlpha (ZText1.GetComponent<RectTransform> (), 0f, time2);
			LeanTween.textAlpha (ZText3.GetComponent<RectTransform> (), 1f, time1);
			yield return new WaitForSeconds (time2);
			LeanTween.textAlpha (ZText2.GetComponent<RectTransform> (), 0f, time2);
			yield return new WaitForSeconds (time2);
			LeanTween.textAlpha (ZText3.GetComponent<RectTransform> (), 0f, time2);
			yield return new WaitForSeconds (time1 * 2f);
		}
	}

	public override void ShowExplain () {
		ExplainText.SetActive (true);
	}

	void DisableTouchEvents ()
	{
		isPassStage = true;
	}


	/// <summary>
	/// A press outside the object named Touch Panel is a wrong answer. In the editor any valid
	/// press passes at once. Otherwise the first two presses are stored and given increasing
	/// pointer ids, and any further presses are ignored.
	/// </summary>
	public  void OnPointerDown (PointerEventData eventData) {
		if (isPassStage)
			return;

		if (eventData.pointerEnter.name != "Touch Panel") {
			AnswerWrong (eventData);
			return;
		}

		if (Application.isEditor) {
			PassStage ();
		}

		if (touchData1 == null) {
			eventData.pointerId = pointerId += 1;
			touchData1 = eventData;
		} else if (touchData2 == null) {
			eventData.pointerId = pointerId += 1;
			touchData2 = eventData;
		}
	}

	public  void OnDrag (PointerEventData eventData) {
		if (isPassStage)
			return;

		if (touchData1 != null && touchData2 != null) {
			// calculate the distance of two fingers
			float distance = Vector2.Distance (touchData1.position, touchData1.pressPosition)
			                 + Vector2.Distance(touchData2.position, touchData2.pressPosition);

			// Between 30 and PassValue the fill and alpha scale linearly with travel. At 140,
			// (140-30)/220 is 0.5, giving fill 0.75 and alpha 0.2. At 250 the fill reaches 0.5 and
			// the alpha 0.
			if (distance > 30f) {
				W1Img.fillAmount = 1f - 0.5f * (distance - 30f) / (PassValue - 30);
				W2Img.fillAmount = 1f - 0.5f * (distance - 30f) / (PassValue - 30);
				blackImg.color = new Color (blackImg.color.r, blackImg.color.g, blackImg.color.b,
					0.4f * (PassValue - distance) / (PassValue - 30));

				if (distance > PassValue) {
					PassStage ();
				}
			}
		}
	}

	public  void OnPointerUp (PointerEventData eventData) {
		if (isPassStage)
			return;

		// Lifting either stored finger clears both, so the spread must start again with two new
		// presses. Fill goes back to 1 and the overlay alpha to 0.4.
		if (eventData == touchData1 || eventData == touchData2) {
			touchData1 = null;
			touchData2 = null;
			W1Img.fillAmount = 1f;
			W2Img.fillAmount = 1f;
			blackImg.color = new Color (blackImg.color.r, blackImg.color.g, blackImg.color.b, 0.4f);
		}
	}

	/// <summary>
	/// Sets isPassStage so every pointer handler returns early, then hides the Z texts. It leaves
	/// the windows half filled and removes the overlay, since the alpha expression evaluates to 0.
	/// </summary>
	private void PassStage ()
	{
		DisableTouchEvents ();
		ZText1.SetActive (false);
		ZText2.SetActive (false);
		ZText3.SetActive (false);

		blackImg.color = new Color (blackImg.color.r, blackImg.color.g, blackImg.color.b,
			0.8627451f * (PassValue - PassValue) / 30f);
		W1Img.fillAmount = 0.5f;
		W2Img.fillAmount = 0.5f;

		Bed2Image.SetActive (false);

		StartCoroutine ("PassAnimation");
	}

	/// <summary>
	/// Rotates the rose by -90 and drops it to y -840 in 0.2 s. It then bobs it 20 units up and
	/// down twice and waits a further second before AnswerRight.
	/// </summary>
	IEnumerator PassAnimation ()
	{
		LeanTween.rotate (RoseImage.GetComponent<RectTransform> (), -90f, 0.2f);
		LeanTween.moveY (RoseImage.GetComponent<RectTransform> (), -840f, 0.2f);
		yield return new WaitForSeconds (0.2f);

		float posY = -840f;
		LeanTween.moveY (RoseImage.GetComponent<RectTransform> (), posY + 20f, 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.moveY (RoseImage.GetComponent<RectTransform> (), posY - 20f, 0.1f);
		yield return new WaitForSeconds (0.2f);
		LeanTween.moveY (RoseImage.GetComponent<RectTransform> (), posY + 20f, 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.moveY (RoseImage.GetComponent<RectTransform> (), posY - 20f, 0.1f);
		yield return new WaitForSeconds (0.1f);

		yield return new WaitForSeconds (1f);
		AnswerRight ();
	}
}

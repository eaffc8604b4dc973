/*
 * Runs a stage in which both hand images must be dragged upward at the same time. PrepareView
 * attaches a Stage008Hand to each hand, whose originSize is the base size for every resize here.
 * StartStage starts two idle loops that make each hand grow and shrink, plus two endless boat
 * loops. A drag stops that hand's idle loop and stretches it. A release either passes the stage,
 * if both hands are flagged isDragUp, or restarts the idle loop and resets the hand. PassStage
 * swaps the hands for the full figures and shows the hearts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage008 : BaseStage
{
	public GameObject ExplainText;
	public GameObject FianceHandImage;
	public GameObject MumHandImage;
	public GameObject FianceImage;
	public GameObject MumImage;
	public GameObject FrameImage1;
	public GameObject FrameImage2;

	public GameObject BoatImage;
	public GameObject RedHeartImage1;
	public GameObject RedHeartImage2;
	public GameObject WaveImage1;
	public GameObject WaveImage2;

	private bool isMumHandAction = true;
	private bool isFianceHandAction = true;

	// Use this for initialization
	public override void PrepareView () {
		base.IsShowPassAnimation = true;
		ExplainText.SetActive (false);

		FianceHandImage.AddComponent<Stage008Hand> ();
		MumHandImage.AddComponent<Stage008Hand> ();

		// In the editor both hands start flagged isDragUp, so the first pointer-up on a hand
		// passes the stage without a real two-finger drag.
		if (Application.isEditor) {
			FianceHandImage.GetComponent<Stage008Hand> ().isDragUp = true;
			MumHandImage.GetComponent<Stage008Hand> ().isDragUp = true;
		}
	}

	public override void StartStage () {
		base.StartStage ();
		StartCoroutine ("HandAnimation");
		StartCoroutine ("HandAnimation2");
		StartCoroutine ("BoatAnimation");
		StartCoroutine ("BoatAnimation2");
	}

	/// <summary>
	/// Bobs the boat between y 424 and 406 every 0.5 s. It also squashes and stretches the boat's
	/// first child to 0.8 and 1.1 on scaleY. It loops forever, alongside BoatAnimation.
	/// </summary>
	IEnumerator BoatAnimation2 ()
	{
		RectTransform BoatRT = BoatImage.GetComponent<RectTransform> ();
		RectTransform WaveRT = BoatImage.transform.GetChild(0).GetComponent<RectTransform> ();

		while (true) {
			LeanTween.moveY (BoatRT, 424f, 0.5f);
			LeanTween.scaleY (WaveRT.gameObject, 0.8f, 0.5f);
			yield return new WaitForSeconds (0.5f);
			LeanTween.moveY (BoatRT, 406f, 0.5f);
			LeanTween.scaleY (WaveRT.gameObject, 1.1f, 0.5f);
			yield return new WaitForSeconds (0.5f);
		}
	}

	/// <summary>
	/// Sails the boat to x 480 over 6 s and mirrors it with scaleX -1. It then sails back to -480
	/// and unmirrors it, so one full round trip takes 12.2 s.
	/// </summary>
	IEnumerator BoatAnimation ()
	{
		RectTransform BoatRT = BoatImage.GetComponent<RectTransform> ();

		while (true) {
			LeanTween.moveX (BoatRT, 480f, 6f);
			yield return new WaitForSeconds (6f);
			LeanTween.scaleX (BoatRT.gameObject, -1f, 0.1f);
			yield return new WaitForSeconds (0.1f);

			LeanTween.moveX (BoatRT, -480f, 6f);
			yield return new WaitForSeconds (6f);
			LeanTween.scaleX (BoatRT.gameObject, 1f, 0.1f);
			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// Idle stretch loop for the mum hand. delta ramps at 50 units/s and bounces between 0 and 30,
	/// so one sweep takes 0.6 s. delta and direction survive pauses, so a restarted loop resumes
	/// mid-swing.
	/// </summary>
	IEnumerator HandAnimation ()
	{
		Stage008Hand MumHand = MumHandImage.GetComponent<Stage008Hand> ();
		RectTransform MumTrans = MumHandImage.GetComponent<RectTransform> ();

		float delta = 0f;
		int direction = 1;

		while (true) {
			// The 0.2 s wait is the delay before the hand animates again after isMumHandAction is
			// set back to true.
			yield return new WaitForSeconds (0.2f);

			while (isMumHandAction) {
				delta += direction * Time.deltaTime * 50f;
				if (delta > 30f) {
					direction *= -1;
					delta = 30f;
				} else if (delta < 0f) {
					direction *= -1;
					delta = 0f;
				}

				MumTrans.sizeDelta = new Vector2 (MumHand.originSize.x, MumHand.originSize.y + delta);
				yield return new WaitForEndOfFrame ();
			}
			// While the flag is false, the outer loop polls once per frame after each 0.2 s wait.
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Same as HandAnimation, but for the fiance hand. It uses a 0.4 s resume delay and grows the
	/// height by 1.5 times delta, up to 45 units.
	/// </summary>
	IEnumerator HandAnimation2 ()
	{
		Stage008Hand FianceHand = FianceHandImage.GetComponent<Stage008Hand> ();
		RectTransform FianceTrans = FianceHandImage.GetComponent<RectTransform> ();

		float delta = 0f;
		int direction = 1;

		while (true) {
			yield return new WaitForSeconds (0.4f);

			while (isFianceHandAction) {
				delta += direction * Time.deltaTime * 50f;
				if (delta > 30f) {
					direction *= -1;
					delta = 30f;
				} else if (delta < 0f) {
					direction *= -1;
					delta = 0f;
				}

				FianceTrans.sizeDelta = new Vector2 (FianceHand.originSize.x, FianceHand.originSize.y + delta * 1.5f);
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForEndOfFrame ();
		}
	}


	public override void ShowExplain () {
		ExplainText.SetActive (true);
	}

	/// <summary>
	/// Stops both idle loops and turns off raycast targeting on both hand images, so they stop
	/// receiving pointer events once the stage passes.
	/// </summary>
	void DisableTouchEvents ()
	{
		isMumHandAction = false;
		isFianceHandAction = false;

		FianceHandImage.GetComponent<Image> ().raycastTarget = false;
		MumHandImage.GetComponent<Image> ().raycastTarget = false;
	}

	/// <summary>
	/// Dragging a hand stops its idle loop, so the drag controls the size alone. Height grows by
	/// the upward distance only while it is between 0 and 100 canvas units. A drag of 100 or more
	/// leaves the last size and the isDragUp flag unchanged.
	/// </summary>
	public void OnDragHandImage (BaseEventData baseEventData) {
		PointerEventData eventData = (PointerEventData)baseEventData;
		if (eventData.pointerDrag == MumHandImage) {
			isMumHandAction = false;
		}
		if (eventData.pointerDrag == FianceHandImage) {
			isFianceHandAction = false;
		}

		Vector3 canvasPosition = GameHelper.ToCanvasPoint (eventData.position);
		Vector3 canvasDownPosition = GameHelper.ToCanvasPoint (eventData.pressPosition);

		float deltaHeight = canvasPosition.y - canvasDownPosition.y;

		if (deltaHeight > 0 && deltaHeight < 100f) {
			RectTransform trans = eventData.pointerDrag.GetComponent<RectTransform> ();
			Stage008Hand hand = eventData.pointerDrag.GetComponent<Stage008Hand> ();

			hand.isDragUp = true;
			trans.sizeDelta = new Vector2 (hand.originSize.x, hand.originSize.y + deltaHeight);
		}
	}

	public void OnPointerUpHandImage (BaseEventData baseEventData) {
		PointerEventData eventData = (PointerEventData)baseEventData;

		// user action is passed the stage
		if (FianceHandImage.GetComponent<Stage008Hand> ().isDragUp &&
			MumHandImage.GetComponent<Stage008Hand> ().isDragUp) {

			DisableTouchEvents ();
			StartCoroutine ("PassStage");

			return;
		}

		// Only the hand under the pointer at release gets its idle loop restarted.
		if (eventData.pointerEnter == MumHandImage) {
			isMumHandAction = true;
			StartCoroutine ("HandAnimation");
		}
		if (eventData.pointerEnter == FianceHandImage) {
			isFianceHandAction = true;
			StartCoroutine ("HandAnimation2");
		}

		Vector3 canvasPosition = GameHelper.ToCanvasPoint (eventData.position);
		Vector3 canvasDownPosition = GameHelper.ToCanvasPoint (eventData.pressPosition);

		float deltaHeight = canvasPosition.y - canvasDownPosition.y;

		// Releasing more than 10 units above the press point, without the other hand held up,
		// counts as a wrong answer.
		if (deltaHeight > 10f) {
			AnswerWrong (baseEventData);
		}

		RectTransform trans = eventData.pointerDrag.GetComponent<RectTransform> ();
		Stage008Hand hand = eventData.pointerDrag.GetComponent<Stage008Hand> ();

		hand.isDragUp = false;
		trans.sizeDelta = new Vector2 (hand.originSize.x, hand.originSize.y);
	}

	/// <summary>
	/// Resets both hands to their original size, then fades the hands out and the full figures in
	/// over 0.5 s. The hands hop 100 units up for 0.2 s. After that the boat and waves are hidden,
	/// the hands drop back over 0.1 s and the hearts appear. AnswerRight fires 0.8 s later.
	/// </summary>
	IEnumerator PassStage ()
	{
		FrameImage1.SetActive (false);
		FrameImage2.SetActive (false);

		RectTransform trans = FianceHandImage.GetComponent<RectTransform> ();
		Stage008Hand hand = FianceHandImage.GetComponent<Stage008Hand> ();
		trans.sizeDelta = new Vector2 (hand.originSize.x, hand.originSize.y);

		trans = MumHandImage.GetComponent<RectTransform> ();
		hand = MumHandImage.GetComponent<Stage008Hand> ();
		trans.sizeDelta = new Vector2 (hand.originSize.x, hand.originSize.y);

		LeanTween.alpha (FianceHandImage.GetComponent<RectTransform> (), 0f, 0.5f);
		LeanTween.alpha (MumHandImage.GetComponent<RectTransform> (), 0f, 0.5f);
		LeanTween.alpha (FianceImage.GetComponent<RectTransform> (), 1f, 0.5f);
		LeanTween.alpha (MumImage.GetComponent<RectTransform> (), 1f, 0.5f);

		float Y1 = FianceHandImage.GetComponent<RectTransform> ().transform.localPosition.y;
		float Y2 = MumHandImage.GetComponent<RectTransform> ().transform.localPosition.y;
		LeanTween.moveY (FianceHandImage.GetComponent<RectTransform> (), Y1 + 100f, 0.2f);
		LeanTween.moveY (MumHandImage.GetComponent<RectTransform> (), Y2 + 100f, 0.2f);

		yield return new WaitForSeconds (0.2f);

		BoatImage.SetActive (false);
		WaveImage1.SetActive (false);
		WaveImage2.SetActive (false);

		LeanTween.moveY (FianceHandImage.GetComponent<RectTransform> (), Y1, 0.1f);
		LeanTween.moveY (MumHandImage.GetComponent<RectTransform> (), Y2, 0.1f);
		RedHeartImage1.SetActive (true);
		RedHeartImage2.SetActive (true);

		yield return new WaitForSeconds (0.8f);

		AnswerRight ();
	}
}

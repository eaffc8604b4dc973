/*
 * Runs a stage where objects are dragged into a box. An object that overlaps the box zone during a
 * drag shrinks into the box, and the stage passes once five objects have finished that animation.
 * After the lids open, timed hints start (a hand gesture, then a periodic box hop), but only if
 * nothing has been dragged; any drag stops them. Once the objects named Dock, Car, Ball and Roach
 * are all in, a timed sequence shows a speech image, bounces the stage text and then loops a
 * filling arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage017 : BaseStage
{
	private enum ThrowDirection
	{
		None,
		UpperLeft,
		UpperRight,
		BottomLeft,
		BottomRight,
	}

	public GameObject m_boxGroup;
	public GameObject m_boxRangePanel;
	public GameObject m_boxImage;
	public GameObject m_arrowImage;
	public GameObject m_handGroup;
	public Text m_solutionText;
	public Text m_stageText;
	public GameObject m_lidRight;
	public GameObject m_lidLeft;
	public Image m_duckImage;
	public Image m_carImage;
	public Image m_ballImage;
	public Image m_roachImage;
	public Image m_speechImage;
	public Image m_handImage;
	public Image m_handPressImage;

	/// <summary>
	/// Counts objects whose shrink into the box has completed. Reaching 5 passes the stage.
	/// </summary>
	private int m_objectCount = 0;
	private bool m_isDockInBox;
	private bool m_isCarInBox;
	private bool m_isBallInBox;
	private bool m_isRoachInBox;
	/// <summary>
	/// Keeps the solution sequence from starting more than once per PrepareView.
	/// </summary>
	private bool m_isFirstDelay = false;
	/// <summary>
	/// Set by ShowSolutionText after its last wait; it ends the StageTextAnimation loop.
	/// </summary>
	private bool m_isSecondDelay = false;
	/// <summary>
	/// Becomes true on the first drag and stops LidAnimaiton from starting hints afterwards.
	/// </summary>
	private bool m_isItemMoving;
	private List<Vector2> initPos;

	public override void PrepareView ()
	{
		m_objectCount = 0;
		m_isDockInBox = false;
		m_isCarInBox = false;
		m_isBallInBox = false;
		m_isRoachInBox = false;
		m_isFirstDelay = false;
		m_isSecondDelay = false;
		m_isItemMoving = false;
	}

	public override void StartStage ()
	{
		base.StartStage ();
		StopCoroutine ("LidAnimaiton");
		StartCoroutine ("LidAnimaiton");
	}

	public void OnObjectDrag (BaseEventData baseEventData)
	{
		PointerEventData pointerEventData = (PointerEventData)baseEventData;
		GameObject draggingObject = pointerEventData.pointerDrag;
		// Objects already scaled (0.95 on entry, then shrinking to 0) are ignored, so each object
		// enters the box and is counted once.
		if (draggingObject.GetComponent<RectTransform> ().localScale != Vector3.one) {
			return;
		}

		RectTransform draggingObjectRect = draggingObject.GetComponent<RectTransform> ();
		// The object jumps to the pointer, converted to canvas coordinates, rather than moving by
		// the delta.
		draggingObjectRect.anchoredPosition = GameHelper.ToCanvasPoint (pointerEventData.position);
		StopCoroutine("BoxStandbyAnimaiton");
		StopCoroutine("ShowSolutionText");
		StopCoroutine ("StageTextAnimation");
		StopCoroutine ("HandAnimation");
		m_isItemMoving = true;
		m_handGroup.SetActive (false);
		if (draggingObject.name.Contains ("Question Text")) {
			// Dragging the object named Question Text stops the arrow loop and empties the arrow.
			StopCoroutine ("ArrowAnimation");
			m_arrowImage.GetComponent<Image> ().fillAmount = 0f;
		}
		m_speechImage.gameObject.SetActive (false);
		if (true == CheckIsInZone (m_boxRangePanel.GetComponent<RectTransform> (), draggingObjectRect)) {
			// Objects are told apart by a substring of their name. An object matching none of
			// these still shrinks and counts toward the five.
			if (true == draggingObject.name.Contains ("Dock")) {
				m_isDockInBox = true;
			} else if (true == draggingObject.name.Contains ("Car")) {
				m_isCarInBox = true;
			} else if (true == draggingObject.name.Contains ("Ball")) {
				m_isBallInBox = true;
			} else if (true == draggingObject.name.Contains ("Roach")) {
				m_isRoachInBox = true;
			}
			draggingObject.transform.localScale = Vector3.one * 0.95f;
			StartCoroutine ("PlayObjectInBoxAnimation", pointerEventData.pointerDrag);
			StopCoroutine ("BoxAnimation");
			StartCoroutine ("BoxAnimation");
		}

		if (true == m_isCarInBox && true == m_isDockInBox && true == m_isBallInBox && true == m_isRoachInBox && false == m_isFirstDelay) {
			m_isFirstDelay = true;
			StopCoroutine ("ShowSolutionText");
			StartCoroutine ("ShowSolutionText");
		}
	}

	/// <summary>
	/// Axis-aligned overlap test that treats each anchoredPosition as a rect's centre; touching
	/// edges count as overlap. Example: a zone at x 0 with width 200 spans -100 to 100, and an
	/// object at x 120 with width 50 spans 95 to 145, so the x test passes. Scale is ignored.
	/// </summary>
	private bool CheckIsInZone (RectTransform passZone, RectTransform trans)
	{
		bool isOverlap = false;
		if (passZone.anchoredPosition.x - passZone.rect.width * 0.5f <= 
			trans.anchoredPosition.x + trans.rect.width * 0.5f) {
			if (passZone.anchoredPosition.x + passZone.rect.width * 0.5f >= 
				trans.anchoredPosition.x - trans.rect.width * 0.5f) {
				if (passZone.anchoredPosition.y - passZone.rect.height * 0.5f <= 
					trans.anchoredPosition.y + trans.rect.height * 0.5f) {
					if (passZone.anchoredPosition.y + passZone.rect.height * 0.5f >= 
						trans.anchoredPosition.y - trans.rect.height * 0.5f) {
						isOverlap = true;
					}
				}
			}
		}
		return isOverlap;
	}

	/// <summary>
	/// Loops a hint every 2.2 s: pressed hand, a slide to (55, 87) over 1 s, released hand, then a
	/// snap back to (-157, -371).
	/// </summary>
	private IEnumerator HandAnimation()
	{
		m_handGroup.SetActive (true);
		while (true) {
			m_handImage.gameObject.SetActive (false);
			m_handPressImage.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.3f);
			LeanTween.moveLocal (m_handGroup, new Vector3 (55f, 87f), 1f).setEase
				(LeanTweenType.easeOutSine);
			yield return new WaitForSeconds (1.3f);
			m_handImage.gameObject.SetActive (true);
			m_handPressImage.gameObject.SetActive (false);
			yield return new WaitForSeconds (0.3f);
			m_handGroup.transform.localPosition = new Vector3 (-157f, -371f);
			yield return new WaitForSeconds (0.3f);
		}
	}

	/// <summary>
	/// Timeline from StartStage: lids open at 0 s and the stage text fades in from 0.8 s. The hand
	/// hint starts at 1.8 s and the box hop at 5.8 s, each only if nothing has been dragged yet.
	/// </summary>
	private IEnumerator LidAnimaiton()
	{
		LeanTween.rotateAround (m_lidRight.gameObject, Vector3.back, 220f, 0.3f).setEase (LeanTweenType.easeInSine);
		LeanTween.rotateAround (m_lidLeft.gameObject, Vector3.forward, 220f, 0.3f).setEase (LeanTweenType.easeInSine);
		yield return new WaitForSeconds (0.8f);
		LeanTween.textAlpha (m_stageText.GetComponent<RectTransform> (), 1f, 1f).setEase (LeanTweenType.easeOutSine);
		yield return new WaitForSeconds (1f);
		if (false == m_isItemMoving) {
			StopCoroutine ("HandAnimation");
			StartCoroutine ("HandAnimation");
		}
		yield return new WaitForSeconds (4f);
		if (false == m_isItemMoving) {
			StopCoroutine ("BoxStandbyAnimaiton");
			StartCoroutine ("BoxStandbyAnimaiton");
		}
	}

	private IEnumerator BoxStandbyAnimaiton ()
	{
		while (true) {
			// Each hop reads the current y, rises 10 and drops 10 over about 0.1 s, then waits 4
			// s.
			LeanTween.moveLocalY (m_boxGroup, m_boxGroup.transform.localPosition.y + 10f, 0.05f).setEase (LeanTweenType.easeOutSine);
			yield return new WaitForSeconds (0.05f);
			LeanTween.moveLocalY (m_boxGroup, m_boxGroup.transform.localPosition.y - 10f, 0.05f).setEase (LeanTweenType.easeInSine);
			yield return new WaitForSeconds (4f);
		}
	}

	private IEnumerator BoxAnimation ()
	{
		// Cancels running box and lid tweens and snaps them to the open pose (left 220, right 140
		// degrees), so quick successive entries always start the bounce from the same pose.
		LeanTween.cancel (m_boxGroup);
		LeanTween.cancel (m_lidLeft);
		LeanTween.cancel (m_lidRight);
		m_boxGroup.transform.localScale = Vector3.one;
		m_lidLeft.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 220f));
		m_lidRight.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 140f)); 
		// The lids flap 40 degrees and the box grows to 1.2 over 0.1 s, then both return over the
		// next 0.1 s.
		LeanTween.rotateAround (m_lidRight, Vector3.back, -40f, 0.1f).setEase (LeanTweenType.easeInSine);
		LeanTween.rotateAround (m_lidLeft, Vector3.forward, -40f, 0.1f).setEase (LeanTweenType.easeInSine);
		LeanTween.scale (m_boxGroup, Vector3.one * 1.2f, 0.1f).setEase (LeanTweenType.easeInSine);
		yield return new WaitForSeconds (0.1f);
		LeanTween.rotateAround (m_lidRight, Vector3.back, 40f, 0.1f).setEase (LeanTweenType.easeInSine);
		LeanTween.rotateAround (m_lidLeft, Vector3.forward, 40f, 0.1f).setEase (LeanTweenType.easeInSine);
		LeanTween.scale (m_boxGroup, Vector3.one * 1f, 0.1f).setEase (LeanTweenType.easeInSine);
		yield return new WaitForEndOfFrame ();
	}

	private IEnumerator ShowSolutionText ()
	{
		// Timeline after the fourth named object: the speech image appears at 3 s and the stage
		// text starts bouncing at 8 s. At 18 s the speech hides, the bounce stops and the arrow
		// loop starts. Any drag stops this coroutine.
		yield return new WaitForSeconds (3f);
		m_speechImage.gameObject.SetActive (true);
		yield return new WaitForSeconds (5);
		StopCoroutine ("StageTextAnimation");
		StartCoroutine ("StageTextAnimation");
		yield return new WaitForSeconds (10f);
		m_isSecondDelay = true;
		m_speechImage.gameObject.SetActive (false);
		StopCoroutine ("StageTextAnimation");
		StopCoroutine ("ArrowAnimation");
		StartCoroutine ("ArrowAnimation");
	}

	private IEnumerator ArrowAnimation ()
	{
		while (true) {
			// Adds 0.03 per frame, so an empty arrow fills in 34 frames (34 × 0.03 = 1.02), holds
			// 1.5 s and then clears.
			while (m_arrowImage.GetComponent<Image> ().fillAmount < 1f) {
				m_arrowImage.GetComponent<Image> ().fillAmount += 0.03f;
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (1.5f);
			m_arrowImage.GetComponent<Image> ().fillAmount = 0f;
			yield return new WaitForSeconds (0.1f);
		}
	}

	private IEnumerator StageTextAnimation ()
	{
		// Hops the text 30 units up and back every 2.1 s until m_isSecondDelay is set.
		while (false == m_isSecondDelay) {
			yield return new WaitForSeconds (2f);
			LeanTween.moveLocalY (m_stageText.gameObject, m_stageText.transform.localPosition.y + 30f, 0.1f).setEase
				(LeanTweenType.easeInSine);
			yield return new WaitForSeconds (0.1f);
			LeanTween.moveLocalY (m_stageText.gameObject, m_stageText.transform.localPosition.y - 30f, 0.1f).setEase
				(LeanTweenType.easeInSine);
		}
	}

	private IEnumerator PlayObjectInBoxAnimation (GameObject objectImage)
	{
		// Moves the object to local (21, 217) while scaling it to zero over 0.2 s. The count rises
		// only after that wait, so the pass comes when the fifth shrink finishes.
		LeanTween.moveLocal (objectImage, new Vector3 (21f, 217f), 0.2f);
		LeanTween.scale (objectImage.GetComponent<RectTransform> (), Vector3.zero, 0.2f);
		yield return new WaitForSeconds (0.2f);
		m_objectCount++;
		if (5 == m_objectCount) {
			AnswerRight ();
		}
	}
}

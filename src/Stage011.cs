/*
 * Runs a stage that passes when both orange images are pressed at once. Pressing an orange sets
 * its flag, and either press handler calls AnswerRight once both flags are set. Outside the
 * editor, releasing an orange clears its flag. Three other images can be dragged but snap back to
 * the positions recorded in PrepareView on release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage011 : BaseStage
{
	public GameObject ExplainGroup;
	public GameObject WrongGroup;
	public GameObject Orange1Image;
	public GameObject Orange2Image;
	public Image m_nemoImage;
	public Image m_carrotImage;
	public Image m_pumpkinImage;

	private bool isPressOrange1;
	private bool isPressOrange2;
	private Vector3 m_originalNemoImageLocalPosition;
	private Vector3 m_originalCarrotImageLocalPosition;
	private Vector3 m_originalPumpkinImageLocalPosition;

	// Use this for initialization
	public override void PrepareView () {
		base.IsShowPassAnimation = true;
		ExplainGroup.SetActive (false);
		m_originalNemoImageLocalPosition = m_nemoImage.transform.localPosition;
		m_originalCarrotImageLocalPosition = m_carrotImage.transform.localPosition;
		m_originalPumpkinImageLocalPosition = m_pumpkinImage.transform.localPosition;
	}

	public override void ShowExplain () {
		StartCoroutine ("ExplainAnimation");
	}

	/// <summary>
	/// Hides the wrong group and slides the oranges to x -300 and 300 over 0.5 s. Both use
	/// Orange2's current y. The explain group is shown afterwards.
	/// </summary>
	IEnumerator ExplainAnimation ()
	{
		WrongGroup.SetActive (false);
		LeanTween.move (Orange1Image.GetComponent<RectTransform> (),
			new Vector2 (-300f, Orange2Image.GetComponent<RectTransform> ().anchoredPosition.y), 0.5f);
		LeanTween.move (Orange2Image.GetComponent<RectTransform> (),
			new Vector2 (300f, Orange2Image.GetComponent<RectTransform> ().anchoredPosition.y), 0.5f);

		yield return new WaitForSeconds (0.5f);

		ExplainGroup.SetActive (true);
	}

	public void OnPointerDownOrange1Image (BaseEventData eventData) {
		isPressOrange1 = true;
		if (isPressOrange1 && isPressOrange2) {
			AnswerRight();
		}
	}

	/// <summary>
	/// In the editor the flag stays set after release, so pressing the two oranges one after the
	/// other with a single mouse still passes.
	/// </summary>
	public void OnPointerUpOrange1Image (BaseEventData eventData) {
		if (!Application.isEditor) {
			isPressOrange1 = false;
		}
	}

	/// <summary>
	/// Follows the pointer in canvas space, with y clamped to the range -800 to 720. A y of 900 is
	/// stored as 720 with the pointer's x.
	/// </summary>
	public void OnDragOrange1Image (BaseEventData eventData) {
		PointerEventData data = (PointerEventData) eventData;
		RectTransform trans = data.pointerDrag.GetComponent<RectTransform>();
		trans.anchoredPosition = GameHelper.ToCanvasPoint (data.position);

		// up down limit
		if (trans.anchoredPosition.y >= 720f) {
			trans.anchoredPosition = new Vector3 (GameHelper.ToCanvasPoint (data.position).x, 720f);
		}
		if (trans.anchoredPosition.y <= -800f) {
			trans.anchoredPosition = new Vector3 (GameHelper.ToCanvasPoint (data.position).x, -800f);
		}
	}

	public void OnPointerDownOrange2Image (BaseEventData eventData) {
		isPressOrange2 = true;
		if (isPressOrange1 && isPressOrange2) {
			AnswerRight();
		}
	}

	public void OnPointerUpOrange2Image (BaseEventData eventData) {
		if (!Application.isEditor) {
			isPressOrange2 = false;
		}
	}

	/// <summary>
	/// Same drag-and-clamp logic as the orange drag, used for the draggable objects.
	/// </summary>
	public void OnDragObject (BaseEventData eventData) {
		PointerEventData data = (PointerEventData) eventData;
		RectTransform trans = data.pointerDrag.GetComponent<RectTransform>();
		trans.anchoredPosition = GameHelper.ToCanvasPoint (data.position);

		// up down limit
		if (trans.anchoredPosition.y >= 720f) {
			trans.anchoredPosition = new Vector3 (GameHelper.ToCanvasPoint (data.position).x, 720f);
		}
		if (trans.anchoredPosition.y <= -800f) {
			trans.anchoredPosition = new Vector3 (GameHelper.ToCanvasPoint (data.position).x, -800f);
		}
	}

	/// <summary>
	/// Chooses the image to reset by the dragged object's name. Names containing Nemo reset the
	/// nemo image and those containing Carrot the carrot image. Any other name resets the pumpkin
	/// image.
	/// </summary>
	public void OnObjectPointerUp (BaseEventData eventData) {
		PointerEventData data = (PointerEventData) eventData;
		GameObject obj = data.pointerDrag;
		if (obj.name.Contains ("Nemo")) {
			m_nemoImage.transform.localPosition = m_originalNemoImageLocalPosition;
		} else if (obj.name.Contains ("Carrot")) {
			m_carrotImage.transform.localPosition = m_originalCarrotImageLocalPosition;
		} else {
			m_pumpkinImage.transform.localPosition = m_originalPumpkinImageLocalPosition;
		}
	}
}

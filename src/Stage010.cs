/*
 * Runs a number-guessing stage in which an owl image must be dragged before a guess is accepted.
 * PrepareView hides the alert text, reactivates every answer image and clears the moved-owl flag.
 * CheckIsPass then judges the number on the pressed button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage010 : BaseStage
{
	public GameObject Owls;
	public GameObject m_buttonGroup;
	public Button m_answerButton;
	public Text m_showAlertText;

	private bool m_isMoveOwl;

	// Use this for initialization
	public override void PrepareView () {
		StopCoroutine ("showTextAnimation");
		m_showAlertText.color = new Color (m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0f);

		// The true argument includes inactive children, so images hidden in an earlier attempt are
		// shown again.
		Image[] imgGroup = m_buttonGroup.GetComponentsInChildren<Image> (true);
		foreach (Image img in imgGroup) {
			img.gameObject.SetActive (true);
		}
		m_isMoveOwl = false;
		m_answerButton.interactable = true;
	}

	public override void StartStage () {
		base.StartStage ();
	}

	/// <summary>
	/// The button's child Text must parse as an integer. Only 9 passes, and only after an owl was
	/// dragged or once the stage data reports isSolved. Any other guess shows a localized alert
	/// with that number. Guessing before any owl was dragged shows a different alert.
	/// </summary>
	public void CheckIsPass (GameObject obj) {
		int chosenNumber = int.Parse (obj.GetComponentInChildren<Text> ().text);
		if (m_isMoveOwl || GM.StageData.Get ().isSolved) {
			// right or wrong
			if (chosenNumber != 9) {
				AnswerWrong ();
				StopCoroutine ("showTextAnimation");
				StartCoroutine ("showTextAnimation", string.Format (I2.Loc.ScriptLocalization.Get ("Stage010_ShowAlertText"), chosenNumber));
				return;
			} else {
				m_answerButton.interactable = false;
				AnswerRight ();
			}
		} else {
			// need to move owl
			AnswerWrong ();
			StopCoroutine ("showTextAnimation");
			StartCoroutine ("showTextAnimation", string.Format (I2.Loc.ScriptLocalization.Get ("Stage010_NoGuessingAlertText")));
		}
	}

	/// <summary>
	/// Fades the alert in over 0.5 s, holds it until 4.5 s from the start, then fades it out over
	/// 0.1 s. Callers stop any running copy first, so a new alert replaces the old one's timing.
	/// </summary>
	IEnumerator showTextAnimation (string text)
	{
		LeanTween.cancel (m_showAlertText.gameObject);
		m_showAlertText.color = new Color (m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0f);
		m_showAlertText.text = text;
		LeanTween.textAlpha (m_showAlertText.rectTransform, 1f, 0.5f).setEase(LeanTweenType.easeInSine);
		yield return new WaitForSeconds (4.5f);
		LeanTween.textAlpha (m_showAlertText.rectTransform, 0f, 0.1f).setEase(LeanTweenType.easeInSine);
	}

	/// <summary>
	/// Moves the dragged owl by the pointer's frame delta, scaled by 2272 divided by screen height.
	/// On a 1136-pixel-tall screen a 10-pixel move shifts it 20 units. Setting a high sibling index
	/// draws it above its siblings.
	/// </summary>
	public void OnOwlDrop (BaseEventData eventData) {
		PointerEventData data = (PointerEventData)eventData;
		Vector2 delta = data.delta;
		GameObject draggedObj = data.pointerDrag;
		draggedObj.transform.SetSiblingIndex (9999);
		RectTransform trans = draggedObj.GetComponent<RectTransform> ();
		trans.anchoredPosition = new Vector2 (
			trans.anchoredPosition.x + delta.x * (2272f / Screen.height),
			trans.anchoredPosition.y + delta.y * (2272f / Screen.height)
		);
		m_isMoveOwl = true;
	}
}

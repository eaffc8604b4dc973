/*
 * Runs an on-screen keypad whose entry is checked against "8" when Enter is pressed. A correct
 * entry only counts while the device is tilted sideways. Update refreshes canPass every frame from
 * the accelerometer's x axis. A wrong or untilted entry calls AnswerWrong, and DelayToReset clears
 * the input and unlocks the keypad after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage025 : BaseStage {

	public GameObject InputText;
	public GameObject ExplainText;
	public GameObject ExplainNumText;

	const string Answer = "8";

	/// <summary>
	/// isStagePass locks the keypad from Enter until DelayToReset runs, or for good after a right
	/// answer.
	/// </summary>
	bool isStagePass;
	bool canPass;

	public override void PrepareView ()
	{
		isStagePass = false;
		IsShowPassAnimation = true;
		ExplainText.SetActive (false);
	}

	public override void StartStage ()
	{
		base.StartStage ();
	}

	public override void ShowExplain ()
	{
		base.ShowExplain ();
		ExplainText.SetActive (true);
		InputText.SetActive (false);
		ExplainNumText.SetActive (true);
		LeanTween.scale (ExplainNumText.GetComponent<RectTransform> (), Vector3.one * 0.8680614f, 0.3f);
		LeanTween.rotate (ExplainNumText.GetComponent<RectTransform> (), -90f, 0.3f);
	}

	public void OnPointerDownKeyboardImage(BaseEventData eventData){
		if (isStagePass) {
			return;
		}
		PointerEventData pData = (PointerEventData)eventData;
		// pointerEnter is the key under the pointer. Keys are identified by GameObject name, or
		// for digits by their Stage025Number component.
		GameObject target = pData.pointerEnter;
		if (target.name == "Enter Panel") {
			isStagePass = true;
			if (canPass && InputText.GetComponent<Text> ().text == Answer) { //answer is right
				AnswerRight();
			} else { //alert answer is wrong
				AnswerWrong();
				StopCoroutine ("DelayToReset");
				StartCoroutine ("DelayToReset",1f);
			}
		} else {
			string currentInput = InputText.GetComponent<Text> ().text;
			if (target.name == "Delete Panel")
			{
				// Delete returns before the width check and does nothing on an empty entry.
				if(currentInput.Length > 0)InputText.GetComponent<Text> ().text = currentInput.Substring (0, currentInput.Length - 1);
				return;
			}else if(target.name == "Dot Panel"){
				InputText.GetComponent<Text> ().text = currentInput + ".";
			}else if (target.GetComponent<Stage025Number>().Number != 0 || currentInput != "0") {
				InputText.GetComponent<Text> ().text = currentInput + target.GetComponent<Stage025Number>().Number;
			}
			// If the new text is wider than the input box, the key press is undone.
			if (InputText.GetComponent<Text> ().preferredWidth > InputText.GetComponent<RectTransform> ().rect.width) {
				InputText.GetComponent<Text> ().text = currentInput;
			}
		}
	}

	IEnumerator DelayToReset(float delayTime){
		yield return new WaitForSeconds (delayTime);
		isStagePass = false;
		InputText.GetComponent<Text> ().text = string.Empty;
	}

	void Update () {
		// A tilt beyond ±0.5 on x, or running in the editor, lets a correct entry pass.
		canPass = Input.acceleration.x > 0.5 || Input.acceleration.x < -0.5 || Application.isEditor;
	}

}

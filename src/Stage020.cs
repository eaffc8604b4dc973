/*
 * Passes the stage when both ace panels are held down at the same time. Each press sets its own
 * flag and shows the opposite hand image. The press that finds the other flag already set removes
 * both panels' event triggers and calls AnswerRight.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage020 : BaseStage {

	public GameObject ExplainText;
	public GameObject AcePanel1;
	public GameObject AcePanel2;
	public GameObject Hand01Image;
	public GameObject Hand02Image;

	private bool isPressAcePanel1;
	private bool isPressAcePanel2;
	public override void PrepareView ()
	{
		IsShowPassAnimation = true;
		ExplainText.SetActive (false);

		if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains ("zh-TW")) {
			AcePanel1.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (399,819);
			Hand02Image.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (431,793);
		}
	}
	public override void ShowExplain ()
	{
		ExplainText.SetActive (true);
	}

	void DisableTouchEvents(){
		// Destroying the EventTrigger components stops later presses and releases on either panel
		// from reaching these handlers.
		Destroy (AcePanel1.GetComponent<EventTrigger> ());
		Destroy (AcePanel2.GetComponent<EventTrigger> ());
	}

	public void OnPointerDownAcePanel1(BaseEventData baseEventData){
		isPressAcePanel1 = true;
		Hand02Image.SetActive (true);
		if (isPressAcePanel2) {
			DisableTouchEvents ();
			AnswerRight ();
		}
	}

	public void OnPointerUpAcePanel1(BaseEventData baseEventData){
		// Releases are ignored in the editor, so with a single mouse one panel can be clicked and
		// then the other to pass. On a device, lifting the finger clears the flag and hides the
		// hand.
		if (!Application.isEditor) {
			isPressAcePanel1 = false;
			Hand02Image.SetActive (false);
		}
	}

	public void OnPointerDownAcePanel2(BaseEventData baseEventData){
		isPressAcePanel2 = true;
		Hand01Image.SetActive (true);
		if (isPressAcePanel1) {
			DisableTouchEvents ();
			AnswerRight ();
		}
	}

	public void OnPointerUpAcePanel2(BaseEventData baseEventData){
		if (!Application.isEditor) {
			isPressAcePanel2 = false;
			Hand01Image.SetActive (false);
		}
	}
}

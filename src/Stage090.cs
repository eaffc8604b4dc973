/*
 * Runs a keypad puzzle in which pointer presses on the keyboard image edit a text field and Enter
 * checks it against the answer "0". The pressed key is picked by the name of the object under the
 * pointer. A wrong answer starts a delayed reset that clears the field and unlocks input.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class Stage090 : BaseStage
{
	public GameObject InputText;

	private const string Answer = "0";
	/// <summary>
	/// While true, every key press is ignored; any Enter press sets it, and only DelayToReset
	/// clears it.
	/// </summary>
	private bool isStagePass = false;
	
	public override void PrepareView()
	{
		
	}

	public void OnPointerDownKeyboardImage(BaseEventData eventData)
	{
		if (isStagePass)
		{
			return;
		}
		
		PointerEventData pointerEventData = (PointerEventData)eventData;
		// pointerEnter is the object under the pointer, and its name selects the key branch.
		GameObject target = pointerEventData.pointerEnter;
		
		if (target.name == "Enter Panel")
		{
			isStagePass = true;
			
			if (InputText.GetComponent<Text>().text == Answer)
			{
				AnswerRight();
			}
			else
			{
				AnswerWrong();
				// Coroutines started by name can only be stopped by that name, so both calls use
				// the string form.
				StopCoroutine("DelayToReset");
				StartCoroutine("DelayToReset", 1.0f);
			}
		}
		else if (target.name == "Delete Panel")
		{
			string text = InputText.GetComponent<Text>().text;
			
			if (text.Length > 0)
			{
				InputText.GetComponent<Text>().text = text.Substring(0, text.Length - 1);
			}
		}
		else if (target.name == "Dot Panel")
		{
			string text = InputText.GetComponent<Text>().text;
			
			InputText.GetComponent<Text>().text = (text + ".");
			// 넘어가지 않게
			if (InputText.GetComponent<Text>().preferredWidth > InputText.GetComponent<RectTransform>().rect.width)
			{
				// Restores the previous text when the new character would make it wider than its
				// box, so input stops at the field width.
				InputText.GetComponent<Text>().text = text;
			}
		}
		else
		{
			string text = InputText.GetComponent<Text>().text;
			
			// Any other key must carry a Stage025Number component, whose Number is appended.
			InputText.GetComponent<Text>().text = (text + target.GetComponent<Stage025Number>().Number);
			// 넘어가지 않게
			if (InputText.GetComponent<Text>().preferredWidth > InputText.GetComponent<RectTransform>().rect.width)
			{
				InputText.GetComponent<Text>().text = text;
			}
		}
	}

	private IEnumerator DelayToReset(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		isStagePass = false;
		
		// Clears the entry so the next attempt starts empty.
		InputText.GetComponent<Text>().text = string.Empty;
	}
}

/*
 * A counter puzzle whose count lives only in the label's text: minus stops at 0, plus has no upper
 * bound, and OK accepts exactly 1. A wrong answer puts the label back to 0 one second later, and
 * ShowExplain swaps the buttons and count for the explanation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class Stage033 : BaseStage
{
	public GameObject CountText;
	public GameObject ExplainText;
	public GameObject ButtonGroup;

	Text countLabel;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		ExplainText.SetActive(false);
		countLabel = CountText.GetComponent<Text>();
	}

	public override void ShowExplain()
	{
		ButtonGroup.SetActive(false);
		CountText.SetActive(false);
		ExplainText.SetActive(true);
	}

	public void OnPointerDownMinusRoundBtnImage (BaseEventData baseEventData)
	{
		// Each handler parses the label, so it must always hold an integer string.
		int count = int.Parse(countLabel.text);
		if (count > 0)
			countLabel.text = (--count).ToString();
	}

	public void OnPointerDownPlusRoundBtnImage (BaseEventData baseEventData)
	{
		int count = int.Parse(countLabel.text);
		countLabel.text = (++count).ToString();
	}

	public void OnPointerDownOKCapsuleBtnImage (BaseEventData baseEventData)
	{
		int count = int.Parse(countLabel.text);
		if (count == 1)
		{
			AnswerRight ();
		}
		else
		{
			AnswerWrong ();
			LeanTween.delayedCall (1, () => {
				countLabel.text = "0";
			});
		}
	}
}

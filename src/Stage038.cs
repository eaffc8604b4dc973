/*
 * A multiple-choice stage: the button whose name contains $0.05 is right, and any other is wrong.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage038 : BaseStage
{
	public GameObject m_explainGroup;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnButtonPointerDown(Button button)
	{
		if (button.name.Contains ("$0.05"))
		{
			AnswerRight ();
		}
		else
		{
			AnswerWrong ();
		}
	}

	public override void ShowExplain()
	{
		StopCoroutine ("ExplainAnimation");
		StartCoroutine ("ExplainAnimation");
	}

	IEnumerator ExplainAnimation()
	{
		// The first three texts fade in together; each later text starts one second after the one
		// before.
		int i = 0;
		foreach (Text explainText in m_explainGroup.GetComponentsInChildren<Text> ())
		{
			LeanTween.textAlpha (explainText.GetComponent<RectTransform>(), 1f, 0.5f).setEase (LeanTweenType.easeInOutSine);
			i++;
			if (i >= 3)
			{
				yield return new WaitForSeconds (1f);
			}			
		}
	}
}

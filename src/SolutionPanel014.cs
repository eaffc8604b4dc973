/*
 * Supplies a four-line solution text, one rule per signboard prompt, and places the shared
 * solution text at local y 45; the animation coroutine ends after one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SolutionPanel014 : SolutionStagePanel
{

	public override string GetSolutionText()
	{
		return "For [Tap Here], tap the signboard.\nFor [Tap There], tap anywhere outside the signboard.\nFor [Tap Later], wait for a few seconds.\nFor [Tap Now], tap the signboard immediately.";
	}

	public override void PlaySolutionAnimation()
	{
		StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation()
	{
		StopCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		yield return new WaitForEndOfFrame();
	}

	public override void SetSolutionTextPosition()
	{
		// FindObjectOfType searches at call time, so a SolutionScene must exist when this runs or
		// the next line meets null.
		SolutionScene solutionScene = GameObject.FindObjectOfType<SolutionScene>();
		solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
	}
}

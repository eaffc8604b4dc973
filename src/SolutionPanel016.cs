/*
 * Supplies a four-line solution text and places the shared solution text at local y 45; the
 * animation coroutine ends after a single frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SolutionPanel016 : SolutionStagePanel
{

	public override string GetSolutionText()
	{
		// Lists the same four prompts as SolutionPanel014 with the actions swapped in pairs: Here
		// with There, and Later with Now.
		return "For [Tap Here], tap anywhere outside the signboard.\nFor [Tap There], tap the signboard.\nFor [Tap Later], tap the signboard immediately.\nFor [Tap Now], wait for a few seconds.";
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
		SolutionScene solutionScene = GameObject.FindObjectOfType<SolutionScene>();
		solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
	}
}

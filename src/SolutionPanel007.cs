/*
 * Supplies its stage's solution text and moves the shared SolutionScene text to local y 45 while
 * keeping its x. The animation coroutine only waits for one frame's end, so playing or stopping it
 * changes nothing on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SolutionPanel007 : SolutionStagePanel
{

	public override string GetSolutionText()
	{
		return "Turn off the screen of your device for a second to save some battery power.";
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

/*
 * Provides the solution 089 text and a by-name coroutine that finishes after one end of frame. It
 * also moves the scene's solution text to local y 45.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;

public class SolutionPanel089 : SolutionStagePanel
{
	public override string GetSolutionText()
	{
		return ScriptLocalization.Get("Solution089_SolutionText");
	}

	public override void PlaySolutionAnimation()
	{
		base.StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation()
	{
		base.StopCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		yield return new WaitForEndOfFrame();
		yield break;
	}

	public override void SetSolutionTextPosition()
	{
		// FindObjectOfType returns null when no SolutionScene is loaded, so this method depends on
		// that scene being present.
		SolutionScene scene = UnityEngine.Object.FindObjectOfType<SolutionScene>();
		scene.SolutionText.transform.localPosition = new Vector3(scene.SolutionText.transform.localPosition.x, 45f);
	}
}

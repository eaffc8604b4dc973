/*
 * Supplies the solution 088 text. Its coroutine only waits one frame. It also places the scene's
 * solution text at local y 45, keeping its x.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;

public class SolutionPanel088 : SolutionStagePanel
{
	public override string GetSolutionText()
	{
		return ScriptLocalization.Get("Solution088_SolutionText");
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
		// The lookup runs on every call. A missing SolutionScene yields null, and the position
		// assignment below then fails.
		SolutionScene scene = UnityEngine.Object.FindObjectOfType<SolutionScene>();
		scene.SolutionText.transform.localPosition = new Vector3(scene.SolutionText.transform.localPosition.x, 45f);
	}
}

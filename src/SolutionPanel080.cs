/*
 * Supplies the solution 080 text. Its animation coroutine, started and stopped by name, only waits
 * for one end of frame and finishes, so nothing visibly animates.
 */
using System.Collections;
using UnityEngine;

public class SolutionPanel080 : SolutionStagePanel
{
	public override string GetSolutionText()
	{
		return I2.Loc.ScriptLocalization.Get("Solution080_SolutionText");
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
}

/*
 * Returns the solution 087 text and runs a coroutine that ends after one frame. It also raises the
 * scene's solution text to a fixed height.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;

public class SolutionPanel087 : SolutionStagePanel
{
	public override string GetSolutionText()
	{
		return ScriptLocalization.Get("Solution087_SolutionText");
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
		// FindObjectOfType searches the loaded scenes on each call. If no SolutionScene exists, it
		// returns null and the next line throws.
		SolutionScene scene = UnityEngine.Object.FindObjectOfType<SolutionScene>();
		scene.SolutionText.transform.localPosition = new Vector3(scene.SolutionText.transform.localPosition.x, 45f);
	}
}

/*
 * Returns the solution 090 text and moves the scene's solution text to local y 45, keeping its x.
 * The inherited animation methods are left as they are.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel090 : SolutionStagePanel
{
	[Header("Text")]
	public Text SolutionText;

	public override string GetSolutionText()
	{
		return ScriptLocalization.Get("Solution090_SolutionText");
	}

	public override void SetSolutionTextPosition()
	{
		SolutionScene scene = UnityEngine.Object.FindObjectOfType<SolutionScene>();
		scene.SolutionText.transform.localPosition = new Vector3(scene.SolutionText.transform.localPosition.x, 45f);
	}
}

/*
 * Supplies the stage 008 solution text and sets the SolutionScene text's y to 45, keeping its x.
 * No animation methods are overridden here.
 */
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel008 : SolutionStagePanel 
{
	[Header("Text")]
	public Text	SolutionText;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution008_SolutionText");
	}

	public override void SetSolutionTextPosition ()
	{
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();
        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
    }
}

/*
 * Returns only the localized solution 085 text. Both animation overrides are empty, so playing or
 * stopping does nothing.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel085 : SolutionStagePanel
{
	[Header("Text")]
	public Text SolutionText;

	public override string GetSolutionText()
	{
		return ScriptLocalization.Get("Solution085_SolutionText");
	}

	public override void PlaySolutionAnimation()
	{
	}

	public override void StopSolutionAnimation()
	{
	}
}

/*
 * Overrides only the text lookup, returning the localized solution 086 text.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel086 : SolutionStagePanel
{
	[Header("Text")]
	public Text SolutionText;

	public override string GetSolutionText()
	{
		return ScriptLocalization.Get("Solution086_SolutionText");
	}
}

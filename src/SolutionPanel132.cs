/*
 * Gives stage 132 its localized solution text and no animation, and moves the shared solution text
 * to y 45, keeping its x.
 */
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel132 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution132_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
    }

    public override void StopSolutionAnimation()
    {
    }

    public override void SetSolutionTextPosition()
    {
        // Needs a SolutionScene in the loaded scene; otherwise this is null and the next line
        // throws.
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();
        solutionScene.SolutionText.transform.localPosition = 
            new Vector3(solutionScene.SolutionText.transform.localPosition.x,45);
    }
}

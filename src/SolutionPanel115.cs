/*
 * Supplies this stage's localized solution text. The coroutine waits one frame and finishes
 * without animating.
 */
using System.Collections;
using UnityEngine;

public class SolutionPanel115 : SolutionStagePanel
{
    public SolutionPanel115()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution115_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Needs an active SolutionScene, and sets its solution text to y = 45 without changing x.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

/*
 * Returns the localized solution text for this stage. The animation coroutine stops after a single
 * frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel116 : SolutionStagePanel
{
    public SolutionPanel116()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution116_SolutionText");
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
    /// Looks up the SolutionScene, which must exist, and moves its text to y = 45 while keeping x.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

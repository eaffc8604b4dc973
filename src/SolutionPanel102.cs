/*
 * Returns this stage's localized solution text. The animation coroutine completes after one frame
 * and shows nothing.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel102 : SolutionStagePanel
{
    public SolutionPanel102()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution102_SolutionText");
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
    /// A SolutionScene must exist for the lookup. Its text moves to y = 45 and keeps the x it
    /// already had.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

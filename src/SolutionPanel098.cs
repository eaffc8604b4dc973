/*
 * Provides the localized solution text for this stage. The coroutine waits one frame and then
 * ends, so no animation plays.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel098 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    public SolutionPanel098()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution098_SolutionText");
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
    /// Finds the SolutionScene, which must be present, and lifts its solution text to y = 45
    /// without changing x.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

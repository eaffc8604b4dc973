/*
 * Returns the localized solution text for this stage. Its coroutine ends after one frame and
 * animates nothing.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel097 : SolutionStagePanel
{
    public SolutionPanel097()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution097_SolutionText");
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
    /// Requires a SolutionScene to be found. Places its solution text at y = 45 and leaves the x
    /// coordinate as it was.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

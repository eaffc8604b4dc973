/*
 * Returns the localized solution text for this stage. Its coroutine finishes after a single frame
 * with no visible change.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel096 : SolutionStagePanel
{
    public SolutionPanel096()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution096_SolutionText");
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
    /// Looks up the SolutionScene, which must exist, and sets its text to y = 45 while keeping x
    /// unchanged.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

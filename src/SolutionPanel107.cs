/*
 * Provides the localized solution text for this stage. The coroutine ends after one frame, so
 * nothing moves.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel107 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    public SolutionPanel107()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution107_SolutionText");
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
    /// A SolutionScene must be present. Moves its solution text to y = 45 and keeps the current x.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

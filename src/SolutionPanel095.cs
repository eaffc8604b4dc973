/*
 * Supplies this stage's localized solution text. The animation coroutine only waits one frame and
 * ends, so nothing animates.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel095 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    public SolutionPanel095()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution095_SolutionText");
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
    /// Needs an active SolutionScene, since FindObjectOfType returns null when none exists. Moves
    /// that scene's text to y = 45 and keeps its current x.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

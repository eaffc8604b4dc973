/*
 * Provides the localized solution text for this stage. The coroutine only waits a frame, so
 * nothing is animated.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel112 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    public SolutionPanel112()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution112_SolutionText");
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
    /// Requires an active SolutionScene. Places that scene's text at y = 45 and reuses its current
    /// x.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

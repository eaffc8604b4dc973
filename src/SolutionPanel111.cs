/*
 * Supplies this stage's localized solution text. The animation coroutine ends after one frame with
 * no visible effect.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel111 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    public SolutionPanel111()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution111_SolutionText");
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
    /// Finds the SolutionScene, which must be active, and moves its solution text to y = 45 with x
    /// unchanged.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

/*
 * Returns the localized solution text. One frame after the animation starts, it shows the match
 * group, which then stays visible with no loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel118 : SolutionStagePanel
{
    public GameObject m_matchGroup;

    public SolutionPanel118()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution118_SolutionText");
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

        m_matchGroup.SetActive(true);
    }
    /// <summary>
    /// Empty, so the scene's text position is not changed.
    /// </summary>
    public override void SetSolutionTextPosition()
    {

    }
}

/*
 * Loops a drag demo. The hand appears and rises onto the cover, then cover and hand slide right
 * together and hold for 3 s. ResetValue then hides the hand and puts both back. Each pass takes
 * 0.3 + 0.4 + 0.4 + 3.0 + 0.3 = 4.4 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel120 : SolutionStagePanel
{
    public GameObject m_solutionGameObjectGroup;
    public GameObject m_handGroup;
    public GameObject m_coverGroup;

    public SolutionPanel120()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution120_SolutionText");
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

        m_solutionGameObjectGroup.SetActive(true);

        while (true)
        {
            m_handGroup.SetActive(true);
            yield return new WaitForSeconds(0.3f);

            LeanTween.moveLocal(m_handGroup, new Vector3(107.0f, -151.0f), 0.3f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            // Both tweens start in the same frame with the same 0.3 s duration and ease. The hand
            // goes from x 107 to 389 and the cover from 0 to 282, both 282 units, so the hand
            // stays on the cover.
            LeanTween.moveLocal(m_coverGroup, new Vector3(282.0f, 0.0f), 0.3f).setEase(LeanTweenType.easeInOutSine);

            LeanTween.moveLocal(m_handGroup, new Vector3(389.0f, -151.0f), 0.3f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            yield return new WaitForSeconds(3.0f);

            ResetValue();

            yield return new WaitForSeconds(0.3f);
        }
    }

    public override void SetSolutionTextPosition()
    {

    }

    /// <summary>
    /// Runs only after a pass, so the first pass uses the scene layout. The hand returns 134 units
    /// below its tap point (y -285 vs -151).
    /// </summary>
    private void ResetValue()
    {
        m_handGroup.SetActive(false);
        m_handGroup.transform.localPosition = new Vector3(107.0f, -285.0f);

        m_coverGroup.SetActive(true);
        m_coverGroup.transform.localPosition = new Vector3(0.0f, 0.0f);
    }
}

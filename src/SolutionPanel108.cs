/*
 * Loops a phone demo. After a 1 s delay the phone turns half a turn and the shake text and arrow
 * appear. The phone then bobs down and up five times, the labels hide, and the rotation is
 * cleared. One pass takes 1.5 + 0.5 + 1.0 + 1.5 + 0.5 = 5 s.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel108 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    [Header("View")]
    public GameObject m_solutionGroup;
    public Image m_phoneImage;
    public Image m_arrowImage;
    public Text m_shakeText;

    public SolutionPanel108()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution108_SolutionText");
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
        m_shakeText.gameObject.SetActive(false);
        m_arrowImage.gameObject.SetActive(false);
        m_solutionGroup.SetActive(true);

        int count = 0;

        yield return new WaitForSeconds(1.0f);

        while (true)
        {
            // Turns by -180 relative to the current rotation, so the identity reset at the end of
            // the pass keeps each turn starting upright.
            LeanTween.rotateAroundLocal(m_phoneImage.gameObject, Vector3.forward, -180.0f, 1.5f).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(1.5f);

            m_shakeText.gameObject.SetActive(true);
            m_arrowImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            // Each cycle is 0.1 s down to y = -70 and 0.1 s back to 0, so five cycles take 1 s.
            // count is cleared at the end of the pass; without that, later passes would skip the
            // shake.
            while (count < 5)
            {
                LeanTween.moveLocalY(m_phoneImage.gameObject, -70.0f, 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield return new WaitForSeconds(0.1f);

                LeanTween.moveLocalY(m_phoneImage.gameObject, 0.0f, 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield return new WaitForSeconds(0.1f);

                count++;
            }

            yield return new WaitForSeconds(1.5f);

            m_shakeText.gameObject.SetActive(false);
            m_arrowImage.gameObject.SetActive(false);

            m_phoneImage.transform.localRotation = Quaternion.identity;
            count = 0;

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Empty, so the scene's text keeps its position.
    /// </summary>
    public override void SetSolutionTextPosition()
    {

    }
}

/*
 * Loops a hint animation. First the group and the m_wordSharpText label appear, and an arrow and
 * then a circle fill in frame by frame. Next the clue corner slides aside, and the balloon slides
 * in and switches to its broken image. The x3 text then shows, and everything is reset for the
 * next pass. Play and Stop start and stop the coroutine by its string name, so the name must match
 * the method. Stopping only halts the coroutine, and objects keep the state the loop last set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel094 : SolutionStagePanel
{
    public GameObject m_solutionObjectGroup;
    public Image m_clueCornerImage;
    public Image m_arrowImage;
    public Image m_circleImage;
    public GameObject m_balloonGroup;
    public Image m_balloonImage;
    public Image m_balloonBrokenImage;
    public Text m_wordSharpText;
    public Text m_wordX3Text;

    public SolutionPanel094()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution094_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    private IEnumerator PlayAnimation()
    {
        m_solutionObjectGroup.SetActive(true);

        while (true)
        {
            m_wordSharpText.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.1f);

            // Adds 0.03 per frame. From 0, the 34th step reaches 1.02, which Image.fillAmount
            // clamps to 1, so the loop ends after about 34 frames. The circle only starts once the
            // arrow is full.
            while (m_arrowImage.fillAmount < 1.0f)
            {
                m_arrowImage.fillAmount += 0.03f;
                yield return new WaitForEndOfFrame();
            }

            while (m_circleImage.fillAmount < 1.0f)
            {
                m_circleImage.fillAmount += 0.03f;
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(0.5f);

            m_arrowImage.gameObject.SetActive(false);
            m_circleImage.gameObject.SetActive(false);
            m_wordSharpText.gameObject.SetActive(false);

            // The wait after each 0.3 s tween equals its duration, so the next step begins as the
            // move ends.
            LeanTween.moveLocal(m_clueCornerImage.gameObject, new Vector3(-271.0f, -92.0f), 0.3f).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(0.3f);

            m_balloonGroup.SetActive(true);

            yield return new WaitForSeconds(0.1f);

            LeanTween.moveLocal(m_balloonGroup, new Vector3(-156.5f, -43.7f), 0.3f).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(0.3f);

            m_balloonImage.gameObject.SetActive(false);
            m_balloonBrokenImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            m_wordX3Text.gameObject.SetActive(true);

            yield return new WaitForSeconds(2.5f);

            // Fill goes back to 0 so both fill loops run again. Both moved objects return to the
            // local origin, so every pass after the first starts at (0, 0) whatever their scene
            // placement.
            m_arrowImage.fillAmount = 0.0f;
            m_circleImage.fillAmount = 0.0f;
            m_clueCornerImage.transform.localPosition = Vector3.zero;
            m_balloonGroup.transform.localPosition = Vector3.zero;

            m_balloonGroup.SetActive(false);
            m_arrowImage.gameObject.SetActive(true);
            m_circleImage.gameObject.SetActive(true);
            m_balloonImage.gameObject.SetActive(true);
            m_balloonBrokenImage.gameObject.SetActive(false);
            m_wordX3Text.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);
        }
    }
}

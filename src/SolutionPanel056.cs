/*
 * Plays a looping step-by-step reveal. The board appears, two circles fill together, two dots
 * show, and a double arrow fills. After three seconds everything resets and the sequence repeats.
 * PlaySolutionAnimation clears every image before restarting the coroutine by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;

public class SolutionPanel056 : SolutionStagePanel
{
    public Image m_boardImage;
    public Image m_circle1Image;
    public Image m_circle2Image;
    public Image m_twoArrowImage;
    public Image m_dotImage5;
    public Image m_dotImage6;

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution056_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        // Stopping first means a repeated play call restarts the sequence instead of running a
        // second loop over the same images.
        StopCoroutine("PlayAnimation");

        m_boardImage.gameObject.SetActive(false);
        m_dotImage5.gameObject.SetActive(false);
        m_dotImage6.gameObject.SetActive(false);

        m_circle1Image.fillAmount = 0.0f;
        m_circle2Image.fillAmount = 0.0f;
        m_twoArrowImage.fillAmount = 0.0f;

        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        // Pause between steps, in seconds.
        float time = 0.3f;

        yield return new WaitForSeconds(time);

        while (true)
        {
            m_boardImage.gameObject.SetActive(true);
            yield return new WaitForSeconds(time);

            // Fill grows by 0.08 per frame and reaches 1 after 13 frames (13 × 0.08 = 1.04,
            // clamped to 1 by Image.fillAmount). Only the first circle is tested, and the second
            // circle follows in step.
            while (m_circle1Image.fillAmount < 1.0f)
            {
                m_circle1Image.fillAmount += 0.08f;
                m_circle2Image.fillAmount += 0.08f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(time);

            m_dotImage5.gameObject.SetActive(true);
            m_dotImage6.gameObject.SetActive(true);
            yield return new WaitForSeconds(time);

            while (m_twoArrowImage.fillAmount < 1.0f)
            {
                m_twoArrowImage.fillAmount += 0.08f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(3.0f);

            // This mirrors the setup in PlaySolutionAnimation, so each cycle starts from the same
            // hidden, empty state.
            m_boardImage.gameObject.SetActive(false);
            m_dotImage5.gameObject.SetActive(false);
            m_dotImage6.gameObject.SetActive(false);

            m_circle1Image.fillAmount = 0.0f;
            m_circle2Image.fillAmount = 0.0f;
            m_twoArrowImage.fillAmount = 0.0f;

            yield return new WaitForSeconds(0.5f);
        }
    }
}

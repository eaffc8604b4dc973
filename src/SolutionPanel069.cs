/*
 * Loops a fade sequence over four cover images in order from 1 to 4. Each cover fades in over 0.4
 * s and begins fading out as the next one fades in. Cover 4 is held for 1.5 s, then all four are
 * snapped transparent within 0.01 s and the loop pauses 0.1 s, so one cycle takes 2.8 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SolutionPanel069 : SolutionStagePanel {
    public RectTransform m_cover1Image;
    public RectTransform m_cover2Image;
    public RectTransform m_cover3Image;
    public RectTransform m_cover4Image;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution069_SolutionText");
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        while (true) {
            // Nothing is activated before the loop, so the covers must already be active for the
            // fades to show.
            LeanTween.alpha(m_cover1Image, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.4f);
            LeanTween.alpha(m_cover1Image, 0, 0.4f).setEase(LeanTweenType.easeInOutSine);


            LeanTween.alpha(m_cover2Image, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.4f);
            LeanTween.alpha(m_cover2Image, 0, 0.4f).setEase(LeanTweenType.easeInOutSine);


            LeanTween.alpha(m_cover3Image, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.4f);
            LeanTween.alpha(m_cover3Image, 0, 0.4f).setEase(LeanTweenType.easeInOutSine);


            LeanTween.alpha(m_cover4Image, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);
            // Cover 4 is not faded out here; the snap below clears it along with the others.
            yield return new WaitForSeconds(1.5f);

            LeanTween.alpha(m_cover1Image, 0, 0.01f);
            LeanTween.alpha(m_cover2Image, 0, 0.01f);
            LeanTween.alpha(m_cover3Image, 0, 0.01f);
            LeanTween.alpha(m_cover4Image, 0, 0.01f);
            yield return new WaitForSeconds(0.1f);
        }
    }
}

/*
 * Loops a hint in which a hand rubs a match across the sandpaper, carries the lit match to the
 * candle, and the candle burns for 2.5 s before every object is put back. The hand and match move
 * together through fixed tweens and position snaps, so one cycle takes 4 × 0.3 + 0.5 + 0.3 + 0.3 +
 * 2.5 + 0.5 = 5.3 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SolutionPanel067 : SolutionStagePanel {
    public GameObject m_solutionObjectGroup;
    public GameObject m_candleGroup;
    public GameObject m_wickGroup;
    public Text m_questionText;
    public Image m_matchImage;
    public Image m_handImage;
    public Image m_sandpaperImage;
    public Image m_fireOnMatchImage;
    public Image m_fireOnCandleImage;
    public Image m_arrowImage;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution067_SolutionText");
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        m_solutionObjectGroup.SetActive(true);
        // Length of each rubbing stroke, used for both the tween and the wait after it, so each
        // stroke ends before the next one begins.
        var time = 0.3f;
        while (true) {
            m_arrowImage.gameObject.SetActive(true);
            // The hand and match move as a pair. Their x targets differ by 22 (129 and 107, -95
            // and -117), keeping that gap through all five strokes.
            LeanTween.moveLocalX(m_handImage.gameObject, 129f, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_matchImage.gameObject, 107f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.moveLocalX(m_handImage.gameObject, -95f, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_matchImage.gameObject, -117f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.moveLocalX(m_handImage.gameObject, 129f, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_matchImage.gameObject, 107f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.moveLocalX(m_handImage.gameObject, -95f, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_matchImage.gameObject, -117f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.moveLocalX(m_handImage.gameObject, 129f, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_matchImage.gameObject, 107f, time).setEase(LeanTweenType.easeOutSine);
            // The last stroke gets 0.5 s rather than 0.3 s, holding the pair at the right end
            // before the candle appears.
            yield return new WaitForSeconds(0.5f);
            m_candleGroup.SetActive(true);
            m_questionText.gameObject.SetActive(false);
            m_sandpaperImage.gameObject.SetActive(false);
            m_fireOnMatchImage.gameObject.SetActive(true);
            m_arrowImage.gameObject.SetActive(false);
            // These snaps lift the pair 38 units above the y set by the reset below, while keeping
            // the 22 by 99 offset between them.
            m_handImage.transform.localPosition = new Vector3(-95f, -79f);
            m_matchImage.transform.localPosition = new Vector3(-117f, 20f);
            yield return new WaitForSeconds(0.3f);
            // Both targets keep the same 22 by 99 offset, so the match moves with the hand.
            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(21f, -35f), 0.3f).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocal(m_matchImage.gameObject, new Vector3(-1f, 64f), 0.3f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.3f);
            m_wickGroup.SetActive(true);
            m_fireOnCandleImage.gameObject.SetActive(true);
            m_handImage.gameObject.SetActive(false);
            m_matchImage.gameObject.SetActive(false);
            yield return new WaitForSeconds(2.5f);
            // The reset returns the pair to its rubbing height with the same offset and restores
            // every object toggled above, so each later cycle starts from the same state. Any new
            // visibility change needs a matching reset here.
            m_handImage.transform.localPosition = new Vector3(-95f, -117f);
            m_matchImage.transform.localPosition = new Vector3(-117f, -18f);
            m_fireOnCandleImage.gameObject.SetActive(false);
            m_candleGroup.SetActive(false);
            m_questionText.gameObject.SetActive(true);
            m_sandpaperImage.gameObject.SetActive(true);
            m_fireOnMatchImage.gameObject.SetActive(false);
            m_arrowImage.gameObject.SetActive(true);
            m_handImage.gameObject.SetActive(true);
            m_matchImage.gameObject.SetActive(true);
            m_wickGroup.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }
}

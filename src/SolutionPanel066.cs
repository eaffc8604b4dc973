/*
 * Loops a hint in which the hand slides down to y 116 and an arrow fills in. After a 2.5 s hold,
 * the hand returns to (170, 320) and the arrow is emptied.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SolutionPanel066 : SolutionStagePanel {
    public GameObject m_solutionGameobject;
    public Image m_handImage;
    public Image m_arrowImage;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution066_SolutionText");
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        m_solutionGameobject.SetActive(true);
        while (true) {
            LeanTween.moveLocalY(m_handImage.gameObject, 116.0f, 0.5f).setEase(LeanTweenType.easeInSine);
            yield return new WaitForSeconds(0.5f);
            // The fill rises 0.01 per frame, so from 0 it takes about 100 frames. This step's
            // length therefore depends on frame rate, about 1.7 s at 60 fps.
            while (m_arrowImage.fillAmount < 1) {
                m_arrowImage.fillAmount += 0.01f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(2.5f);
            m_handImage.transform.localPosition = new Vector3(170.0f, 320.0f);
            m_arrowImage.fillAmount = 0;
            yield return new WaitForSeconds(0.5f);
        }
    }
}

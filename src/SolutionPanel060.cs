/*
 * Loops a two-state hint. For 2 s the mouse group shows; then it is hidden, the question text
 * appears, the hand slides to (168, -80) and the circle disappears. After 2 s more, everything is
 * put back, so one cycle lasts 4.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SolutionPanel060 : SolutionStagePanel {
    public GameObject m_solutionObjectGroup;
    public GameObject m_mouseGroup;
    public Text m_questionText;
    public Image m_handImage;
    public Image m_mouseImage;
    public Image m_circleImage;


    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution060_SolutionText");
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        m_solutionObjectGroup.SetActive(true);
        while (true) {
            yield return new WaitForSeconds(2f);
            m_mouseGroup.SetActive(false);
            m_questionText.gameObject.SetActive(true);
            m_handImage.gameObject.SetActive(true);
            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(168.0f, -80.0f), 0.5f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.5f);
            m_circleImage.gameObject.SetActive(false);
            yield return new WaitForSeconds(2f);
            // The hand goes back to y -235 before it is hidden, so the next 0.5 s tween again
            // travels 155 units up.
            m_handImage.transform.localPosition = new Vector3(168.0f, -235.0f);
            m_handImage.gameObject.SetActive(false);
            m_circleImage.gameObject.SetActive(true);
            m_questionText.gameObject.SetActive(false);
            m_mouseGroup.SetActive(true);
        }
    }
}

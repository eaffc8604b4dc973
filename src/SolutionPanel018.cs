/*
 * Plays the solution once: half a second after start a circle appears, and 0.3 s later an arrow
 * image fills in over successive frames.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel018 : SolutionStagePanel
{
    public Text m_questionText01;
    public Image m_circleImage, m_arrowImage;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution018_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        // For language codes containing "zh-TW", the circle and arrow are moved and the arrow is
        // halved in width. This happens before either of them is shown.
        if(LocalizationManager.CurrentLanguageCode.Contains("zh-TW")) {
            m_circleImage.transform.localPosition = new Vector3(179, 106);
            m_arrowImage.transform.localPosition = new Vector3(161, -37);
            m_arrowImage.transform.localScale = new Vector2(0.5f, 1);
        }

        yield return new WaitForSeconds(0.5f);
        
        m_circleImage.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        // Each frame adds 0.05 to fillAmount, so filling from 0 takes about 20 frames. Image keeps
        // fillAmount within 0 to 1, so the loop ends on reaching 1. If the fill is already 1, the
        // loop is skipped.
        while(m_arrowImage.fillAmount < 1) {
            m_arrowImage.fillAmount += 0.05f;

            yield return new WaitForEndOfFrame();
        }
    }
}

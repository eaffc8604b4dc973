/*
 * Turns on the solution group, then loops. Each pass sets the second question text and fills an
 * arrow frame by frame. It then shows the distance text for 3 s, clears the arrow, switches to the
 * third question text and hides the distance for 0.5 s.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel021 : SolutionStagePanel
{
    public GameObject m_solutionGroup;
    public Text m_questionText, m_distanceText;
    public Image m_allArrowImage;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution021_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        m_solutionGroup.SetActive(true);

        // For zh-TW, only the question text's y changes, to 176. This is done once, before the
        // loop.
        if(LocalizationManager.CurrentLanguageCode.Contains("zh-TW")) {
            m_questionText.transform.localPosition = new Vector3(m_questionText.transform.localPosition.x, 176);
        }
        
        while(true) {
            m_questionText.text = ScriptLocalization.Get("Solution021_QuestionText02");

            // At 0.02 per frame, filling from 0 takes about 50 frames. The fill is reset to 0 at
            // the end of each pass, so every later pass starts empty.
            while(m_allArrowImage.fillAmount < 1) {
                m_allArrowImage.fillAmount += 0.02f;

                yield return new WaitForEndOfFrame();
            }
            
            m_distanceText.gameObject.SetActive(true);

            yield return new WaitForSeconds(3);

            m_allArrowImage.fillAmount = 0;
            // QuestionText03 is visible only during the 0.5 s gap, because the next pass replaces
            // it with QuestionText02 right away.
            m_questionText.text = ScriptLocalization.Get("Solution021_QuestionText03");
            m_distanceText.gameObject.SetActive(false);
            
            yield return new WaitForSeconds(0.5f);
        }
    }
}

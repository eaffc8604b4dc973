/*
 * Loops a hand gesture that drags an elephant image to the right and then drags a word, before
 * putting every moved piece back. Before the loop it applies the zh-TW layout and then saves the
 * three text positions. Because the save comes after the layout change, the saved values already
 * include any language adjustment. The hand is drawn as two images, open and pressed, which are
 * swapped to mark each press. Each pass waits long enough for its tweens to finish before the
 * reset writes the start positions back.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel022 : SolutionStagePanel
{
    public GameObject m_handGroup, m_solutionGroup;
    public Image m_circleImage, m_handImage, m_handPressImage, m_elephantImage;
    public Text m_questionLeftText, m_questionRightText, m_wordElephantsText;

    /// <summary>
    /// Start positions of the three texts. They are captured on each Play after the language layout
    /// is applied and written back at the end of every pass.
    /// </summary>
    Vector3 m_originalQuestionLeftTextPosition, m_originalQuestionRightTextPosition, m_originalWordElephantsTextPosition;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution022_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        // For zh-TW, the texts keep their y but get new x values. The circle is moved and resized
        // to 228 by 80 through its RectTransform.
        if(LocalizationManager.CurrentLanguageCode.Contains("zh-TW")) {
            m_questionLeftText.transform.localPosition = new Vector3(-202, m_questionLeftText.transform.localPosition.y);
            m_questionRightText.transform.localPosition = new Vector3(171, m_questionRightText.transform.localPosition.y);
            m_wordElephantsText.transform.localPosition = new Vector3(-68, m_wordElephantsText.transform.localPosition.y);
            m_circleImage.transform.localPosition = new Vector3(-70, 155);
            m_circleImage.GetComponent<RectTransform>().sizeDelta = new Vector2(228, 80);
        }
        
        m_originalQuestionLeftTextPosition = m_questionLeftText.transform.localPosition;
        m_originalQuestionRightTextPosition = m_questionRightText.transform.localPosition;
        m_originalWordElephantsTextPosition = m_wordElephantsText.transform.localPosition;
        
        // The solution group is turned on only after one fixed-update wait, once all positions are
        // set.
        yield return new WaitForFixedUpdate();
        
        m_solutionGroup.SetActive(true);

        while(true) {
            // The hand drops to y = -125 over 0.3 s, then shows the pressed image for 0.5 s.
            LeanTween.moveLocalY(m_handGroup, -125, 0.3f).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(0.3f);

            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            // The hand and the elephant tween to the same x = 240 over the same 0.5 s, so the
            // elephant moves together with the hand.
            LeanTween.moveLocalX(m_handGroup, 240, 0.5f).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_elephantImage.gameObject, 240, 0.5f).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(0.5f);

            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);
            // The target, 50 units below the word, is read when this tween starts. At that moment
            // the word still sits at its restored position.
            LeanTween.moveLocal(m_handGroup, new Vector3(m_wordElephantsText.transform.localPosition.x, m_wordElephantsText.transform.localPosition.y - 50), 0.3f).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(0.5f);
            
            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(true);
            // This press lands on the word, and the circle around it is hidden until the reset.
            m_circleImage.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.3f);
            
            // The hand goes to x = 490 and the word to x = 447 over 0.8 s. The 3 s wait covers
            // that movement and then holds the result.
            LeanTween.moveLocalX(m_handGroup, 490, 0.8f).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_wordElephantsText.gameObject, 447, 0.8f).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(3);
            
            // The hand group and the elephant go back to fixed coordinates, while the texts use
            // the saved positions. The first pass therefore starts the hand from its scene
            // position, and later passes start it from (15, -250).
            m_handGroup.transform.localPosition = new Vector3(15, -250);
            m_circleImage.gameObject.SetActive(true);
            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);
            m_elephantImage.transform.localPosition = new Vector3(0, -90);
            m_questionLeftText.transform.localPosition = m_originalQuestionLeftTextPosition;
            m_questionRightText.transform.localPosition = m_originalQuestionRightTextPosition;
            m_wordElephantsText.transform.localPosition = m_originalWordElephantsTextPosition;

            yield return new WaitForSeconds(0.5f);
        }
    }
}

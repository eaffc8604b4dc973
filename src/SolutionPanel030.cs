/*
 * Loops a door sequence. The covers, the closed door and the hand group are shown; the first cover
 * fades in and hands over to the second, and the door swaps from closed to open. The hand then
 * lowers and presses. At the end of each pass the covers are made transparent, the door and hand
 * images are hidden and the hand group returns to y = -226. The next pass turns on the parts it
 * needs again.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel030 : SolutionStagePanel
{
    public GameObject m_handGroup;
    public Image m_handImage, m_handPressImage, m_cover1Image, m_cover2Image, m_doorCloseImage, m_doorOpenImage;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution030_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        while(true) {
            // The RectTransforms are fetched on each pass, because LeanTween.alpha fades an image
            // through its RectTransform.
            RectTransform Cover1RectTransform = m_cover1Image.GetComponent<RectTransform>();
            RectTransform Cover2RectTransform = m_cover2Image.GetComponent<RectTransform>();

            m_cover1Image.gameObject.SetActive(true);
            m_cover2Image.gameObject.SetActive(true);
            m_doorCloseImage.gameObject.SetActive(true);
            m_handGroup.gameObject.SetActive(true);
            
            yield return new WaitForSeconds(0.01f);

            LeanTween.alpha(Cover1RectTransform, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            LeanTween.alpha(Cover1RectTransform, 0, 0.4f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(Cover2RectTransform, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);

            // The wait is 0.5 s against a 0.4 s crossfade, so the door opens 0.1 s after the
            // second cover is fully shown.
            yield return new WaitForSeconds(0.5f);

            m_doorCloseImage.gameObject.SetActive(false);
            m_doorOpenImage.gameObject.SetActive(true);
            
            yield return new WaitForSeconds(0.5f);
            
            // The open hand appears here, and its group lowers to y = -150 over 0.5 s before the
            // pressed image replaces it.
            m_handImage.gameObject.SetActive(true);

            LeanTween.moveLocalY(m_handGroup.gameObject, -150, 0.5f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.5f);

            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(true);
            
            yield return new WaitForSeconds(2.3f);

            // The 0.01 s tweens make both covers transparent almost at once. The covers are
            // reactivated at the start of the next pass while still clear, so the first cover
            // fades in from transparent every time. A pass lasts about 4.21 s plus one frame.
            LeanTween.alpha(Cover1RectTransform, 0, 0.01f);
            LeanTween.alpha(Cover2RectTransform, 0, 0.01f);
            m_doorOpenImage.gameObject.SetActive(false);
            m_doorCloseImage.gameObject.SetActive(false);
            // Only y is reset, to -226; x keeps whatever value it has.
            m_handGroup.transform.localPosition = new Vector3(m_handGroup.transform.localPosition.x, -226);
            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(false);
            
            yield return new WaitForEndOfFrame();
        }
    }
}

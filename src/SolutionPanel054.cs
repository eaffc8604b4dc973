/*
 * Loops a hint for as long as the coroutine runs. The hand slides to x 76 with the arrow showing,
 * then the hand and drink shake up and down three times together. After a hold, the hand is reset
 * and hidden. PlayAnimation is started and stopped by its string name, because StopCoroutine with
 * a string only stops coroutines that were started that way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SolutionPanel054 : SolutionStagePanel {
    public GameObject m_solutionGameObject;
    public Image m_handImage;
    public Image m_arrowImage;
    public Image m_drinkImage;


    public override string GetSolutionText() {
        return I2.Loc.ScriptLocalization.Get("Solution054_SolutionText");
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        var shakeCount = 0;
        m_solutionGameObject.SetActive(true);
        while (true) {
            m_handImage.gameObject.SetActive(true);
            m_arrowImage.gameObject.SetActive(true);
            // The tween and the wait after it both last 0.5 s, so the arrow hides just as the hand
            // arrives.
            LeanTween.moveLocalX(m_handImage.gameObject, 76.0f, 0.5f).setEase(LeanTweenType.easeInSine);
            yield return new WaitForSeconds(0.5f);
            m_arrowImage.gameObject.SetActive(false);
            // Each pass tweens both images 100 units up from their current y over 0.1 s and then
            // back down, so three passes take 0.6 s. shakeCount is reset at the end of the outer
            // loop; without that reset, later cycles would skip the shake.
            while (shakeCount < 3) {
                LeanTween.moveLocalY(m_handImage.gameObject, m_handImage.transform.localPosition.y + 100.0f, 0.1f).setEase(LeanTweenType.easeInSine);
                LeanTween.moveLocalY(m_drinkImage.gameObject, m_drinkImage.transform.localPosition.y + 100.0f, 0.1f).setEase(LeanTweenType.easeInSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocalY(m_handImage.gameObject, m_handImage.transform.localPosition.y - 100.0f, 0.1f).setEase(LeanTweenType.easeInSine);
                LeanTween.moveLocalY(m_drinkImage.gameObject, m_drinkImage.transform.localPosition.y - 100.0f, 0.1f).setEase(LeanTweenType.easeInSine);
                yield return new WaitForSeconds(0.1f);
                shakeCount++;
            }

            yield return new WaitForSeconds(2.5f);
            m_handImage.transform.localPosition = new Vector3(330.0f, 240.0f);
            m_handImage.gameObject.SetActive(false);
            m_arrowImage.gameObject.SetActive(false);
            shakeCount = 0;
            yield return new WaitForSeconds(0.5f);
        }
    }
}

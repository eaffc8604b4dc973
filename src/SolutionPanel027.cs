/*
 * Turns on the solution group and loops a hand that moves down to the cover image and then slides
 * left together with it. After a hold, both snap back to fixed start points.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel027 : SolutionStagePanel
{
    public GameObject m_solutionGroup;
    public Text m_questionText;
    public Image m_heartAceImage, m_coverImage, m_handImage;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution027_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        m_solutionGroup.SetActive(true);
        
        while(true) {
            LeanTween.moveLocalY(m_handImage.gameObject, -76.5f, 0.5f).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(0.5f);

            // The hand goes to x = -200 and the cover to x = -215 over the same 0.5 s, so the
            // cover travels with the hand. The 2.5 s wait is those 0.5 s plus a 2 s hold.
            LeanTween.moveLocalX(m_handImage.gameObject, -200, 0.5f).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocalX(m_coverImage.gameObject, -215, 0.5f).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(2.5f);
            
            // These fixed coordinates are written directly, with no tween. The first pass starts
            // from the scene's own positions, and every later pass starts from these.
            m_handImage.transform.localPosition = new Vector3(21, -185);
            m_coverImage.transform.localPosition = new Vector3(0, 19.25f);

            yield return new WaitForSeconds(0.5f);
        }
    }
}

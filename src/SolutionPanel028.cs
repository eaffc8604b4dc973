/*
 * Loops a line image that fills frame by frame at 0.025 per frame, holds for 2 s, then empties and
 * starts again.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel028 : SolutionStagePanel
{
    public Image m_lineImage;
    
    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution028_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        while(true) {
            // Filling from 0 at 0.025 per frame takes about 40 frames, so the fill time depends on
            // the frame rate. Resetting to 0 after the hold makes each later pass start empty.
            while(m_lineImage.fillAmount < 1) {
                m_lineImage.fillAmount += 0.025f;

                yield return new WaitForEndOfFrame();
            }
            
            yield return new WaitForSeconds(2);

            m_lineImage.fillAmount = 0;

            yield return new WaitForEndOfFrame();
        }
    }
}

/*
 * Loops over the Image components under m_numberGroup. It shows them one at a time, half a second
 * apart, holds for 3 s, hides them all at once and pauses 0.5 s before the next pass.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel019 : SolutionStagePanel
{
    public GameObject m_numberGroup;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution019_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        var time = 0.5f;

        while(true) {
            // Passing true includes inactive children. That is required here, because every image
            // is deactivated at the end of a pass and would otherwise not be found again.
            foreach(var number in m_numberGroup.GetComponentsInChildren<Image>(true)) {
                number.gameObject.SetActive(true);

                yield return new WaitForSeconds(time);
            }

            yield return new WaitForSeconds(3);
            
            foreach(var number in m_numberGroup.GetComponentsInChildren<Image>(true)) {
                number.gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}

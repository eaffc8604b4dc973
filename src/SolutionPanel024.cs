/*
 * Reveals a stage's items in order. Play first hides every Image under m_numberGroup, then starts
 * the coroutine. The coroutine turns on the solution group and loops: it shows all Text children
 * at once and then each Image 0.3 s apart. After a 3 s hold it hides images and texts and pauses
 * 0.5 s.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel024 : SolutionStagePanel
{
    public GameObject m_solutionGroup;
    public GameObject m_numberGroup;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution024_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        // Hiding the images here, before the coroutine starts, makes each Play begin with no image
        // visible, even if an earlier run was stopped partway through a pass.
        foreach(var number in m_numberGroup.GetComponentsInChildren<Image>(true)) {
            number.gameObject.SetActive(false);
        }
        
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }
    
    IEnumerator PlayAnimation() {
        m_solutionGroup.SetActive(true);
        
        // The 0.3 s wait before the loop runs once. With n images, each pass then lasts 0.3 + 0.3n
        // + 3 + 0.5 s; for example, 4 images give 5.0 s.
        var time = 0.3f;
        
        yield return new WaitForSeconds(time);
        
        while(true) {
            // Passing true includes inactive children. The texts and images are deactivated at the
            // end of every pass and could not be found again without it.
            foreach(var question in m_numberGroup.GetComponentsInChildren<Text>(true)) {
                question.gameObject.SetActive(true);
            }
            
            yield return new WaitForSeconds(time);
            
            foreach(var button in m_numberGroup.GetComponentsInChildren<Image>(true)) {
                button.gameObject.SetActive(true);

                yield return new WaitForSeconds(time);
            }

            yield return new WaitForSeconds(3);
            
            foreach(var button in m_numberGroup.GetComponentsInChildren<Image>(true)) {
                button.gameObject.SetActive(false);
            }
            
            foreach(var question in m_numberGroup.GetComponentsInChildren<Text>(true)) {
                question.gameObject.SetActive(false);
            }
            
            yield return new WaitForSeconds(0.5f);
        }
    }
}

/*
 * Loops a switch demonstration. The first phone image fades into the second, then the switch group
 * and a hand appear. The hand presses, which hides the switch-on image, and releases. After a
 * pause everything is reset and the first phone fades back in.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel023 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;
    [Header("View")]
    public GameObject SwitchGroup;
    public GameObject PhoneImage1, PhoneImage2;
    public GameObject HandImage, HandPressImage;
    public GameObject SwitchOnImage;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution023_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        while(true) {
            yield return new WaitForSeconds(1);
            
            LeanTween.alpha(PhoneImage1.GetComponent<RectTransform>(), 0, 0.3f);
            LeanTween.alpha(PhoneImage2.GetComponent<RectTransform>(), 1, 0.3f);

            // Waits come in pairs here: each 0.3 s tween is followed by a further 0.3 s pause
            // before the next step.
            yield return new WaitForSeconds(0.3f);
            yield return new WaitForSeconds(0.3f);

            SwitchGroup.SetActive(true);
            
            LeanTween.alpha(HandImage.GetComponent<RectTransform>(), 1, 0.3f);

            yield return new WaitForSeconds(0.3f);
            yield return new WaitForSeconds(0.3f);

            // The press is shown by swapping the open hand for the pressed one and hiding
            // SwitchOnImage for 0.3 s.
            HandImage.SetActive(false);
            HandPressImage.SetActive(true);
            SwitchOnImage.SetActive(false);

            yield return new WaitForSeconds(0.3f);

            HandImage.SetActive(true);
            HandPressImage.SetActive(false);
            
            yield return new WaitForSeconds(0.3f);
            yield return new WaitForSeconds(1);
            
            // SwitchOnImage is turned back on while its group is hidden, so it is already showing
            // when the group reappears in the next pass.
            SwitchOnImage.SetActive(true);
            SwitchGroup.SetActive(false);
            
            // The 0.003 s tweens make the hand and the second phone transparent almost at once.
            // The hand fades in again during the next pass.
            LeanTween.alpha(HandImage.GetComponent<RectTransform>(), 0, 0.003f);
            LeanTween.alpha(PhoneImage2.GetComponent<RectTransform>(), 0, 0.003f);
            
            yield return new WaitForSeconds(1);
            
            // Waits in one pass total 5.1 s. The 1 s wait at the top of the loop then holds the
            // restored first phone before the next crossfade.
            LeanTween.alpha(PhoneImage1.GetComponent<RectTransform>(), 1, 0.3f);
            
            yield return new WaitForSeconds(0.3f);
        }
    }
}

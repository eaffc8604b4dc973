/*
 * Loops an animation in which the phone image turns, an infinity text appears, and an enter group
 * with a hand fades in. The hand presses and releases, then rotation and visibility are reset.
 * Play and Stop call the base versions, then start or stop the named coroutine.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel025 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;
    [Header("View")]
    public GameObject PhoneImage;
    public GameObject EnterGroup, HandImage, HandPressImage, InfinityText;
    
    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution025_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        base.PlaySolutionAnimation();
        StartCoroutine("SolutionAnimation");
    }
    
    public override void StopSolutionAnimation() {
        base.StopSolutionAnimation();
        StopCoroutine("SolutionAnimation");
    }

    IEnumerator SolutionAnimation() {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            
            // The phone turns to -90 degrees over 0.3 s. The reset at the end of the pass sets
            // localRotation straight back to zero, with no tween.
            LeanTween.rotate(PhoneImage.GetComponent<RectTransform>(), -90, 0.3f);

            yield return new WaitForSeconds(0.3f);

            InfinityText.SetActive(true);

            yield return new WaitForSeconds(0.6f);
            
            EnterGroup.SetActive(true);
            
            LeanTween.alpha(HandImage.GetComponent<RectTransform>(), 1, 0.3f);
            
            yield return new WaitForSeconds(0.3f);
            yield return new WaitForSeconds(0.3f);

            // The press is shown by swapping the open hand for the pressed hand for 0.3 s.
            HandImage.SetActive(false);
            HandPressImage.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            HandImage.SetActive(true);
            HandPressImage.SetActive(false);
            
            yield return new WaitForSeconds(0.3f);
            yield return new WaitForSeconds(1);
            
            PhoneImage.GetComponent<RectTransform>().localRotation = Quaternion.Euler(Vector3.zero);
            EnterGroup.SetActive(false);
            InfinityText.SetActive(false);
            
            // This fade-out is not waited on here. It runs during the 0.5 s wait at the top of the
            // next pass and finishes before the hand fades in again. A full pass is 3.6 s.
            LeanTween.alpha(HandImage.GetComponent<RectTransform>(), 0, 0.3f);
        }
    }
}

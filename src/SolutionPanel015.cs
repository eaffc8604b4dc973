/*
 * Loops a crossfade in which the elephant and phone images fade out while the first cover fades
 * in, then the first cover gives way to the second. Play and Stop each call the base panel's
 * version first, then restart or halt the one named coroutine that runs the loop.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel015 : SolutionStagePanel
{
    [Header("Text")] public Text SolutionText;
    [Header("View")] public Image ElephantImage;
    public Image PhoneImage;
    public Image Cover1, Cover2;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution015_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        base.PlaySolutionAnimation();
        // Stopping by name before starting keeps a repeated Play call from leaving two copies of
        // the endless loop running at once.
        StopCoroutine("PhoneAnimation");
        StartCoroutine("PhoneAnimation");
    }
    
    public override void StopSolutionAnimation() {
        base.StopSolutionAnimation();
        StopCoroutine("PhoneAnimation");
    }

    IEnumerator PhoneAnimation() {
        while (true) {
            // The RectTransforms are fetched again on every pass; LeanTween.alpha fades an image
            // through its RectTransform, so these are the handles used by each fade below.
            RectTransform ElephantImageRectTransform = ElephantImage.GetComponent<RectTransform>();
            RectTransform PhoneImageRectTransform = PhoneImage.GetComponent<RectTransform>();
            RectTransform Cover1RectTransform = Cover1.GetComponent<RectTransform>();
            RectTransform Cover2RectTransform = Cover2.GetComponent<RectTransform>();
            
            // These 0.01 s tweens snap the view back to its start state, with elephant and phone
            // opaque and both covers clear. The 0.02 s wait lets them finish before the covers are
            // switched on.
            LeanTween.alpha(ElephantImageRectTransform, 1, 0.01f);
            LeanTween.alpha(PhoneImageRectTransform, 1, 0.01f);
            LeanTween.alpha(Cover1RectTransform, 0, 0.01f);
            LeanTween.alpha(Cover2RectTransform, 0, 0.01f);
            yield return new WaitForSeconds(0.02f);
            Cover1.gameObject.SetActive(true);
            Cover2.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
            // The waits in one pass add up to 2.82 s: 0.02 s for the reset, a 1 s hold, 0.4 s for
            // this fade, and 1.4 s that covers the 0.4 s cover swap plus a 1 s hold.
            LeanTween.alpha(ElephantImageRectTransform, 0, 0.4f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(PhoneImageRectTransform, 0, 0.4f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(Cover1RectTransform, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.4f);
            LeanTween.alpha(Cover1RectTransform, 0, 0.4f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(Cover2RectTransform, 1, 0.4f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(1.4f);
        }
    }
}

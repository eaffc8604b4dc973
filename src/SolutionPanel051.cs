/*
 * Loops a two-cover fade animation for this stage's solution panel and supplies its localized
 * solution text. The play and stop overrides start and stop the coroutine by name. Each pass shows
 * both covers, fades the first in, then cross-fades it out while the second fades in, and snaps
 * both to transparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;

public class SolutionPanel051 : SolutionStagePanel
{
    public Image Cover1;
    public Image Cover2;

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution051_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        // Started by string name so that the string overload of StopCoroutine in
        // StopSolutionAnimation can stop it.
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        while (true)
        {
            RectTransform Cover1RectTransform = Cover1.GetComponent<RectTransform>();
            RectTransform Cover2RectTransform = Cover2.GetComponent<RectTransform>();

            Cover1.gameObject.SetActive(true);
            Cover2.gameObject.SetActive(true);

            yield return new WaitForSeconds(1.0f);

            LeanTween.alpha(Cover1RectTransform, 1.0f, 0.4f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            LeanTween.alpha(Cover1RectTransform, 0.0f, 0.4f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(Cover2RectTransform, 1.0f, 0.4f).setEase(LeanTweenType.easeInOutSine);

            // The 0.4 s cross-fade is followed by a 1.0 s hold, so one cycle lasts 1.0 + 0.4 + 1.4
            // + 0.02 = 2.82 seconds.
            yield return new WaitForSeconds(1.4f);

            LeanTween.alpha(Cover1RectTransform, 0.0f, 0.01f);
            LeanTween.alpha(Cover2RectTransform, 0.0f, 0.01f);

            yield return new WaitForSeconds(0.02f);
        }
    }
}

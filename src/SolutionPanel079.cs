/*
 * Loops an egg demonstration. Two hands fade in and switch to a pressed sprite, the eggs slide
 * apart by half their widths, and the first egg shows a broken sprite. The hands then fade out and
 * the eggs slide back. Play records the eggs' resting X for the return slide, and Stop halts the
 * coroutine and cancels the tweens on the four moving objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SolutionPanel079 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    [Header("View")]
    public GameObject EggImage1;
    public GameObject EggImage2;
    public GameObject HandImage1;
    public GameObject HandImage2;
    public Sprite HandSpr;
    public Sprite HandPressSpr;
    public Sprite EggSpr;
    public Sprite EggBreakSpr;

    private float EggImage1PosX;
    private float EggImage2PosX;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution079_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        // These positions are read on every Play call, so the eggs must be at rest then. Positions
        // read mid-slide would become the new return targets.
        EggImage1PosX = EggImage1.GetComponent<RectTransform>().anchoredPosition.x;
        EggImage2PosX = EggImage2.GetComponent<RectTransform>().anchoredPosition.x;
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
        // StopCoroutine alone leaves any running tweens going. Cancelling them freezes the hands
        // and eggs where they are.
        LeanTween.cancel(HandImage1);
        LeanTween.cancel(HandImage2);
        LeanTween.cancel(EggImage1);
        LeanTween.cancel(EggImage2);
    }

    IEnumerator PlayAnimation()
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            EggImage1.GetComponent<Image>().sprite = EggSpr;
            HandImage1.GetComponent<Image>().sprite = HandSpr;
            HandImage2.GetComponent<Image>().sprite = HandSpr;

            yield return new WaitForSeconds(0.2f);

            LeanTween.alpha(HandImage1.GetComponent<RectTransform>(), 1, 0.2f);
            LeanTween.alpha(HandImage2.GetComponent<RectTransform>(), 1, 0.2f);

            yield return new WaitForSeconds(0.2f);

            HandImage1.GetComponent<Image>().sprite = HandPressSpr;
            HandImage2.GetComponent<Image>().sprite = HandPressSpr;

            yield return new WaitForSeconds(0.2f);

            // This is half of each egg's width. A 200-wide egg gives 100, so egg 1 slides to
            // anchored X -100 and a same-size egg 2 slides to +100.
            float x1 = EggImage1.GetComponent<RectTransform>().rect.size.x * 0.5f;
            float x2 = EggImage2.GetComponent<RectTransform>().rect.size.x * 0.5f;
            LeanTween.moveX(EggImage1.GetComponent<RectTransform>(),-x1, 0.2f);
            LeanTween.moveX(EggImage2.GetComponent<RectTransform>(), x2, 0.2f);

            yield return new WaitForSeconds(0.2f);

            EggImage1.GetComponent<Image>().sprite = EggBreakSpr;
            LeanTween.alpha(HandImage1.GetComponent<RectTransform>(), 0, 0.2f);
            LeanTween.alpha(HandImage2.GetComponent<RectTransform>(), 0, 0.2f);

            yield return new WaitForSeconds(0.2f);

            LeanTween.moveX(EggImage1.GetComponent<RectTransform>(), EggImage1PosX, 0.2f);
            LeanTween.moveX(EggImage2.GetComponent<RectTransform>(), EggImage2PosX, 0.2f);

            yield return new WaitForSeconds(0.2f);
            // A full pass takes 2.2 s: six 0.2 s steps plus this extra second.
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// This override has no body and does not call the base version, so this panel leaves the
    /// solution text where it is.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
    }
}

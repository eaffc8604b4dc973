/*
 * Shows a frame image chosen by language as the correct answer, alongside round-button images
 * whose handlers report wrong answers. PrepareView stores the chosen frame in FrameImage, and
 * ShowExplain then blinks that frame twice while showing the explain text. A press on a round
 * button calls AnswerWrong and shows the pressed sprite until release, and a press on the frame
 * calls AnswerRight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage083 : BaseStage
{
    public GameObject FrameENImage;
    public GameObject FrameZHImage;
    public Text QuestionText;
    public Text QuestionDisplayText;
    public GameObject ExplainText;
    public Sprite BigRoundBtnSprite;
    public Sprite BigRoundPressBtnSprite;

    public GameObject FrameImage;
    /// <summary>
    /// Picks the highlight frame by language: any code containing "en", or "zh". Any other
    /// language keeps the FrameImage already assigned, and that one is shown.
    /// </summary>
    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        // The explanation and both frames start hidden, and only the frame chosen below is turned
        // back on.
        ExplainText.SetActive(false);
        FrameENImage.SetActive(false);
        FrameZHImage.SetActive(false);
        if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("en"))
        {
            FrameImage = FrameENImage;
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("zh"))
        {
            FrameImage = FrameZHImage;
        }
        FrameImage.SetActive(true);
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
        ExplainText.gameObject.SetActive(true);
        StartCoroutine("ShowblinkExplainCirle");
    }

    IEnumerator ShowblinkExplainCirle()
    {
        // The colour is set to full white first so that the blink starts opaque even if an earlier
        // run left the frame part-way through a fade.
        FrameImage.GetComponent<Image>().color = Color.white;

        yield return new WaitForSeconds(0.3f);
        RectTransform frameImageRectTransform = FrameImage.GetComponent<RectTransform>();


        // There are two blinks, each taking alpha to 0 and back to 1 over 0.1 s per step, with a
        // 0.2 s pause at full opacity between them.
        LeanTween.alpha(frameImageRectTransform, 0, 0.1f);
        yield return new WaitForSeconds(0.1f);
        LeanTween.alpha(frameImageRectTransform, 1, 0.1f);

        yield return new WaitForSeconds(0.2f);
        LeanTween.alpha(frameImageRectTransform, 0, 0.1f);

        yield return new WaitForSeconds(0.1f);
        LeanTween.alpha(frameImageRectTransform, 1, 0.1f);


        yield return new WaitForSeconds(0.1f);
        yield return null;
    }
    public void OnPointerDownFirstBigRoundBtnImage(BaseEventData baseEvent)
    {
        // The press sprite goes on pointerEnter, while the release handler restores the normal
        // sprite on pointerPress, the object that took the press.
        AnswerWrong(baseEvent);
        (baseEvent as PointerEventData).pointerEnter.GetComponent<Image>().sprite = BigRoundPressBtnSprite;

    }
    public void OnPointerUpFirstBigRoundBtnImage(BaseEventData baseEvent)
    {
        (baseEvent as PointerEventData).pointerPress.GetComponent<Image>().sprite = BigRoundBtnSprite;
    }
    public void OnPointerDownSecondBigRoundBtnImage(BaseEventData baseEvent)
    {
        AnswerWrong(baseEvent);
        (baseEvent as PointerEventData).pointerEnter.GetComponent<Image>().sprite = BigRoundPressBtnSprite;
    }
    public void OnPointerUpSecondBigRoundBtnImage(BaseEventData baseEvent)
    {
        (baseEvent as PointerEventData).pointerPress.GetComponent<Image>().sprite = BigRoundBtnSprite;
    }

    public void OnPointerDownFourthBigRoundBtnImage(BaseEventData baseEvent)
    {
        AnswerWrong(baseEvent);
        (baseEvent as PointerEventData).pointerEnter.GetComponent<Image>().sprite = BigRoundPressBtnSprite;
    }

    public void OnPointerUpFourthBigRoundBtnImage(BaseEventData baseEvent)
    {
        (baseEvent as PointerEventData).pointerPress.GetComponent<Image>().sprite = BigRoundBtnSprite;
    }

    /// <summary>
    /// Resetting the colour to white makes the frame fully visible at the moment of the tap even if
    /// a blink tween had faded it.
    /// </summary>
    public void OnPointerDownFrameImage(BaseEventData baseEvent)
    {
        AnswerRight(baseEvent);
        FrameImage.GetComponent<Image>().color = Color.white;
    }
}

/*
 * Runs a bedroom puzzle in which spreading two touches apart on a touch panel shrinks two window
 * images until their summed drag passes 250, which sets isSunEnable. UpdataLight waits for that
 * flag and then for 8 seconds more. It then clears the dark overlays and moves fill from
 * BlackPanel3 to BlackPanel2 each frame until the stage passes, and the rose animation ends in
 * AnswerRight. Tapping an item instead sets isFailing, stops UpdataLight, reports a wrong answer
 * and replays the stage through ResetGame. The flags isSunEnable, isPassing and isFailing are read
 * by the handlers and coroutines to block input in those phases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//大深海的臥房
public class Stage063 : BaseStage {

    public GameObject ExplainText;

    /// <summary>
    /// 遮罩
    /// </summary>
    public GameObject BlackPanel0;

    public GameObject BlackPanel2;

    public GameObject BlackPanel3;

    public GameObject BlackPanel6;

    public GameObject BlackPanel7;

    public GameObject RoseImage;

    public GameObject Bed2Image;

    public GameObject ZText1;

    public GameObject ZText2;

    public GameObject ZText3;

    public GameObject Window1Image;

    public GameObject Window2Image;

    public bool isSunEnable;

    private bool isPassing;

    private bool isFailing;

    private Image W1Img;

    private Image W2Img;

    private int pointerId;

    private UnityEngine.EventSystems.PointerEventData touchData1;

    private UnityEngine.EventSystems.PointerEventData touchData2;

    /// <summary>
    /// This is the summed drag distance, in pointer units, at which the windows count as open.
    /// OnDragTouchPanel maps the range from 30 up to this value onto a fill from 1 down to 0.5.
    /// </summary>
    private int PassValue = 250;

    public override void PrepareView()
    {
        this.IsShowPassAnimation = true;

        this.isPassing = false;

        this.ExplainText.SetActive(false);

        this.W1Img = this.Window1Image.GetComponent<Image>();

        this.W2Img = this.Window2Image.GetComponent<Image>();

        isSunEnable = false;

        this.W1Img.fillAmount = 1f;

        this.W2Img.fillAmount = 1f;

        this.BlackPanel2.GetComponent<Image>().fillAmount = 1f;

        this.BlackPanel3.GetComponent<Image>().fillAmount = 1f;

        // Alpha 102 of 255 is the same 0.4 that ResetGame fades these overlays back to.
        this.BlackPanel0.GetComponent<Image>().color = new Color32(0, 0, 0, 102);

        this.BlackPanel6.GetComponent<Image>().color = new Color32(0, 0, 0, 102);

        this.BlackPanel7.GetComponent<Image>().color = new Color32(0, 0, 0, 102);
    }

    public override void StartStage()
    {
        base.StartStage();
        // UpdataLight is started by name so that DelelayToWrong can stop it by name. Sleep loops
        // with no exit.
        StartCoroutine("UpdataLight");
        StartCoroutine("Sleep");
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
        this.ExplainText.SetActive(true);
    }

    public void OnPointerDownTouchPanel(BaseEventData data)
    {
        // Touches on the panel are ignored once the windows are open, or while a failure and reset
        // are running.
        if (isSunEnable || isFailing)
        {
            return;
        }

        var eventData = (UnityEngine.EventSystems.PointerEventData)data;

        // Only the first two presses are tracked, and each gets its own increasing pointerId. A
        // third finger is ignored until a release clears both slots.
        if (touchData1 == null)
        {
            eventData.pointerId = ++pointerId;
            this.touchData1 = eventData;
        }
        else if (touchData2 == null)
        {
            eventData.pointerId = ++pointerId;
            this.touchData2 = eventData;
        }
    }

    public void OnDragTouchPanel(BaseEventData data)
    {
        if (isSunEnable || isFailing)
        {
            return;
        }

        // Nothing happens with only one tracked touch. The distance is the sum of how far each
        // tracked touch has moved from where it was pressed, read from the stored event objects.
        if (this.touchData1 != null && this.touchData2 != null)
        {
            float distance = Vector2.Distance(touchData1.position, touchData1.pressPosition) + Vector2.Distance(touchData2.position, touchData2.pressPosition);

            if (distance > 30f)
            {
                // The map is linear: at 30 the fill is 1 and at 250 it is 0.5. For example, a
                // summed distance of 140 gives 1 - 0.5 * 110 / 220 = 0.75.
                W1Img.fillAmount = 1f - 0.5f * (distance - 30f) / (PassValue - 30);
                W2Img.fillAmount = 1f - 0.5f * (distance - 30f) / (PassValue - 30);

                // Past 250 the fill can dip a little under 0.5 (260 gives about 0.48), until
                // UpdataLight sets both windows to exactly 0.5 on its next frame.
                if (distance > PassValue)
                {
                    isSunEnable = true;
                }
            }
        }
    }

    public void OnPointerUpTouchPanel(BaseEventData data)
    {
        if (isSunEnable || isFailing)
        {
            return;
        }

        var eventData = (UnityEngine.EventSystems.PointerEventData)data;

        // Lifting either tracked finger drops both and refills the windows, so the gesture must be
        // done in one go.
        if (eventData == touchData1 || eventData == touchData2)
        {
            this.touchData1 = null;
            this.touchData2 = null;
            W1Img.fillAmount = 1f;
            W2Img.fillAmount = 1f;
        }
    }

    public void OnPointerDownItems(BaseEventData data)
    {
        if (isPassing || isFailing)
        {
            return;
        }

        var eventData = (UnityEngine.EventSystems.PointerEventData)data;

        // Any item tap counts as wrong: the item plays its own reaction, then DelelayToWrong
        // starts the failure.
        StageReaction.New(eventData.pointerEnter).OnClick();

        StartCoroutine("DelelayToWrong", data);
    }

    private IEnumerator DetectDirection()
    {
        while (!isPassing)
        {
            yield return null;
        }

        yield return null;
    }

    //光線被開啟
    private IEnumerator UpdataLight()
    {
        // This is polled every frame. ResetGame clears isSunEnable before restarting this
        // coroutine, so after a reset it waits again.
        while (!isSunEnable)
        {
            yield return null;
        }

        W1Img.fillAmount = 0.5f;
        W2Img.fillAmount = 0.5f;

        yield return new WaitForSeconds(8f); ;

        BlackPanel2.GetComponent<Image>().fillAmount = 0.25f;

        BlackPanel3.GetComponent<Image>().fillAmount = 0.644f;

        BlackPanel0.GetComponent<Image>().color = new Color32(0, 0, 0, 0);

        BlackPanel6.GetComponent<Image>().color = new Color32(0, 0, 0, 0);

        BlackPanel7.GetComponent<Image>().color = new Color32(0, 0, 0, 0);

        // Each frame BlackPanel3 loses 0.001 and BlackPanel2 gains it, so their sum stays 0.894.
        // Going from 0.644 to the 0.336 threshold takes about 308 frames and leaves BlackPanel2
        // near 0.558.
        var delta = -0.001f;

        var passValue = 0.336f;

        var blackPanel3Image = this.BlackPanel3.GetComponent<Image>();

        var blackPanel2Image = this.BlackPanel2.GetComponent<Image>();

        while (!isPassing)
        {
            blackPanel3Image.fillAmount = blackPanel3Image.fillAmount + delta;

            blackPanel2Image.fillAmount = blackPanel2Image.fillAmount - delta;

            if (blackPanel3Image.fillAmount <= passValue)
            {
                // isPassing is set before the extra frame, so the loop ends and item taps are
                // refused from then on.
                this.isPassing = true;
                yield return null;
                this.PassStage();
            }

            yield return null;
        }
    }


    private IEnumerator DelelayToWrong(BaseEventData data)
    {
        // This is set first so that all touch handlers return early through the 0.2 second delay
        // and the reset. ResetGame clears it last.
        isFailing = true;

        // This stops the light sequence wherever it is, including during its 8 second wait.
        StopCoroutine("UpdataLight");

        yield return new WaitForSeconds(0.2f);

        var eventData = (UnityEngine.EventSystems.PointerEventData)data;

        base.AnswerWrong(GameHelper.ToCanvasPoint(eventData.position), () => { StartCoroutine("ResetGame"); });
    }

    private IEnumerator ResetGame()
    {
        var time = 0.25f;
        // Slides the view off to the left and resets fills and overlay alpha while it is away. It
        // then jumps the view to x 1704 and slides it back to 0, taking about half a second in
        // all.
        LeanTween.moveX(this.m_view.GetComponent<RectTransform>(), -2211f, time).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(time);

        this.BlackPanel2.GetComponent<Image>().fillAmount = 1f;

        this.BlackPanel3.GetComponent<Image>().fillAmount = 1f;

        this.W1Img.fillAmount = 1f;

        this.W2Img.fillAmount = 1f;

        time = 0.125f;
        LeanTween.alpha(this.BlackPanel0.GetComponent<RectTransform>(), 0.4f, time);
        LeanTween.alpha(this.BlackPanel6.GetComponent<RectTransform>(), 0.4f, time);
        LeanTween.alpha(this.BlackPanel7.GetComponent<RectTransform>(), 0.4f, time);

        yield return new WaitForSeconds(time);

        this.m_view.GetComponent<RectTransform>().localPosition = new Vector2(1704, this.m_view.GetComponent<RectTransform>().localPosition.y);

        LeanTween.moveX(this.m_view.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(time);

        this.touchData1 = null;
        this.touchData2 = null;

        // isSunEnable must be false before UpdataLight restarts, or that coroutine would skip its
        // wait and turn the light on at once.
        this.isSunEnable = false;

        StartCoroutine("UpdataLight");

        // Input comes back only after everything above has been reset.
        this.isFailing = false;
        yield return null;
    }

    private void PassStage()
    {
        this.ZText1.SetActive(false);

        this.ZText2.SetActive(false);

        this.ZText3.SetActive(false);

        this.Bed2Image.SetActive(false);

        StartCoroutine("PassAnimation");
    }

    private IEnumerator PassAnimation()
    {
        // The rose turns -90 degrees and drops to (-202, -398). It bobs 20 units up and down
        // several times and settles, then AnswerRight is called after 1.25 seconds in all.
        var posY = -398f;

        LeanTween.rotate(this.RoseImage.GetComponent<RectTransform>(), -90f, 0.1f);
        LeanTween.move(this.RoseImage.GetComponent<RectTransform>(), new Vector2(-202f, posY), 0.1f);

        yield return new WaitForSeconds(0.1f);

        LeanTween.moveY(this.RoseImage.GetComponent<RectTransform>(), posY + 20f, 0.1f);

        yield return new WaitForSeconds(0.1f);

        LeanTween.moveY(this.RoseImage.GetComponent<RectTransform>(), posY - 20f, 0.1f);

        yield return new WaitForSeconds(0.2f);

        LeanTween.moveY(this.RoseImage.GetComponent<RectTransform>(), posY + 20f, 0.1f);

        yield return new WaitForSeconds(0.1f);

        LeanTween.moveY(this.RoseImage.GetComponent<RectTransform>(), posY - 20f, 0.1f);

        yield return new WaitForSeconds(0.1f);

        LeanTween.moveY(this.RoseImage.GetComponent<RectTransform>(), posY + 20f, 0.1f);

        yield return new WaitForSeconds(0.1f);

        LeanTween.moveY(this.RoseImage.GetComponent<RectTransform>(), posY, 0.05f);

        yield return new WaitForSeconds(0.05f);

        yield return new WaitForSeconds(0.5f);
            
        AnswerRight();
    }

    private IEnumerator Sleep()
    {
        // Each cycle fades the three texts in 0.3 seconds apart, each over 0.6 seconds, then fades
        // them out 0.3 seconds apart and pauses 1.2 seconds. One cycle lasts 2.4 seconds.
        float time1 = 0.6f;
        float time2 = 0.3f;

        while (true)
        {
            LeanTween.textAlpha(this.ZText1.GetComponent<RectTransform>(), 1f, time1);

            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(this.ZText2.GetComponent<RectTransform>(), 1f, time1);

            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(this.ZText1.GetComponent<RectTransform>(), 0f, time2);

            LeanTween.textAlpha(this.ZText3.GetComponent<RectTransform>(), 1f, time1);

            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(this.ZText2.GetComponent<RectTransform>(), 0f, time2);

            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(this.ZText3.GetComponent<RectTransform>(), 0f, time2);

            yield return new WaitForSeconds(time1* 2f);
        }
    }
}

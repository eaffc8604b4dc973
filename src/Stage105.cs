/*
 * A tap on the background counts as wrong and gives the tapped object a press animation. Skeleton
 * pieces follow the pointer while dragged, and releasing the piece whose name contains "Jack
 * Image" counts as wrong and puts it back where PrepareView found it. DelayPassStage leads to the
 * pass: it blocks all input, animates the jack away and then calls AnswerRight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage105 : BaseStage
{
    public Text m_explainText;

    public Image m_jackImage;

    bool m_isPass = false;

    Vector3 m_originalJackPosition;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        m_isPass = false;

        // Captured before any drag so that a wrong drop can restore it.
        m_originalJackPosition = m_jackImage.transform.localPosition;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void DelayPassStage()
    {
        if (m_isPass)
        {
            return;
        }

        // Set before the delay, so repeated calls and every pointer handler return at once while
        // the exit animation plays.
        m_isPass = true;

        StopCoroutine("DelayPass");
        StartCoroutine("DelayPass");
    }

    /// <summary>
    /// Waits 0.5 s and grows the jack to 1.2. After another 0.5 s, it moves the jack to local
    /// (-640, 1136) while shrinking it to zero over 0.2 s. AnswerRight follows 0.5 s later, about
    /// 1.5 s after the call in all.
    /// </summary>
    private IEnumerator DelayPass()
    {
        yield return new WaitForSeconds(0.5f);

        LeanTween.scale(m_jackImage.gameObject, Vector3.one * 1.2f, 0.1f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.5f);

        LeanTween.moveLocal(m_jackImage.gameObject, new Vector3(-640f, 1136f), 0.2f).setEase(LeanTweenType.easeOutSine);
        LeanTween.scale(m_jackImage.gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.5f);

        AnswerRight();
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1.0f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnBgPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        var pointerEventData = (PointerEventData)baseEventData;
        var pointerEnter = pointerEventData.pointerEnter;
        var clickObj = pointerEnter.GetComponent<RectTransform>();

        AnswerWrong();

        StopCoroutine("ScaleAnimation");
        StartCoroutine("ScaleAnimation", clickObj);
    }

    public void OnSkeletonDrag(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        var pointerEventData = (PointerEventData)baseEventData;
        var pointerDrag = pointerEventData.pointerDrag;
        var dragObj = pointerDrag.GetComponent<RectTransform>();

        dragObj.anchoredPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
    }

    public void OnSkeletonPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        var pointerEventData = (PointerEventData)baseEventData;
        var pointerEnter = pointerEventData.pointerEnter;
        var clickObj = pointerEnter.GetComponent<RectTransform>();

        StopCoroutine("ScaleAnimation");
        StartCoroutine("ScaleAnimation", clickObj);
    }

    private IEnumerator ScaleAnimation(RectTransform scaleObj)
    {
        // Cancelling tweens and resetting the scale lets rapid taps restart the squeeze from full
        // size, with a one-frame wait before shrinking to 0.9 and easing back over 0.3 s.
        LeanTween.cancel(scaleObj.gameObject);
        scaleObj.transform.localScale = Vector3.one;

        yield return new WaitForEndOfFrame();

        LeanTween.scale(scaleObj, Vector3.one * 0.9f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);

        LeanTween.scale(scaleObj, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutSine);
    }

    public void OnSkeletonPointerUp(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        var pointerEventData = (PointerEventData)baseEventData;
        var pointerDrag = pointerEventData.pointerDrag;
        var dragObj = pointerDrag.GetComponent<RectTransform>();

        // Only the jack is sent back. Other pieces stay wherever they are dropped.
        if (dragObj.name.Contains("Jack Image"))
        {
            AnswerWrong();

            m_jackImage.transform.localPosition = m_originalJackPosition;
        }
    }
}

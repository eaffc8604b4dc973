/*
 * Five steps must be taken in the order of m_orderString. Each UI press is checked by whether the
 * pressed object's name contains the expected entry, and DetectTouch polls for a single touch in
 * the region at canvas x ≥ 450 and y ≥ 946, which only counts while "03" is expected. Every
 * choice, right or wrong, appends a value to m_counterText, separated by commas. A wrong choice
 * calls AnswerWrong through DelayWrong, and 1.5 s later WrongAnswerReset clears the progress and
 * restarts DetectTouch. Five correct steps through OnPointerDown lead to AnswerRight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage102 : BaseStage
{
    public Text m_explainText;
    public Text m_counterText;
    public Image m_number01Image;
    public Image m_number02Image;
    public Image m_number03Image;
    public Image m_number04Image;

    bool m_isPass = false;

    /// <summary>
    /// True from a wrong choice until WrongAnswerReset. Presses are ignored meanwhile so that the
    /// reset is not raced.
    /// </summary>
    bool m_isWrongAnimation = false;

    string[] m_orderString = { "01", "02", "03", "04", "05" };
    /// <summary>
    /// Index of the next expected entry, which is also the number of values shown so far.
    /// </summary>
    int m_index = 0;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        m_isPass = false;
        m_isWrongAnimation = false;
        m_index = 0;
    }

    public override void StartStage()
    {
        base.StartStage();

        StopCoroutine("DetectTouch");
        StartCoroutine("DetectTouch");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1.0f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }
        if (m_isWrongAnimation)
        {
            return;
        }

        bool isWrongAnswer = false;
        var pointerEventData = (PointerEventData)baseEventData;
        var pointerEnter = pointerEventData.pointerEnter;
        var clickObj = pointerEnter.GetComponent<RectTransform>();

        if (clickObj.name.Contains(m_orderString[m_index]))
        {
            m_index++;

            StopCoroutine("ScaleAnimation");
            StartCoroutine("ScaleAnimation", clickObj);

            // m_index was just raised, so 1 means this is the first value and it replaces the text
            // without a leading comma. Two picks with texts A and B give "A", then "A, B".
            if (m_index != 1)
            {
                m_counterText.text = m_counterText.text + ", " + clickObj.transform.Find("Text").GetComponent<Text>().text;
            }
            else
            {
                m_counterText.text = clickObj.transform.Find("Text").GetComponent<Text>().text;
            }

            StopCoroutine("TextScaleAnimation");
            StartCoroutine("TextScaleAnimation", m_counterText.GetComponent<Text>().rectTransform);
        }
        else
        {
            isWrongAnswer = true;

            // A wrong pick is still counted and appended, so the player sees the mistaken value
            // until the delayed reset clears it.
            m_index++;
            if (m_index != 1)
            {
                m_counterText.text = m_counterText.text + ", " + clickObj.transform.Find("Text").GetComponent<Text>().text;
            }
            else
            {
                m_counterText.text = clickObj.transform.Find("Text").GetComponent<Text>().text;
            }

            m_isWrongAnimation = true;

            StopCoroutine("TextScaleAnimation");
            StartCoroutine("TextScaleAnimation", m_counterText.GetComponent<Text>().rectTransform);

            StopCoroutine("DelayWrong");
            StartCoroutine("DelayWrong");
        }

        // Passing is checked only here, so the fifth correct step has to be a UI press.
        if (m_index >= 5 && isWrongAnswer == false)
        {
            AnswerRight();
        }
    }

    private IEnumerator DelayWrong()
    {
        AnswerWrong();

        yield return new WaitForSeconds(1.5f);

        // Runs 1.5 s after AnswerWrong, leaving time for the wrong-answer feedback and the
        // displayed values.
        WrongAnswerReset();
    }

    private void WrongAnswerReset()
    {
        m_isWrongAnimation = false;
        m_index = 0;
        m_counterText.text = string.Empty;

        // Makes all four number images visible again for the next attempt.
        m_number01Image.gameObject.SetActive(true);
        m_number02Image.gameObject.SetActive(true);
        m_number03Image.gameObject.SetActive(true);
        m_number04Image.gameObject.SetActive(true);

        StopCoroutine("DetectTouch");
        StartCoroutine("DetectTouch");
    }

    private IEnumerator ScaleAnimation(RectTransform scaleObject)
    {
        LeanTween.cancel(scaleObject.gameObject);
        scaleObject.transform.localScale = Vector3.one;

        LeanTween.scale(scaleObject.gameObject, Vector3.one * 1.2f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);

        LeanTween.scale(scaleObject.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutSine);
    }

    private IEnumerator TextScaleAnimation(RectTransform scaleObject)
    {
        LeanTween.cancel(scaleObject.gameObject);
        scaleObject.transform.localScale = Vector3.one;

        LeanTween.scale(scaleObject.gameObject, Vector3.one * 1.2f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);

        LeanTween.scale(scaleObject.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutSine);
    }

    private IEnumerator DetectTouch()
    {
        while (m_isPass == false)
        {
            // Polls every frame instead of using UI events, and only while not paused and with
            // exactly one finger down.
            if (GameMgr.IsPausing() == false && Input.touchCount == 1)
            {
                var touch = Input.GetTouch(0);
                // Subtracting deltaPosition gives where the touch was on the previous frame. The
                // region test uses that point, converted to canvas space.
                var pos = touch.position - touch.deltaPosition;

                if (GameHelper.ToCanvasPoint(pos).x >= 450f)
                {
                    if (GameHelper.ToCanvasPoint(pos).y >= 946f)
                    {
                        if (m_orderString[m_index].Contains("03"))
                        {
                            m_index++;

                            // Total play time in seconds is the stored time plus the time since
                            // the timer started. Only the Minutes component is shown, so 185 s
                            // displays 3.
                            TimeSpan timeSpan = TimeSpan.FromSeconds(GameDb.gameTimeInSecond + (Time.time - GameMgr.TimerStartTime));

                            if (m_index != 1)
                            {
                                m_counterText.text = m_counterText.text + ", " + timeSpan.Minutes;
                            }
                            else
                            {
                                m_counterText.text = string.Empty + timeSpan.Minutes;
                            }

                            StopCoroutine("TextScaleAnimation");
                            StartCoroutine("TextScaleAnimation", m_counterText.GetComponent<Text>().rectTransform);
                        }
                        else
                        {
                            m_index++;
                            if (m_index != 1)
                            {
                                // When the region is touched out of turn, the value GameMgr.curIq
                                // is appended and handled as a wrong choice.
                                m_counterText.text = m_counterText.text + ", " + GameMgr.curIq;
                            }
                            else
                            {
                                m_counterText.text = string.Empty + GameMgr.curIq;
                            }

                            m_isWrongAnimation = true;

                            StopCoroutine("TextScaleAnimation");
                            StartCoroutine("TextScaleAnimation", m_counterText.GetComponent<Text>().rectTransform);

                            StopCoroutine("DelayWrong");
                            StartCoroutine("DelayWrong");

                        }

                        // The coroutine stops after the first region hit, so a held finger counts
                        // only once. StartStage or WrongAnswerReset restarts it.
                        StopCoroutine("DetectTouch");
                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
}

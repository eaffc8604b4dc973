/*
 * Runs a copy-and-paste puzzle with two donut slots: at the start the left donut is shown and the
 * right slot holds a dotted line. Holding a donut for countdownTime opens an options menu with
 * Copy; after Copy, holding a dotted line opens it with Paste, and Paste swaps the remembered
 * dotted line for its donut. m_isClickCopy tells which half of that sequence is active,
 * m_currentClickImage remembers which image opened the menu, and OptionsPressAnimation calls
 * AnswerRight once both donuts show. Dragging a donut far enough counts as a wrong answer and
 * snaps it back on release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Stage119
/// </summary>
public class Stage119 : BaseStage
{
    public GameObject m_optionsGroup;
    public Image m_donutRightImage;
    public Image m_donutLeftImage;
    public Image m_rightDottedLineImage;
    public Image m_leftDottedLineImage;
    public Image m_copyButtonImage;
    public Image m_pasteButtonImage;
    public Image m_copyButtonPressImage;
    public Image m_pasteButtonPressImage;
    private Image m_currentClickImage;
    public Text m_explainText;

    /// <summary>
    /// Seconds a press must be held before the options menu opens.
    /// </summary>
    private float countdownTime = 1f;
    private bool m_isAnimation;
    private bool m_isShowOptions;
    private bool m_isClickCopy;
    /// <summary>
    /// Cleared once the answer is right, which blocks the touch handlers guarded by it.
    /// </summary>
    private bool m_canTouch = true;
    private bool m_isDrag;
    private Vector3 m_originalRightDonutImagePostion;
    private Vector3 m_originalLeftDonutImagePostion;

    public override void PrepareView()
    {
        countdownTime = 1f;
        m_isAnimation = false;
        m_isShowOptions = false;
        m_isClickCopy = false;
        m_canTouch = true;
        m_isDrag = false;
        m_donutRightImage.gameObject.SetActive(false);
        m_donutLeftImage.gameObject.SetActive(true);
        m_rightDottedLineImage.gameObject.SetActive(true);
        m_leftDottedLineImage.gameObject.SetActive(false);
        m_optionsGroup.SetActive(false);
        m_copyButtonImage.gameObject.SetActive(true);
        m_pasteButtonImage.gameObject.SetActive(false);
        m_copyButtonPressImage.gameObject.SetActive(false);
        m_pasteButtonPressImage.gameObject.SetActive(false);
        m_currentClickImage = m_donutLeftImage;
        // These stored positions are what a dropped donut snaps back to and what drag distance is
        // measured from.
        m_originalRightDonutImagePostion = m_donutRightImage.transform.localPosition;
        m_originalLeftDonutImagePostion = m_donutLeftImage.transform.localPosition;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    public void OnPointerDown(Image image)
    {
        if (!m_canTouch) return;

        // Donuts react to every press, dotted lines only after Copy; the countdown likewise starts
        // on a donut only before Copy and on a dotted line only after it, so after Copy a donut
        // press just plays its scale animation.
        if (!image.name.Contains("Dotted Line"))
        {
            StopCoroutine("DonutScaleAnimation");
            StartCoroutine("DonutScaleAnimation", image);
        }
        else if (image.name.Contains("Dotted Line") && m_isClickCopy)
        {
            StopCoroutine("DonutScaleAnimation");
            StartCoroutine("DonutScaleAnimation", image);
        }
        if (!image.name.Contains("Dotted Line"))
        {
            if (!m_isClickCopy)
            {
                StartCoroutine("StartDonutCountDown", image);
            }
        }
        else if (m_isClickCopy)
        {
            StartCoroutine("StartDonutCountDown", image);
        }
    }

    public void OnCancelOptionsPointerDown()
    {
        if (!m_canTouch) return;

        // While a copy is pending, this handler leaves the menu open.
        if (!m_isClickCopy)
        {
            m_isShowOptions = false;
            m_optionsGroup.SetActive(false);
        }
    }

    public void OnPointerUp(Image image)
    {
        if (!m_canTouch) return;

        // A release before the menu opens cancels the pending countdown; if the press had become a
        // drag, it counts as wrong and the donut goes back to its stored position.
        if (!m_isShowOptions)
        {
            StopCoroutine("StartDonutCountDown");
            if (m_isDrag)
            {
                m_isDrag = false;
                AnswerWrong();
                if (image.name == "Donut Left Image")
                {
                    m_donutLeftImage.transform.localPosition = m_originalLeftDonutImagePostion;
                }
                else if (image.name == "Donut Right Image")
                {
                    m_donutRightImage.transform.localPosition = m_originalRightDonutImagePostion;
                }
            }
        }
    }

    public void OnOptionsPointerDown(Image image)
    {
        if (m_isAnimation || !m_canTouch) return;

        // Clearing m_isShowOptions lets the next release cancel a countdown again.
        m_isShowOptions = false;
        StartCoroutine("OptionsPressAnimation", image);
        if (image.name == "Copy Button Image")
        {
            m_isClickCopy = true;
        }
        else if (image.name == "Paste Button Image")
        {
            m_isClickCopy = false;
            // Paste fills a slot only if the menu was opened on a dotted line that is still shown;
            // otherwise it only clears the copy flag.
            if (m_currentClickImage.name == "Right Dotted Line Image")
            {
                if (m_rightDottedLineImage.gameObject.activeSelf)
                {
                    m_rightDottedLineImage.gameObject.SetActive(false);
                    m_donutRightImage.gameObject.SetActive(true);
                }
            }
            else if (m_currentClickImage.name == "Left Dotted Line Image")
            {
                if (m_leftDottedLineImage.gameObject.activeSelf)
                {
                    m_leftDottedLineImage.gameObject.SetActive(false);
                    m_donutLeftImage.gameObject.SetActive(true);
                }
            }
        }
    }

    public void OnOptionsPointerUp(Image image)
    {
        if (m_isAnimation || !m_canTouch) return;

        StopCoroutine("OptionsPressAnimation");
    }

    public void OnObjectDrag(BaseEventData baseEventData)
    {
        if (m_isAnimation || !m_canTouch) return;

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        RectTransform rectTransform = pointerEventData.pointerDrag.GetComponent<RectTransform>();
        // The pointer is mapped to canvas space and compared with the dragged donut's stored
        // position; once it is more than 150 units away, e.g. 100 right and 120 up for about 156,
        // the press stays a drag until release, the countdown stops and the donut follows the
        // pointer.
        Vector3 eventdataPositionToCanvasPoint = new Vector3(GameHelper.ToCanvasPoint(pointerEventData.position).x, GameHelper.ToCanvasPoint(pointerEventData.position).y);
        Vector3 orignalPosition = Vector3.zero;
        if (rectTransform.name == "Donut Left Image")
        {
            orignalPosition = m_originalLeftDonutImagePostion;
        }
        else if (rectTransform.name == "Donut Right Image")
        {
            orignalPosition = m_originalRightDonutImagePostion;
        }
        if (Vector3.Distance(orignalPosition, eventdataPositionToCanvasPoint) > 150)
        {
            m_isDrag = true;
        }
        if (m_isDrag)
        {
            StopCoroutine("StartDonutCountDown");
            rectTransform.anchoredPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
        }
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    IEnumerator StartDonutCountDown(Image image)
    {
        while (true)
        {
            // The loop runs once: it waits countdownTime, marks the menu as shown and exits.
            yield return new WaitForSeconds(countdownTime);
            m_isShowOptions = true;
            break;
        }
        // The menu offers Paste while a copy is pending and Copy otherwise, with both pressed
        // images hidden.
        if (m_isClickCopy)
        {
            m_copyButtonImage.gameObject.SetActive(false);
            m_pasteButtonImage.gameObject.SetActive(true);
            m_copyButtonPressImage.gameObject.SetActive(false);
            m_pasteButtonPressImage.gameObject.SetActive(false);
        }
        else
        {
            m_copyButtonImage.gameObject.SetActive(true);
            m_pasteButtonImage.gameObject.SetActive(false);
            m_copyButtonPressImage.gameObject.SetActive(false);
            m_pasteButtonPressImage.gameObject.SetActive(false);
        }
        m_currentClickImage = image;
        // The menu is placed 158 units above the held image.
        m_optionsGroup.transform.localPosition = new Vector3(image.transform.localPosition.x, image.transform.localPosition.y + 158f);
        m_optionsGroup.SetActive(true);
    }

    IEnumerator OptionsPressAnimation(Image image)
    {
        // m_isAnimation blocks other option presses and drags while the pressed image shows for
        // 0.1 s.
        m_isAnimation = true;
        Image pressImage = null;
        if (image.name == "Copy Button Image")
        {
            pressImage = m_copyButtonPressImage;
        }
        else if (image.name == "Paste Button Image")
        {
            pressImage = m_pasteButtonPressImage;
        }
        image.gameObject.SetActive(false);
        pressImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        m_isAnimation = false;
        m_optionsGroup.SetActive(false);
        // Both donuts showing is the solved state; touch is then disabled so no later press can
        // change it.
        if (m_donutRightImage.gameObject.activeSelf && m_donutLeftImage.gameObject.activeSelf)
        {
            m_canTouch = false;
            AnswerRight();
        }
    }

    IEnumerator DonutScaleAnimation(Image image)
    {
        // Stopping the previous run by name and resetting the scale first lets repeated presses
        // replay the 0.9 pulse from full size.
        LeanTween.cancel(image.gameObject);
        image.transform.localScale = Vector3.one;
        LeanTween.scale(image.gameObject, Vector3.one * 0.9f, 0.05f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.05f);
        LeanTween.scale(image.gameObject, Vector3.one, 0.05f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.05f);
    }
}

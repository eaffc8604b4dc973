/*
 * Runs a puzzle stage with four toggle switches and three bulbs. Each switch press recomputes
 * which bulbs are lit from a fixed table covering all sixteen switch combinations. Bulbs can also
 * be dragged sideways, and a drag that carries one past a threshold near the right edge slides it
 * off screen and counts as a drag-out. PrepareView resets every flag and caches the start
 * positions of the second and third bulb groups, which pointer-up uses to snap an undragged bulb
 * back. The stage passes once a bulb has been dragged out while the first and second bulbs show
 * their lit child, and AnswerRight then runs one second later.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage077 : BaseStage
{
    public Text m_explainText;
    /// <summary>
    /// Each bulb group holds an unlit image at child 0 and a lit image at child 1, and the
    /// SetXBulbOn and SetXBulbOff helpers toggle exactly those two children.
    /// </summary>
    public GameObject m_bulb01Group;
    public GameObject m_bulb02Group;
    public GameObject m_bulb03Group;

    /// <summary>
    /// Set once the pass condition is met, after which the pointer-down and drag handlers ignore
    /// all input.
    /// </summary>
    private bool m_isPass;
    /// <summary>
    /// True from the moment a dragged bulb reaches the drag-out zone until the pointer is released,
    /// so one drag gesture counts at most one drag-out.
    /// </summary>
    private bool m_isAnimation;
    /// <summary>
    /// Set when a drag first moves 50 units away, and nothing here clears it except PrepareView, so
    /// later drags follow the pointer from their first event.
    /// </summary>
    private bool m_isDrag;
    private bool m_isTouchSwitch;
    /// <summary>
    /// Becomes true at the first drag-out and stays true. From then on pointer-up no longer snaps a
    /// bulb back, and switch presses can trigger the pass check.
    /// </summary>
    private bool m_isDragBulbOut;
    /// <summary>
    /// Switch flags are set by CheckSwitchOn from the tag 01 to 04 in each switch's name, and they
    /// are the only input SetBulbLit reads.
    /// </summary>
    private bool m_isLeftSwitchOn;
    private bool m_isMiddleLeftSwitchOn;
    private bool m_isMiddleRightSwitchOn;
    private bool m_isRightSwitchOn;

    /// <summary>
    /// Anchored position of the bulb at press time, which the drag threshold measures the pointer's
    /// canvas point against.
    /// </summary>
    private Vector3 m_bulbPointerDownPosition;
    /// <summary>
    /// Cached in PrepareView so pointer-up can restore a bulb that was not dragged out.
    /// </summary>
    private Vector3 m_originalbulb02GroupPosition;
    private Vector3 m_originalbulb03GroupPosition;

    /// <summary>
    /// Counts drag-outs, and the pass checks only require it to be at least 1.
    /// </summary>
    private int m_bulbDragOutCounter;

    /// <summary>
    /// Must run before any drag, because the group positions cached here are what pointer-up
    /// restores.
    /// </summary>
    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_isPass = false;
        m_isAnimation = false;
        m_isDrag = false;
        m_isTouchSwitch = false;
        m_isDragBulbOut = false;
        m_isLeftSwitchOn = false;
        m_isMiddleLeftSwitchOn = false;
        m_isMiddleRightSwitchOn = false;
        m_isRightSwitchOn = false;
        m_bulbPointerDownPosition = Vector3.zero;
        m_originalbulb02GroupPosition = m_bulb02Group.transform.localPosition;
        m_originalbulb03GroupPosition = m_bulb03Group.transform.localPosition;
        m_bulbDragOutCounter = 0;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        // Fades the explanation text's alpha to fully opaque over 0.3 seconds.
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnBulbPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }
        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        // The handler sits on a child, so the bulb that is recorded and scaled is the parent of
        // the object under the pointer.
        RectTransform bulb = pointerEventData.pointerEnter.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();

        m_bulbPointerDownPosition = bulb.anchoredPosition;

        // Started by name so that this stop call can cancel a press animation still running from
        // an earlier tap before restarting it.
        StopCoroutine("BulbScaleAnimation");
        StartCoroutine("BulbScaleAnimation", bulb.gameObject);
    }

    public void OnSwitchPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass || m_isTouchSwitch)
        {
            return;
        }
        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        // As with bulbs, the switch acted on is the parent of the object under the pointer.
        RectTransform bulbSwitch = pointerEventData.pointerEnter.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();

        // Child 1 showing means the switch is on and child 2 means off, and a press swaps them and
        // records the new state. If neither child is active nothing changes, but the bulbs are
        // still recomputed.
        if (bulbSwitch.GetChild(1).gameObject.activeSelf)
        {
            bulbSwitch.GetChild(1).gameObject.SetActive(false);
            bulbSwitch.GetChild(2).gameObject.SetActive(true);
            CheckSwitchOn(bulbSwitch, false);
        }
        else if (bulbSwitch.GetChild(2).gameObject.activeSelf)
        {
            bulbSwitch.GetChild(1).gameObject.SetActive(true);
            bulbSwitch.GetChild(2).gameObject.SetActive(false);
            CheckSwitchOn(bulbSwitch, true);
        }
        // Bulb state is rebuilt from all four flags on every press rather than toggled, so it
        // always matches the current switch combination.
        SetBulbLit();

        // After a bulb has been dragged out, a switch press alone can complete the stage, since
        // the drag-out already meets the counter part of the check.
        if (m_isDragBulbOut && m_bulbDragOutCounter >= 1)
        {
            CheckLeftBulbOpen();
        }
    }

    public void OnBulbDrag(BaseEventData baseEventData)
    {
        if (m_isPass || m_isAnimation)
        {
            return;
        }
        // Drag threshold in canvas units.
        float distance = 50f;
        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        RectTransform bulb = pointerEventData.pointerDrag.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();
        Vector3 pointerCanvasPosition = GameHelper.ToCanvasPoint(pointerEventData.position);

        // The first event that passes the threshold only arms dragging and returns, so the bulb
        // starts moving on the next drag event.
        if (Vector3.Distance(pointerCanvasPosition, m_bulbPointerDownPosition) > distance && !m_isDrag)
        {
            m_isDrag = true;
            return;
        }
        if (m_isDrag)
        {
            // Only the x coordinate follows the pointer while y keeps the bulb's current height,
            // so the bulb slides horizontally.
            bulb.anchoredPosition = new Vector2(GameHelper.ToCanvasPoint(pointerEventData.position).x, bulb.transform.localPosition.y);
        }
        // Reaching the zone sets m_isAnimation, so later drag events of this gesture return early
        // and the counter rises once per gesture.
        if (CheckIsInZone(bulb))
        {
            m_isAnimation = true;
            m_isDragBulbOut = true;
            m_bulbDragOutCounter++;
            StartCoroutine("BulbMoveAnmation", bulb);
        }
    }

    public void OnBulbPointerUp(BaseEventData baseEventData)
    {
        // Clearing the animation flag here lets the next gesture drag again.
        m_isAnimation = false;
        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        RectTransform bulb = pointerEventData.pointerDrag.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();
        // Before any drag-out, a released bulb snaps back. A name containing 03 restores the third
        // group, and any other name restores the second.
        if (!m_isDragBulbOut)
        {
            if (bulb.name.Contains("03"))
            {
                m_bulb03Group.transform.localPosition = m_originalbulb03GroupPosition;
            }
            else
            {
                m_bulb02Group.transform.localPosition = m_originalbulb02GroupPosition;
            }
        }
    }

    private void CheckLeftBulbOpen()
    {
        // Passing needs the first and second bulbs lit and at least one drag-out. For example, the
        // left switch on by itself lights the left and middle bulbs, so a drag-out then passes.
        if (m_bulb01Group.transform.GetChild(1).gameObject.activeSelf
            && m_bulb02Group.transform.GetChild(1).gameObject.activeSelf
            && m_bulbDragOutCounter >= 1)
        {
            // Setting m_isPass first blocks further presses and drags during the one-second delay.
            m_isPass = true;
            StopCoroutine("DelayPass");
            StartCoroutine("DelayPass");
        }
    }

    private IEnumerator DelayPass()
    {
        yield return new WaitForSeconds(1f);
        AnswerRight();
    }

    private void SetBulbLit()
    {
        // The sixteen branches cover every combination of the four flags, so exactly one runs.
        // Reading the flags as left, middle-left, middle-right and right, 0001 lights the middle
        // and right bulbs, 0010 lights the left and middle, and 1111 lights the middle and right.
        if (!m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOff();
            SetMiddleBulbOff();
            SetRightBulbOff();
        }
        else if (!m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOff();
            SetMiddleBulbOn();
            SetRightBulbOn();
        }
        else if (!m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (!m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOff();
            SetMiddleBulbOn();
            SetRightBulbOn();
        }
        else if (!m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (!m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOff();
            SetRightBulbOn();
        }
        else if (!m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (!m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOff();
            SetRightBulbOn();
        }
        else if (m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOff();
            SetRightBulbOn();
        }
        else if (m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (m_isLeftSwitchOn && !m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOff();
            SetRightBulbOn();
        }
        else if (m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && !m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOn();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && !m_isRightSwitchOn)
        {
            SetLeftBulbOff();
            SetMiddleBulbOn();
            SetRightBulbOff();
        }
        else if (m_isLeftSwitchOn && m_isMiddleLeftSwitchOn && m_isMiddleRightSwitchOn && m_isRightSwitchOn)
        {
            SetLeftBulbOff();
            SetMiddleBulbOn();
            SetRightBulbOn();
        }
    }

    private void SetLeftBulbOn()
    {
        m_bulb01Group.transform.GetChild(0).gameObject.SetActive(false);
        m_bulb01Group.transform.GetChild(1).gameObject.SetActive(true);
    }

    private void SetLeftBulbOff()
    {
        m_bulb01Group.transform.GetChild(0).gameObject.SetActive(true);
        m_bulb01Group.transform.GetChild(1).gameObject.SetActive(false);
    }

    private void SetMiddleBulbOn()
    {
        m_bulb02Group.transform.GetChild(0).gameObject.SetActive(false);
        m_bulb02Group.transform.GetChild(1).gameObject.SetActive(true);
    }

    private void SetMiddleBulbOff()
    {
        m_bulb02Group.transform.GetChild(0).gameObject.SetActive(true);
        m_bulb02Group.transform.GetChild(1).gameObject.SetActive(false);
    }

    private void SetRightBulbOn()
    {
        m_bulb03Group.transform.GetChild(0).gameObject.SetActive(false);
        m_bulb03Group.transform.GetChild(1).gameObject.SetActive(true);
    }

    private void SetRightBulbOff()
    {
        m_bulb03Group.transform.GetChild(0).gameObject.SetActive(true);
        m_bulb03Group.transform.GetChild(1).gameObject.SetActive(false);
    }

    private void CheckSwitchOn(RectTransform bulbSwitch, bool isSwitchOn)
    {
        // The four checks are independent, so a name containing more than one tag updates each
        // matching flag, and a name with none changes nothing.
        if (bulbSwitch.name.Contains("01"))
        {
            if (isSwitchOn)
            {
                m_isLeftSwitchOn = true;
            }
            else
            {
                m_isLeftSwitchOn = false;
            }
        }
        if (bulbSwitch.name.Contains("02"))
        {
            if (isSwitchOn)
            {
                m_isMiddleLeftSwitchOn = true;
            }
            else
            {
                m_isMiddleLeftSwitchOn = false;
            }
        }
        if (bulbSwitch.name.Contains("03"))
        {
            if (isSwitchOn)
            {
                m_isMiddleRightSwitchOn = true;
            }
            else
            {
                m_isMiddleRightSwitchOn = false;
            }
        }
        if (bulbSwitch.name.Contains("04"))
        {
            if (isSwitchOn)
            {
                m_isRightSwitchOn = true;
            }
            else
            {
                m_isRightSwitchOn = false;
            }
        }
    }

    private IEnumerator BulbScaleAnimation(GameObject light)
    {
        // Cancelling any running tween and resetting to scale one keeps repeated taps from
        // compounding the shrink.
        LeanTween.cancel(light);
        light.transform.localScale = Vector3.one;

        // Shrinks to 95 percent over 0.1 seconds, and the second tween restores full size after
        // the wait.
        LeanTween.scale(light, Vector3.one * 0.95f, 0.1f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.1f);

        LeanTween.scale(light, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutSine);
    }

    private IEnumerator BulbMoveAnmation(RectTransform bulb)
    {
        // A bulb left of centre leaves to the left and one right of it leaves to the right. The
        // target is 1000 units plus half the bulb's width, at the bulb's current y.
        if (bulb.anchoredPosition.x < 0)
        {
            LeanTween.moveLocal(bulb.gameObject, new Vector3(-1000f - bulb.rect.width * 0.5f, bulb.anchoredPosition.y), 0.3f).setEase(LeanTweenType.easeOutSine);
        }
        else
        {
            LeanTween.moveLocal(bulb.gameObject, new Vector3(1000f + bulb.rect.width * 0.5f, bulb.anchoredPosition.y), 0.3f).setEase(LeanTweenType.easeOutSine);
        }
        yield return new WaitForSeconds(0.3f);
        // The pass check runs only after the 0.3-second slide has finished.
        CheckLeftBulbOpen();
    }

    private bool CheckIsInZone(RectTransform trans)
    {
        bool isInZone = false;
        // The threshold is 80 percent of half the screen width in pixels, compared with a canvas
        // anchored x. With a 1080-pixel-wide screen it is 0.8 × 540 = 432, and only the right-hand
        // side is tested.
        float zone = Screen.width / 2f;
        if (trans.anchoredPosition.x >= zone * 0.8f)
        {
            isInZone = true;
        }
        return isInZone;
    }
}

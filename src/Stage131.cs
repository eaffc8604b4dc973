/*
 * Runs a drag-and-drop question where orange pieces under m_orangeGroup are dragged onto three dot
 * panels and three answer panels. PrepareView saves each piece's local position by child index,
 * and ResetValue and rejected drops use that to send pieces home. Each release starts the
 * CheckIsInThePanel coroutine, which finds the panel under the pointer, fills it once, locks the
 * piece and counts the placement. After three placements dragging stops and the submit button
 * turns white and clickable. Submitting wins only when all three answer panels hold a piece named
 * Ans Orange 01, 02 or 03; otherwise the board is reset before AnswerWrong.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage131 : BaseStage
{
    public RectTransform m_dot01Panel;
    public RectTransform m_dot02Panel;
    public RectTransform m_dot03Panel;
    public RectTransform m_answer01Panel;
    public RectTransform m_answer02Panel;
    public RectTransform m_answer03Panel;

    public GameObject m_orangeGroup;
    public Button m_submitCapsuleBtnImage;
    public Text m_submitText;


    /// <summary>
    /// Dot01 格子中是否已經有橘色物件
    /// </summary>
    bool m_isDot01PanelHasOrange = false;
    /// <summary>
    /// Each remaining HasOrange flag marks its own panel as filled; a second drop onto a filled
    /// panel sends the new piece home without counting it.
    /// </summary>
    bool m_isDot02PanelHasOrange = false;
    bool m_isDot03PanelHasOrange = false;
    bool m_isAnswer01PanelHasOrange = false;
    bool m_isAnswer02PanelHasOrange = false;
    bool m_isAnswer03PanelHasOrange = false;
    /// <summary>
    /// Ans Orange 是否已經放在確認格子裡面
    /// </summary>
    bool m_isAnswerOrangeInAnswer01Panel = false;
    /// <summary>
    /// Set only in the matching answer-panel branch of CheckIsInThePanel, and only for a piece
    /// named Ans Orange 01, 02 or 03.
    /// </summary>
    bool m_isAnswerOrangeInAnswer02Panel = false;
    bool m_isAnswerOrangeInAnswer03Panel = false;

    // 經由使用者拖拉到格子數量
    int m_moveOrangeCount = 0;

    /// <summary>
    /// Home local position of each orange piece, indexed by its sibling index under m_orangeGroup;
    /// filled by SetOrangePosition and read whenever a piece goes home, so the child order must
    /// stay as it was when captured.
    /// </summary>
    Vector3[] OrangePosition;



    public override void PrepareView()
    {
        // Positions must be captured before ResetValue, which reads OrangePosition for every
        // child.
        SetOrangePosition();
        ResetValue();
    }


    public override void StartStage()
    {
        base.StartStage();
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    public void OnResetBtnClick()
    {
        ResetValue();
    }

    public void OnSummitBtnClick()
    {
        // 確認三個確認格子都有放Ans Orange的話才確認是否答案正確
        if (m_isAnswerOrangeInAnswer01Panel && m_isAnswerOrangeInAnswer02Panel && m_isAnswerOrangeInAnswer03Panel)
        {
            AnswerRight();
        }
        else
        {
            // Clearing first re-enables every piece and greys out the submit button before
            // AnswerWrong is called.
            ResetValue();
            AnswerWrong();
        }
    }

    void ResetValue()
    {
        m_isDot01PanelHasOrange = false;
        m_isDot02PanelHasOrange = false;
        m_isDot03PanelHasOrange = false;
        m_isAnswer01PanelHasOrange = false;
        m_isAnswer02PanelHasOrange = false;
        m_isAnswer03PanelHasOrange = false;
        m_isAnswerOrangeInAnswer01Panel = false;
        m_isAnswerOrangeInAnswer02Panel = false;
        m_isAnswerOrangeInAnswer03Panel = false;
        m_moveOrangeCount = 0;


        // Greys the submit button and its text and turns off raycast hits, so it cannot be clicked
        // until three pieces have been placed again.
        m_submitCapsuleBtnImage.GetComponent<Image>().color = new Color32(68, 68, 68, 255);
        m_submitText.color = new Color32(68, 68, 68, 255);
        m_submitCapsuleBtnImage.GetComponent<Image>().raycastTarget = false;




        // Recover YelloPoints
        for (int i = 0; i < m_orangeGroup.transform.childCount; i++)
        {
            // Re-enables the EventTrigger that a placement disabled, then snaps the piece straight
            // back to its recorded home without a tween.
            m_orangeGroup.transform.GetChild(i).GetComponent<EventTrigger>().enabled = true;
            m_orangeGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition = OrangePosition[i];
        }
    }


    void SetOrangePosition()
    {
        // ResetValue indexes this array by child index, so it expects the same number of children
        // as when this ran.
        OrangePosition = new Vector3[m_orangeGroup.transform.childCount];

        for (int i = 0; i < m_orangeGroup.transform.childCount; i++)
        {
            OrangePosition[i] = m_orangeGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition;
        }
    }

    public void OnOrangeDrag(BaseEventData baseEventData)
    {
        // Once three pieces are placed, dragging stops until ResetValue sets the count back to
        // zero.
        if (m_moveOrangeCount >= 3)
        {
            return;
        }

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        Vector2 delta = pointerEventData.delta;
        GameObject deltaObj = pointerEventData.pointerDrag.transform.gameObject;

        // The pointer delta is in screen pixels and is scaled by 2272 / Screen.height; on a
        // 1136-pixel-tall screen a 5-pixel move shifts the piece 10 units.
        deltaObj.GetComponent<RectTransform>().anchoredPosition = deltaObj.GetComponent<RectTransform>().anchoredPosition + delta * (2272f / Screen.height);
    }

    public void OnOrangePointerUp(BaseEventData baseEventData)
    {
        // Releases after three placements are ignored as well, so no coroutine can add a fourth.
        if (m_moveOrangeCount >= 3)
        {
            return;
        }

        // 殺掉執行中的Coroutine，避免將多個物件丟進同一個格子
        StopCoroutine("CheckIsInThePanel");
        // 執行CheckIsInThePanel()協程
        StartCoroutine("CheckIsInThePanel", baseEventData);
    }

    IEnumerator CheckIsInThePanel(BaseEventData baseEventData)
    {
        PointerEventData pointData = (PointerEventData)baseEventData;
        // The piece is taken from pointerDrag, the object whose drag began, not from whatever lies
        // under the pointer on release.
        GameObject moveObj = pointData.pointerDrag.transform.gameObject;

        // 等到這個frame繪圖結束再繼續往下跑，在IOS裝置上會出現使用者碰到格子後放開黃點有些情況會無法判斷到底有沒有在格子里
        yield return new WaitForEndOfFrame();

        // Panels are tested in a fixed else-if order against the release point, not the piece's
        // centre, so if panels overlap the first match in this order wins.
        if (RectTransformUtility.RectangleContainsScreenPoint(m_dot01Panel, pointData.position, Camera.main))
        {
            if (m_isDot01PanelHasOrange)
            {
                // 讓黃點移動回集合格，動畫為EaseInOutSine
                LeanTween.moveLocal(moveObj, OrangePosition[moveObj.transform.GetSiblingIndex()], 0.1f).setEase(LeanTweenType.easeInOutSine);


                // The filled panel keeps its piece; the dropped one tweens home in local
                // coordinates, the same space OrangePosition was recorded in, and the count does
                // not change.
                yield break;
            }

            // A dot-panel placement uses up one of the three placements even though it never sets
            // an answer flag.
            m_moveOrangeCount++;

            m_isDot01PanelHasOrange = true;
            // Disabling the EventTrigger locks the piece so it cannot be dragged out again until
            // ResetValue re-enables it.
            moveObj.GetComponent<EventTrigger>().enabled = false;

            // 讓黃點移動到指定的格子位置，動畫為EaseInOutSine
            LeanTween.move(moveObj, m_dot01Panel.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(m_dot02Panel, pointData.position, Camera.main))
        {
            if (m_isDot02PanelHasOrange)
            {
                // 讓黃點移動回集合格，動畫為EaseInOutSine
                LeanTween.moveLocal(moveObj, OrangePosition[moveObj.transform.GetSiblingIndex()], 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield break;
            }

            m_moveOrangeCount++;

            m_isDot02PanelHasOrange = true;
            moveObj.GetComponent<EventTrigger>().enabled = false;

            // 讓黃點移動到指定的格子位置，動畫為EaseInOutSine
            LeanTween.move(moveObj, m_dot02Panel.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(m_dot03Panel, pointData.position, Camera.main))
        {
            if (m_isDot03PanelHasOrange)
            {
                // 讓黃點移動回集合格，動畫為EaseInOutSine
                LeanTween.moveLocal(moveObj, OrangePosition[moveObj.transform.GetSiblingIndex()], 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield break;
            }

            m_moveOrangeCount++;

            m_isDot03PanelHasOrange = true;
            moveObj.GetComponent<EventTrigger>().enabled = false;

            // 讓黃點移動到指定的格子位置，動畫為EaseInOutSine
            LeanTween.move(moveObj, m_dot03Panel.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(m_answer01Panel, pointData.position, Camera.main))
        {
            if (m_isAnswer01PanelHasOrange)
            {
                // 讓黃點移動回集合格，動畫為EaseInOutSine
                LeanTween.moveLocal(moveObj, OrangePosition[moveObj.transform.GetSiblingIndex()], 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield break;
            }

            // Any of the three Ans Orange pieces satisfies any answer panel, in any order. Other
            // pieces still fill the panel and use a placement without setting the answer flag.
            if (moveObj.name == ("Ans Orange 01") || moveObj.name == ("Ans Orange 02") || moveObj.name == ("Ans Orange 03"))
            {
                m_isAnswerOrangeInAnswer01Panel = true;
            }


            m_moveOrangeCount++;

            m_isAnswer01PanelHasOrange = true;
            moveObj.GetComponent<EventTrigger>().enabled = false;

            // 讓黃點移動到指定的格子位置，動畫為EaseInOutSine
            LeanTween.move(moveObj, m_answer01Panel.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(m_answer02Panel, pointData.position, Camera.main))
        {
            if (m_isAnswer02PanelHasOrange)
            {
                // 讓黃點移動回集合格，動畫為EaseInOutSine
                LeanTween.moveLocal(moveObj, OrangePosition[moveObj.transform.GetSiblingIndex()], 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield break;
            }


            if (moveObj.name == ("Ans Orange 01") || moveObj.name == ("Ans Orange 02") || moveObj.name == ("Ans Orange 03"))
            {
                m_isAnswerOrangeInAnswer02Panel = true;
            }


            m_moveOrangeCount++;

            m_isAnswer02PanelHasOrange = true;
            moveObj.GetComponent<EventTrigger>().enabled = false;

            // 讓黃點移動到指定的格子位置，動畫為EaseInOutSine
            LeanTween.move(moveObj, m_answer02Panel.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(m_answer03Panel, pointData.position, Camera.main))
        {
            if (m_isAnswer03PanelHasOrange)
            {
                // 讓黃點移動回集合格，動畫為EaseInOutSine
                LeanTween.moveLocal(moveObj, OrangePosition[moveObj.transform.GetSiblingIndex()], 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield break;
            }


            if (moveObj.name == ("Ans Orange 01") || moveObj.name == ("Ans Orange 02") || moveObj.name == ("Ans Orange 03"))
            {
                m_isAnswerOrangeInAnswer03Panel = true;
            }

            m_moveOrangeCount++;

            m_isAnswer03PanelHasOrange = true;
            moveObj.GetComponent<EventTrigger>().enabled = false;

            // 讓黃點移動到指定的格子位置，動畫為EaseInOutSine
            LeanTween.move(moveObj, m_answer03Panel.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else
        {
            // 讓黃點移動回集合格，動畫為EaseInOutSine
            LeanTween.moveLocal(moveObj, OrangePosition[moveObj.transform.GetSiblingIndex()], 0.1f).setEase(LeanTweenType.easeInOutSine);
        }

        // Checked after every release, including rejected ones; on the third placement the submit
        // button is enabled, undoing what ResetValue greyed out.
        if (m_moveOrangeCount >= 3)
        {
            m_submitCapsuleBtnImage.GetComponent<Image>().color = Color.white;
            m_submitText.color = Color.white;
            m_submitCapsuleBtnImage.GetComponent<Image>().raycastTarget = true;
        }
    }
}

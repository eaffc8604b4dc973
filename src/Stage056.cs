/*
 * Runs a drag-and-drop puzzle in which the oranges under m_orangeGroup are dragged to a left
 * answer panel, a right answer panel or a dot, and a coroutine settles each drop and counts the
 * placements. After two placements the submit button turns white and clickable. Submitting passes
 * only when oranges whose names start with "A" reached both panels; any other result resets the
 * stage through PrepareView. Start positions are captured once and restored by sibling index, so
 * the child order under m_orangeGroup must not change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage056 : BaseStage
{
    public RectTransform m_ansPanelLeft, m_ansPanelRight;
    public GameObject m_orangeGroup, m_dotGroup;
    public Image m_dashLineImage, m_circle1Image, m_circle2Image, SubmitBtnImage;
    public Text SubmitBtnText;

    /// <summary>
    /// Start local positions, indexed by sibling index and filled once by SetOrangePosition.
    /// </summary>
    private Vector3[] OrangePosition;
    /// <summary>
    /// Oranges placed on a panel or a dot since the last PrepareView; submit unlocks at 2.
    /// </summary>
    private int movecount;
    private bool isInit;
    private bool isLeftPanel, isRightPanel;
    /// <summary>
    /// Set when a drop lands on a dot and cleared at the end of that drop, so at most one dot can
    /// claim a single release.
    /// </summary>
    public bool IsInDots;
    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        // Captured only once, so later resets return the oranges to their original spots rather
        // than to wherever they were left.
        if (!isInit)
        {
            isInit = true;
            SetOrangePosition();
        }
        movecount = 0;
        isLeftPanel = false;
        isRightPanel = false;
        IsInDots = false;
        // A grey button with raycastTarget off cannot be clicked until two placements re-enable
        // it.
        SubmitBtnImage.color = new Color32 (68, 68, 68, 255);
        SubmitBtnText.color = new Color32(68, 68, 68, 255);
        SubmitBtnImage.raycastTarget = false;
        ResetOrangePosition();
        // Hides the dash line with zero alpha; ShowExplain fades it back in.
        m_dashLineImage.color = new Color(m_dashLineImage.color.r, m_dashLineImage.color.g, m_dashLineImage.color.b, 0);

    }
    public override void StartStage()
    {
        PrepareView();
        base.StartStage();

        ResetOrangePosition();
    }
    public void SetOrangePosition()
    {
        OrangePosition = new Vector3[m_orangeGroup.transform.childCount];
        for (int i = 0; i < m_orangeGroup.transform.childCount; i++)
        {
            OrangePosition[i] = m_orangeGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition;
        }
    }

    public void ResetOrangePosition()
    {
        for (int i = 0; i < m_orangeGroup.transform.childCount; i++)
        {
            // Placed oranges have their EventTrigger disabled, so it must be turned back on before
            // they can be dragged again.
            m_orangeGroup.transform.GetChild(i).GetComponent<EventTrigger>().enabled = true;
            m_orangeGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition = OrangePosition[i];

        }
    }
    public void MoveTwoOrange()
    {
        if (isLeftPanel && isRightPanel)
            AnswerRight();
        else
        {
            AnswerWrong();
            // A wrong answer clears the flags and the count and sends every orange home.
            PrepareView();
        }
    }
    public void OnResetBtnClick()
    {
        PrepareView();
    }
    public void OnSubmitBtnClick()
    {
        MoveTwoOrange();
    }
    public void OnDragOrange(BaseEventData eventData)
    {
        PointerEventData pointdata = (PointerEventData)eventData;
        Vector2 dragDelta = pointdata.delta;
        GameObject moveObj = pointdata.pointerDrag;
        // Multi-touch gestures do not move oranges.
        if (Input.touchCount <= 1)
        {
            // Converts the pixel delta to canvas units by the factor 2272 / Screen.height; at a
            // height of 1136, a 10-pixel drag moves the orange 20 units.
            moveObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(
                moveObj.GetComponent<RectTransform>().anchoredPosition.x + dragDelta.x * (2272f / (float)Screen.height),
                moveObj.GetComponent<RectTransform>().anchoredPosition.y + dragDelta.y * (2272f / (float)Screen.height));
        }
    }
    public void OnPointerUpOrange(BaseEventData eventData)
    {
        if (Input.touchCount <= 1)
        {
            // Stopping by name first ensures that only the latest drop is being evaluated.
            StopCoroutine("IfInAnswerPanel");
            StartCoroutine("IfInAnswerPanel", eventData);
        }
    }
    IEnumerator IfInAnswerPanel(BaseEventData eventData)
    {
        PointerEventData pointdata = (PointerEventData)eventData;
        GameObject moveObj = pointdata.pointerDrag;
        if (RectTransformUtility.RectangleContainsScreenPoint(m_ansPanelLeft,pointdata.position,Camera.main))
        {
            // Only names beginning with "A" set the panel flag, but any orange placed here still
            // raises movecount.
            if (moveObj.name.Substring(0,1) == "A")
            {
                isLeftPanel = true;
            }
            movecount ++;
            moveObj.GetComponent<EventTrigger>().enabled = false;

            // Subtracting the group's local y expresses the panel position in the group's
            // coordinates, which the orange's position uses.
            LeanTween.move(moveObj.GetComponent<RectTransform>(),
                new Vector2(m_ansPanelLeft.anchoredPosition.x, m_ansPanelLeft.anchoredPosition.y - m_orangeGroup.GetComponent<RectTransform>().localPosition.y),
                0.3f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.3f);
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(m_ansPanelRight, pointdata.position, Camera.main))
        {
            if (moveObj.name.Substring(0, 1) == "A")
            {
                isRightPanel = true;
            }
            movecount++;
            moveObj.GetComponent<EventTrigger>().enabled = false;

            LeanTween.move(moveObj.GetComponent<RectTransform>(),
                new Vector2(m_ansPanelRight.anchoredPosition.x, m_ansPanelRight.anchoredPosition.y - m_orangeGroup.GetComponent<RectTransform>().localPosition.y),
                0.3f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.3f);
        }

        else
        {
            for (int i = 0; i < m_dotGroup.transform.childCount; i++)
            {
                // The IsInDots check keeps a second overlapping dot from moving the same orange
                // again.
                if (RectTransformUtility.RectangleContainsScreenPoint(m_dotGroup.transform.GetChild(i).GetComponent<RectTransform>(), pointdata.position, Camera.main) && !IsInDots)
                {
                    LeanTween.move(moveObj.GetComponent<RectTransform>(),
                   m_dotGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition,
                    0.3f).setEase(LeanTweenType.easeInOutSine);
                    yield return new WaitForSeconds(0.3f);
                    // The trigger is disabled only after the tween finishes, so a placed orange
                    // cannot be dragged again.
                    moveObj.GetComponent<EventTrigger>().enabled = false;
                    movecount++;
                    IsInDots = true;
                }
                
            }
            if (!IsInDots)
            {
                // A drop that hit nothing sends the orange back to its stored start position.
                LeanTween.move(moveObj.GetComponent<RectTransform>(),
                OrangePosition[moveObj.transform.GetSiblingIndex()],
                0.3f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.3f);
            }
            IsInDots = false;
        }
        // The count never falls before PrepareView, so once two oranges are placed the button
        // stays enabled.
        if (movecount >= 2)
        {
            SubmitBtnImage.color = Color.white;
            SubmitBtnText.color = Color.white;
            SubmitBtnImage.raycastTarget = true;
        }

    }
    public override void ShowExplain()
    {
        LeanTween.alpha(m_dashLineImage.GetComponent<RectTransform>(), 1, 0.5f).setEase(LeanTweenType.easeOutSine);
    }
}

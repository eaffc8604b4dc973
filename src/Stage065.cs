/*
 * Runs a clock stage in which the second hand group turns one degree every 0.1 seconds while the
 * player drags the exclamation mark group. While the dragged object overlaps m_changeColorPanel,
 * the long hand and its pointer are recolored. Once its position falls inside m_zonePanel, touch
 * is locked, the clock stops and DelayPass moves the mark into place before calling AnswerRight.
 * Releasing the mark short of that snaps it back to the position cached in PrepareView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

//深海蠟像館
public class Stage065 : BaseStage
{
    public Text m_explainText;

    public GameObject m_exclamationMarkGroup;

    public GameObject m_secondHandGroup;

    public Image m_longHandImage;

    public RectTransform m_zonePanel;

    public RectTransform m_changeColorPanel;

    private Vector3 m_originalExclamationMarkPosition;

    private bool m_canTouch = true;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        m_canTouch = true;

        if (LocalizationManager.CurrentLanguageCode.Contains("zh-TW"))
        {
            // For zh-TW the mark starts here. The start is cached afterwards, so a released drag
            // returns it to this language-specific spot.
            m_exclamationMarkGroup.transform.localPosition = new Vector3(-213f, 808f);
        }

        m_originalExclamationMarkPosition = m_exclamationMarkGroup.transform.localPosition;
    }

    public override void StartStage()
    {
        base.StartStage();
        // Stopping by name first keeps two rotation loops from running if the stage is started
        // again.
        StopCoroutine("ShortHandAnimation");
        StartCoroutine("ShortHandAnimation");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnBeginDragObject(BaseEventData eventData)
    {
        if (!m_canTouch)
        {
            return;
        }

        PointerEventData clickData = (PointerEventData)eventData;
        GameObject clickObject = clickData.pointerDrag.transform.parent.gameObject;
        // The parent of the pressed element is what moves. It jumps 100 units up as the drag
        // begins.
        clickObject.GetComponent<RectTransform>().anchoredPosition += Vector2.up * 100;
    }

    public void OnDragObject(BaseEventData eventData)
    {
        if (!m_canTouch)
        {
            return;
        }

        PointerEventData clickData = (PointerEventData)eventData;
        Vector2 diff = clickData.delta;

        GameObject targetObject = clickData.pointerDrag.transform.parent.gameObject;
        targetObject.GetComponent<RectTransform>().anchoredPosition = targetObject.GetComponent<RectTransform>().anchoredPosition + diff * (2272f / Screen.height);

        // The color is re-checked on every drag step, so leaving the zone restores the light
        // color.
        if (CheckIsInChangeColorZone(m_changeColorPanel, targetObject.GetComponent<RectTransform>()))
        {
            m_longHandImage.color = OGGameUtil.HexToColor("344D5A");
            m_longHandImage.transform.Find("Pointer Image").GetComponent<Image>().color = OGGameUtil.HexToColor("344D5A");
        }
        else
        {
            m_longHandImage.color = OGGameUtil.HexToColor("EEEEEE");
            m_longHandImage.transform.Find("Pointer Image").GetComponent<Image>().color = OGGameUtil.HexToColor("EEEEEE");
        }

        if (IsInTheZone(m_zonePanel, new Vector3(targetObject.GetComponent<RectTransform>().anchoredPosition.x, targetObject.GetComponent<RectTransform>().anchoredPosition.y)))
        {
            // m_canTouch is cleared first, so later drag and release events are ignored while the
            // pass plays.
            m_canTouch = false;
            StopCoroutine("ShortHandAnimation");
            StopCoroutine("DelayPass");
            StartCoroutine("DelayPass");
        }
    }

    public void OnPointerUp(BaseEventData baseEventData)
    {
        if (!m_canTouch)
        {
            return;
        }

        PointerEventData clickData = (PointerEventData)baseEventData;
        RectTransform targetRecTrans = clickData.pointerDrag.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();
        // Only the exclamation mark group is reset on release. Any other dragged object stays
        // where it was dropped.
        if (targetRecTrans.name.Contains("Exclamation Mark Group"))
        {
            m_exclamationMarkGroup.transform.localPosition = m_originalExclamationMarkPosition;
            m_longHandImage.color = OGGameUtil.HexToColor("EEEEEE");
            m_longHandImage.transform.Find("Pointer Image").GetComponent<Image>().color = OGGameUtil.HexToColor("EEEEEE");
        }
    }

    /// <summary>
    /// Tests a point against the panel's localPosition as center. The left and bottom edges are
    /// inclusive and the right and top edges exclusive: a panel at x 0 that is 200 wide accepts x
    /// from -100 up to, but not including, 100.
    /// </summary>
    private bool IsInTheZone(RectTransform panel, Vector3 pos)
    {
        bool result = false;

        // 判斷x座標
        if (pos.x >= panel.transform.localPosition.x - panel.rect.width * 0.5f)
        {
            if (pos.x < panel.transform.localPosition.x + panel.rect.width * 0.5f)
            {
                // 判斷y座標
                if (pos.y >= panel.transform.localPosition.y - panel.rect.height * 0.5f)
                {
                    if (pos.y < panel.transform.localPosition.y + panel.rect.height * 0.5f)
                    {
                        result = true;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Checks whether two rects overlap, treating each anchoredPosition as a center. Touching edges
    /// count as overlap because every comparison is inclusive.
    /// </summary>
    private bool CheckIsInChangeColorZone(RectTransform passZone, RectTransform trans)
    {
        bool result = false;

        //判斷x座標
        if (passZone.anchoredPosition.x - passZone.rect.width * 0.5f <= trans.anchoredPosition.x + trans.rect.width * 0.5f)
        {
            if (passZone.anchoredPosition.x + passZone.rect.width * 0.5f >= trans.anchoredPosition.x - trans.rect.width * 0.5f)
            {
                //判斷y座標
                if (passZone.anchoredPosition.y - passZone.rect.height * 0.5f <= trans.anchoredPosition.y + trans.rect.height * 0.5f)
                {
                    if (passZone.anchoredPosition.y + passZone.rect.height * 0.5f >= trans.anchoredPosition.y - trans.rect.height * 0.5f)
                    {
                        result = true;
                    }
                }
            }
        }

        return result;
    }

    private IEnumerator ShortHandAnimation()
    {
        while (true)
        {
            // This gives 10 degrees per second, one full turn every 36 seconds, until the loop is
            // stopped by name.
            LeanTween.rotateAround(m_secondHandGroup, Vector3.back, 1f, 0.1f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.1f);
        }
    }

    private IEnumerator DelayPass()
    {
        // Moves the mark to (0, 155) over 0.2 seconds and tweens its scale to 1. The stage passes
        // after a further second, 1.2 seconds in all.
        LeanTween.moveLocal(m_exclamationMarkGroup, new Vector3(0, 155), 0.2f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.2f);
        LeanTween.scale(m_exclamationMarkGroup, Vector3.one * 1f, 0.2f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(1f);
        AnswerRight();
    }
}

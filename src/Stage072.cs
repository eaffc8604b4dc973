/*
 * Runs a stage where the chocolate and milk are slid sideways until their connect zones overlap.
 * OnDrag moves the dragged object's parent horizontally with the pointer and tests the two zones
 * on each call. The first overlap sets m_isPass, and PassAnimation snaps both groups to fixed
 * spots before answering right.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage072 : BaseStage
{
    public Text m_explainText;
    public GameObject m_chocolateGroup;
    public GameObject m_milkGroup;
    public RectTransform m_chocolateConnectZonePanel;
    public RectTransform m_milkConnectZonePanel;
    private bool m_isPass;

    public override void PrepareView()
    {
        this.IsShowPassAnimation = true;
        this.m_isPass = false;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(this.m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnDrag(BaseEventData baseEventData)
    {
        if(m_isPass) { return; }
        PointerEventData eventData = (PointerEventData)baseEventData;
        //偵測觸發物件
        RectTransform point = eventData.pointerDrag.GetComponent<RectTransform>();
        //只允许左右滑动
        point.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(GameHelper.ToCanvasPoint(eventData.position).x, point.parent.transform.localPosition.y);
        // Tests the two connect zones against each other, not the dragged handle.
        if (CheckIsInZone(this.m_chocolateConnectZonePanel, this.m_milkConnectZonePanel))
        {
            Debug.Log("Connect");
            m_isPass = true;
            StopCoroutine("PassAnimation");
            StartCoroutine("PassAnimation");
        }
    }

    private IEnumerator PassAnimation()
    {
        LeanTween.moveLocal(m_milkGroup, new Vector3(-275f, 31f), 0.3f).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocal(m_chocolateGroup, new Vector3(324f, -220f), 0.3f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.3f);
        AnswerRight();
    }

    /// <summary>
    /// 確認是否在Zone內
    /// </summary>
    /// <param name="passZone"></param>
    /// <param name="trans"></param>
    /// <returns></returns>
    private bool CheckIsInZone(RectTransform passZone, RectTransform trans)
    {
        bool isInZone = false;
        // This is a world-space overlap test in which rect sizes are multiplied by 0.01 before
        // being compared with world positions; e.g. zones at world x 0 and 3 with widths 200 and
        // 400 have half-widths 1 and 2, so 0 + 1 >= 3 - 2 and x overlaps.
        if (passZone.transform.position.x - passZone.rect.width * 0.5f * 0.01f <= trans.transform.position.x + trans.rect.width * 0.5f * 0.01f
            && passZone.transform.position.x + passZone.rect.width * 0.5f * 0.01f >= trans.transform.position.x - trans.rect.width * 0.5f * 0.01f
            && passZone.transform.position.y - passZone.rect.height * 0.5f * 0.01f <= trans.transform.position.y + trans.rect.height * 0.5f * 0.01f
            && passZone.transform.position.y + passZone.rect.height * 0.5f * 0.01f >= trans.transform.position.y - trans.rect.height * 0.5f * 0.01f)
        {
            isInZone = true;
        }
        return isInZone;
    }

}

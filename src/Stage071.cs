/*
 * Runs a stage where the elephant must be dragged into the car while the device is held tilted.
 * DetectDirection reads accelerometer y each frame to set m_isLandscape and swap the open and
 * closed car images, and LightAnimation blinks the lights while that flag is set. OnDrag passes
 * when the dragged item reaches the pass zone in that state; dropping it there otherwise counts as
 * wrong and locks dragging for 0.3 s. PrepareView must run before any drop, since it records the
 * elephant's starting position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage071 : BaseStage
{
    public Image m_elephantImage;
    public Image m_carOpenImage;
    public Image m_carCloseImage;
    public Image m_leftLightImage;
    public Image m_rightLightImage;
    public RectTransform m_passZonePanel;
    private bool m_isLandscape;
    private bool m_isPass;
    /// <summary>
    /// Set while the wrong-answer lock is active; OnDrag ignores input until DelayWrongAnimation
    /// clears it.
    /// </summary>
    private bool m_isAnswrong;
    private Vector3 m_elephantImageLocalPosition;

    public override void PrepareView()
    {
        this.m_isLandscape = false;
        this.m_isPass = false;
        this.m_isAnswrong = false;
        this.m_elephantImageLocalPosition = m_elephantImage.transform.localPosition;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
        StopCoroutine("LightAnimation");
        StartCoroutine("LightAnimation");
    }

    public void OnDrag(BaseEventData baseEventData)
    {
        if (m_isPass || m_isAnswrong) { return; }
        PointerEventData eventData = (PointerEventData)baseEventData;
        RectTransform item = eventData.pointerDrag.GetComponent<RectTransform>();
        // The dragged item's centre follows the pointer, converted to canvas coordinates.
        item.anchoredPosition = GameHelper.ToCanvasPoint(eventData.position);
        //如果是橫向且進入區域則執行過關動畫
        if(m_isLandscape && CheckIsInZone(this.m_passZonePanel, item))
        {
            m_isPass = true;
            StopCoroutine("DetectDirection");
            StartCoroutine("PassAnimation");
        }
    }

    private IEnumerator DelayWrongAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        m_isAnswrong = false;
    }

    public void OnPointerUp(BaseEventData baseEventData)
    {
        // After a pass the elephant is not reset, which leaves PassAnimation in control of it.
        if (m_isPass) { return; }
        PointerEventData eventData = (PointerEventData)baseEventData;
        RectTransform item = eventData.pointerDrag.GetComponent<RectTransform>();
        // A drop that overlaps the zone while the device is upright is wrong; m_isAnswrong then
        // stops drags for 0.3 s.
        if (CheckIsInZone(this.m_passZonePanel, item) && !m_isLandscape)
        {
            m_isAnswrong = true;
            AnswerWrong();
            StartCoroutine("DelayWrongAnimation");
        }
        // Any other dragged item stays where it was dropped; only the elephant returns to its
        // recorded spot.
        if(item.name.Contains("Elephant Image"))
        {
            m_elephantImage.transform.localPosition = m_elephantImageLocalPosition;
        }
    }

    /// <summary>
    /// 檢查物件是否在特定區域內
    /// </summary>
    /// <param name="passZone"></param>
    /// <param name="trans"></param>
    /// <returns></returns>
    bool CheckIsInZone(RectTransform passZone, RectTransform trans)
    {
        bool isInZone = false;
        // Treats each anchoredPosition as its rect's centre and checks overlap on both axes;
        // touching edges count, e.g. a zone at x 0 with width 200 and an item at x 150 with width
        // 100 meet at 100.
        if (passZone.anchoredPosition.x - passZone.rect.width * 0.5f <= trans.anchoredPosition.x + trans.rect.width * 0.5f
            && passZone.anchoredPosition.x + passZone.rect.width * 0.5f >= trans.anchoredPosition.x - trans.rect.width * 0.5f
            && passZone.anchoredPosition.y - passZone.rect.height * 0.5f <= trans.anchoredPosition.y + trans.rect.height * 0.5f
            && passZone.anchoredPosition.y + passZone.rect.height * 0.5f >= trans.anchoredPosition.y - trans.rect.height * 0.5f)
        {
            isInZone = true;
        }
        else
        {
            isInZone = false;
        }
        return isInZone;
    }

    #region 行為
    private IEnumerator PassAnimation()
    {
        // The sequence lasts about 3 s: the elephant rises to (0, 740), bounces in scale ending at
        // 0.5, shrinks to nothing while moving to (0, 344), is hidden, and AnswerRight follows a
        // second later.
        LeanTween.moveLocal(m_elephantImage.gameObject, new Vector3(0, 740), 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.6f);
        LeanTween.scale(m_elephantImage.gameObject, Vector3.one * 0.6f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(m_elephantImage.gameObject, Vector3.one * 0.8f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(m_elephantImage.gameObject, Vector3.one * 0.4f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(m_elephantImage.gameObject, Vector3.one * 0.5f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.6f);
        LeanTween.scale(m_elephantImage.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocal(m_elephantImage.gameObject, new Vector3(0, 344), 0.5f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.5f);
        m_elephantImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        AnswerRight();
    }
    #endregion 行為

    #region 拉UI閃爍燈
    /// <summary>
    /// 偵測方向
    /// </summary>
    private IEnumerator DetectDirection()
    {
        while (m_view.activeSelf && !IsGameOver)
        {
            // The gap between 0.5 and 0.6 keeps the previous state, so a reading of 0.55 stays
            // landscape after 0.7 and stays upright after 0.2.
            if (Input.acceleration.y >= 0.6f)
            {
                this.m_isLandscape = true;
                this.m_carOpenImage.gameObject.SetActive(true);
                this.m_carCloseImage.gameObject.SetActive(false);
            }
            else if (Input.acceleration.y <= 0.5f)
            {
                this.m_isLandscape = false;
                this.m_carOpenImage.gameObject.SetActive(false);
                this.m_carCloseImage.gameObject.SetActive(true);
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// 燈光動畫
    /// </summary>
    private IEnumerator LightAnimation()
    {
        while (true)
        {
            // The lights blink off and on for 0.1 s each while landscape; otherwise the loop only
            // waits a frame and changes nothing.
            if (m_isLandscape)
            {
                m_leftLightImage.gameObject.SetActive(false);
                m_rightLightImage.gameObject.SetActive(false);
                yield return new WaitForSeconds(0.1f);
                m_leftLightImage.gameObject.SetActive(true);
                m_rightLightImage.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion 拉UI閃爍燈
}

/*
 * Runs a stage where the player lights a candle with a match. ShowExplain fades in the text and
 * plays a scripted match strike that sparks along its path. OnDrag then moves the match, adds up
 * sideways drag distance while the match's fire zone sits over the sandpaper, and ignites the
 * match at 500. Touching the wick zone with a lit match shows the flame and sets m_isPass so later
 * drags are ignored, and DelayPass reports the right answer a second later. CreateSpark serves
 * both paths and clears m_isSparkAnimation when it ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage067 : BaseStage
{
    public GameObject m_candleGroup;
    public GameObject m_fireOnMatch;
    public GameObject m_matchGroup;
    public GameObject m_sprakGroup;
    public Image m_ignitionZoneImage;
    public Image m_sandpaperImage;
    public Image m_fireOnCandleImage;
    public Image m_shadow01Image;
    public Image m_shadow02Image;
    public Image m_redImage;
    public Image m_garyImage;
    public Text m_explainText;
    public Sprite m_sparkSprite;

    private bool m_isIgnition;
    private bool m_isPass;
    private bool m_isSparkAnimation;    //防止spark重複執行動畫
    /// <summary>
    /// Sum of absolute horizontal drag deltas, in raw screen pixels, made while the match fire zone
    /// overlaps the sandpaper.
    /// </summary>
    private float m_totalDistance;

    public override void PrepareView()
    {
        this.IsShowPassAnimation = true;
        this.m_isIgnition = false;
        this.m_isPass = false;
        this.m_isSparkAnimation = false;
        this.m_totalDistance = 0;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(this.m_explainText.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeInOutSine);

        //執行火柴動畫
        StartCoroutine("LightUpMatchAnimation");
    }

    /// <summary>
    /// 火柴動畫執行
    /// </summary>
    private IEnumerator LightUpMatchAnimation()
    {
        this.m_matchGroup.SetActive(true);
        this.m_fireOnMatch.SetActive(false);
        // The match starts above the view and is tweened down toward the sandpaper; four spark
        // bursts start 0.2 s apart, each from the position sampled at its call, so they trail the
        // moving match.
        this.m_matchGroup.transform.localPosition = new Vector3(-269f, 622f);

        //移動火柴
        LeanTween.moveLocal(this.m_matchGroup.gameObject, new Vector3(371f, 254f), 1f).setEase(LeanTweenType.easeInOutSine);
        StartCoroutine("CreateSpark", this.m_matchGroup.transform.position);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("CreateSpark", this.m_matchGroup.transform.position);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("CreateSpark", this.m_matchGroup.transform.position);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("CreateSpark", this.m_matchGroup.transform.position);
        //移動到桌面上
        LeanTween.moveLocal(this.m_matchGroup.gameObject, new Vector3(371f, -20f), 0.1f).setEase(LeanTweenType.easeInOutSine);

        this.m_fireOnMatch.SetActive(true);
    }

    public void OnDrag(BaseEventData baseEventData)
    {
        if(this.m_isPass) { return; }

        PointerEventData eventData = (PointerEventData)baseEventData;
        //取得滑動程度
        Vector2 delta = eventData.delta;

        //取得移動物件
        GameObject moveObj = eventData.pointerDrag.transform.parent.gameObject;
        // Pointer delta is in screen pixels; multiplying by 2272 / Screen.height scales it to
        // canvas units, so on a 1136-pixel screen a 10-pixel drag moves the match 20 units.
        moveObj.GetComponent<RectTransform>().anchoredPosition += delta * (2272f / Screen.height);//向量 + 向量
        // Caps the match's y at 890 so it can't be dragged higher; x is left free.
        if (moveObj.GetComponent<RectTransform>().anchoredPosition.y >= 890f)
        {
            moveObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(moveObj.GetComponent<RectTransform>().anchoredPosition.x, 890f);
        }

        //判斷火柴是否接觸到砂紙
        if (!this.m_isIgnition && CheckIsInZone(this.m_sandpaperImage.rectTransform, moveObj.transform.Find("Fire Zone Image").GetComponent<RectTransform>(), 0.01f))
        {
            // Uses the unscaled delta.x, so ignition needs 500 screen pixels of sideways rubbing,
            // e.g. fifty 10-pixel drag steps, whatever the screen size; vertical movement adds
            // nothing.
            this.m_totalDistance += Mathf.Abs(delta.x);
            // Only one spark burst runs at a time; CreateSpark clears the flag 0.3 s after its
            // fifth spark, so steady rubbing gives a burst roughly every 0.3 s plus five frames.
            if(!this.m_isSparkAnimation)
            {
                this.m_isSparkAnimation = true;
                StartCoroutine("CreateSpark", moveObj.transform.Find("Fire Zone Image").position);
            }

            //判斷火柴是否點燃
            if (this.m_totalDistance >= 5 * 100)
            {
                //點燃火柴
                this.m_fireOnMatch.SetActive(true);
                this.m_isIgnition = true;
            }
        }

        //判斷火柴是否接觸蠟燭芯
        if (this.m_isIgnition && CheckIsInZone(this.m_ignitionZoneImage.rectTransform, moveObj.transform.Find("Fire Zone Image").GetComponent<RectTransform>(), 0.01f))
        {
            // On success the candle flame, shadows and the two coloured overlays appear, the match
            // is hidden, and m_isPass makes every later OnDrag return at once.
            this.m_fireOnCandleImage.gameObject.SetActive(true);
            this.m_shadow01Image.gameObject.SetActive(true);
            this.m_shadow02Image.gameObject.SetActive(true);
            this.m_redImage.gameObject.SetActive(true);
            this.m_garyImage.gameObject.SetActive(true);
            this.m_isPass = true;
            this.m_matchGroup.SetActive(false);

            //火柴棒太柔了，用燒掉表示
            LeanTween.moveLocalY(this.m_sandpaperImage.gameObject, this.m_sandpaperImage.transform.localPosition.y - 350f, 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(3.5f);
            LeanTween.rotateAround(this.m_sandpaperImage.gameObject, Vector3.back, 30f, 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(3.5f);

            StartCoroutine("DelayPass");
        }
    }

    /// <summary>
    /// 蠟燭被按下
    /// </summary>
    public void OnCandlePointerDown()
    {
        // Cancelling and resetting to scale 1 first keeps repeated presses from shrinking the
        // candle below 0.95.
        LeanTween.cancel(this.m_candleGroup);
        this.m_candleGroup.transform.localScale = Vector3.one;
        LeanTween.scale(this.m_candleGroup, Vector3.one * 0.95f, 0.1f).setEase(LeanTweenType.easeOutSine);
    }

    /// <summary>
    /// 蠟燭被放開
    /// </summary>
    public void OnCandlePointerUp()
    {
        LeanTween.cancel(this.m_candleGroup);
        this.m_candleGroup.transform.localScale = Vector3.one;
    }
    #region 行為
    private IEnumerator DelayPass()
    {
        // FireAnimation loops with no exit condition, so the flame keeps flickering until this
        // component's coroutines stop.
        StartCoroutine("FireAnimation");
        yield return new WaitForSeconds(1f);
        AnswerRight();
    }

    /// <summary>
    /// 火焰晃動
    /// </summary>
    private IEnumerator FireAnimation()
    {
        while (true)
        {
            // Each cycle pulses the flame twice to 1.1x and back, then rests, for 0.8 s per cycle.
            LeanTween.scale(this.m_fireOnCandleImage.gameObject, Vector3.one * 1.1f, 0.1f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.1f);
            LeanTween.scale(this.m_fireOnCandleImage.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.1f);
            LeanTween.scale(this.m_fireOnCandleImage.gameObject, Vector3.one * 1.1f, 0.1f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.1f);
            LeanTween.scale(this.m_fireOnCandleImage.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.5f);
        }
    }
    #endregion 行為

    /// <summary>
    /// 製作火花動畫
    /// </summary>
    private IEnumerator CreateSpark(Vector3 pos)
    {
        int count = 0;
        string[] colorString = ZenneRoUtil.ConvertStringtoStringArray("FAB500,FFFFFF,E27638,E26438", true);
        while (count < 5)
        {
            GameObject spark = new GameObject();
            spark.AddComponent<Image>().sprite = m_sparkSprite;
            spark.GetComponent<Image>().color = OGGameUtil.HexToColor(colorString[Random.Range(0, 4)]);
            spark.GetComponent<RectTransform>().sizeDelta = new Vector2(149 / 1, 149 / 1);
            spark.name = "spark";
            spark.transform.SetParent(this.m_sprakGroup.transform);
            // pos is the position captured when the coroutine started, so all five sparks start
            // there even if the match keeps moving; each is then nudged 10 units down and given a
            // random scale from 0.1 to 0.5.
            spark.transform.position = pos;
            spark.GetComponent<RectTransform>().localPosition += new Vector3(0, -10, 0);
            spark.transform.localScale = Vector3.one * Random.Range(0.1f, 0.5f);
            // One spark is made per frame; after that frame its world position is read, and it
            // drifts up to 1 world unit on each axis over 0.1 s before LeanTween destroys it.
            yield return new WaitForEndOfFrame();
            LeanTween.move(spark, new Vector3(spark.transform.position.x + Random.Range(-1f, 1f), spark.transform.position.y + Random.Range(-1f, 1f)), 0.1f).setEase(LeanTweenType.easeOutSine).setDestroyOnComplete(true);
            count++;
        }
        yield return new WaitForSeconds(0.3f);
        this.m_isSparkAnimation = false;
    }

    /// <summary>
    /// 檢查此point是否在Zone內
    /// </summary>
    /// <returns></returns>
    private bool CheckIsInZone(RectTransform passZone, RectTransform trans, float scaleSize = 1f)
    {
        bool isInZone = false;
        // This is a point test, not an overlap test: the centre of trans is projected to screen
        // space with the main camera and checked against passZone's rectangle.
        if (RectTransformUtility.RectangleContainsScreenPoint(passZone, Camera.main.WorldToScreenPoint(trans.position), Camera.main))
        {
            isInZone = true;
        }
        else
        {
            isInZone = false;
        }
        return isInZone;
    }


}

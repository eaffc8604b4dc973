/*
 * A mosquito-luring stage in which touching the screen makes the mosquito group fly toward the
 * touched point. The stage passes when m_detectPanel overlaps the killer's hit panel, and it
 * counts as wrong when m_detectPanel comes near the stored touch point or when the mosquito itself
 * is tapped. StartStage runs a wing-flap loop and DetectMosquitoPosition, which performs both
 * checks every frame. m_isPass shuts off input and detection once the stage has passed.
 * m_isAnswerWrong blocks luring and further checks until WrongAnimation finishes and clears it.
 * Tapping the killer body counts as wrong, while tapping its handle only plays the press
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Stage057 : BaseStage
{
    public Text m_explainText;
    public GameObject m_mosquitoGroup;
    public Image m_mosquitoKillerImage;
    public Image m_mosquitoUpperWingImage;
    public Image m_mosquitoBottomWingImage;
    public Image m_mosquitoEyeImage;
    public Image m_mosquitoHeartEyeImage;
    public Image m_mosquitoDeathEyeImage;
    public Image m_mosquitoBodyImage;
    public Image m_whiteCoverImage;
    public RectTransform m_hitMosquitoKillerPanel;
    public RectTransform m_detectPanel;
    public Text m_showAlertText;

    private bool m_isPass;
    private bool m_isAnswerWrong;
    /// <summary>
    /// Captured in PrepareView so that pointer-up and WrongAnimation can return the group to its
    /// starting spot.
    /// </summary>
    private Vector3 m_originalMosquitoGroupPosition;
    /// <summary>
    /// Last pointer-down point in canvas coordinates. It stays set after release, so the distance
    /// check keeps using it; before any touch it is zero, so the origin is tested.
    /// </summary>
    private Vector2 m_mosquitoMovePosition; 

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_isPass = false;
        m_isAnswerWrong = false;
        m_originalMosquitoGroupPosition = m_mosquitoGroup.transform.localPosition;
        m_mosquitoMovePosition = Vector2.zero;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("MosquitoWingAnimation");
        StartCoroutine("MosquitoWingAnimation");
        StopCoroutine("DetectMosquitoPosition");
        StartCoroutine("DetectMosquitoPosition");
    }

    public override void ShowExplain()
    {
        m_mosquitoGroup.SetActive(false);
        m_mosquitoKillerImage.gameObject.SetActive(false);
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnAttractTouchPanelPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass || m_isAnswerWrong)
            return;
        var pointerData = (PointerEventData)baseEventData;
        // The converted point serves both as the local tween target and, once scaled, in the
        // distance check.
        var position = GameHelper.ToCanvasPoint(pointerData.position);
        m_mosquitoMovePosition = position;
        // Cancelling the current tween and restarting the coroutine makes each new touch replace
        // the previous flight target.
        LeanTween.cancel(m_mosquitoGroup);
        StopCoroutine("MosquitoFlyAnimation");
        StartCoroutine("MosquitoFlyAnimation", position);
    }

    public void OnAttractTouchPanelPointerUp(BaseEventData baseEventData)
    {
        if (m_isPass || m_isAnswerWrong)
            return;
        StopCoroutine("MosquitoFlyAnimation");
        LeanTween.cancel(m_mosquitoGroup);
        // Releasing the touch snaps the group back instantly instead of tweening it home.
        m_mosquitoGroup.transform.localPosition = m_originalMosquitoGroupPosition;
    }

    public void OnMosquitoKillerPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
            return;
        // AnswerWrong is reported at once here, whereas a tap on the mosquito reports it only
        // after WrongAnimation's short delay.
        AnswerWrong();
        StopCoroutine("MosquitoKillerAnimation");
        StartCoroutine("MosquitoKillerAnimation");
    }

    public void OnMosquitoKillerHandlePointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
            return;
        StopCoroutine("MosquitoKillerAnimation");
        StartCoroutine("MosquitoKillerAnimation");
    }

    //消滅蚊子
    public void OnMosquitoPointerDown()
    {
        if (m_isPass)
            return;
        // Set before the coroutine starts, so luring input and the pass check are blocked for the
        // whole animation.
        m_isAnswerWrong = true;
        StopCoroutine("WrongAnimation");
        StartCoroutine("WrongAnimation");
    }

    IEnumerator ShowAlertAnimation()
    {
        LeanTween.cancel(m_showAlertText.gameObject);
        // Alpha is reset to zero so the fade-in replays from invisible, even if the previous alert
        // was still showing.
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
        LeanTween.textAlpha(m_showAlertText.rectTransform, 1, 0.3f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(1.5f);
        LeanTween.textAlpha(m_showAlertText.rectTransform, 0, 0.1f).setEase(LeanTweenType.easeInSine);
    }

    //飛向玩家滑的位置
    IEnumerator MosquitoFlyAnimation(Vector2 pos)
    {
        // The half-second wait delays the flight; a pointer-up within it stops the coroutine
        // before any tween starts.
        yield return new WaitForSeconds(0.5f);
        // Targets above y 270 get a slower 2-second flight, and all others take 1.5 seconds.
        if (pos.y > 270)
        {
            LeanTween.moveLocal(m_mosquitoGroup, pos, 2.0f).setEase(LeanTweenType.easeInSine);
        }
        else
        {
            LeanTween.moveLocal(m_mosquitoGroup, pos, 1.5f).setEase(LeanTweenType.easeInSine);
        }
    }

    IEnumerator MosquitoKillerAnimation()
    {
        LeanTween.cancel(m_mosquitoKillerImage.gameObject);
        // Scale is reset before the tween so repeated taps never start from a half-shrunk size.
        m_mosquitoKillerImage.transform.localScale = Vector3.one;
        LeanTween.scale(m_mosquitoKillerImage.gameObject, Vector3.one * 0.95f, 0.1f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(m_mosquitoKillerImage.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator MosquitoWingAnimation()
    {
        while(true)
        {
            m_mosquitoUpperWingImage.gameObject.SetActive(false);
            m_mosquitoBottomWingImage.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            m_mosquitoUpperWingImage.gameObject.SetActive(true);
            m_mosquitoBottomWingImage.gameObject.SetActive(false); ;
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator DetectMosquitoPosition()
    {
        // Rect sizes and the stored canvas touch point are multiplied by this before they are
        // compared with world positions.
        float scaleSize = 0.01f;
        while (!m_isPass)
        {
            // The four nested tests form an axis-aligned box overlap on x, then y, using
            // half-width and half-height times scaleSize. Example: a killer panel at x 1.0 with
            // width 100 spans 0.5 to 1.5, and a detect panel at x 2.2 spans 1.7 to 2.7. The first
            // test passes (0.5 <= 2.7) but the second fails (1.5 >= 1.7 is false).
            if (m_hitMosquitoKillerPanel.transform.position.x - m_hitMosquitoKillerPanel.rect.width * 0.5f * scaleSize <= m_detectPanel.transform.position.x + m_detectPanel.rect.width * 0.5f * scaleSize)
            {
                if (m_hitMosquitoKillerPanel.transform.position.x + m_hitMosquitoKillerPanel.rect.width * 0.5f * scaleSize >= m_detectPanel.transform.position.x - m_detectPanel.rect.width * 0.5f * scaleSize)
                {
                    if (m_hitMosquitoKillerPanel.transform.position.y - m_hitMosquitoKillerPanel.rect.height * 0.5f * scaleSize <= m_detectPanel.transform.position.y + m_detectPanel.rect.height * 0.5f * scaleSize)
                    {
                        if (m_hitMosquitoKillerPanel.transform.position.y + m_hitMosquitoKillerPanel.rect.height * 0.5f * scaleSize >= m_detectPanel.transform.position.y - m_detectPanel.rect.height * 0.5f * scaleSize)
                        {
                            // An overlap during a wrong animation is ignored, and the loop keeps
                            // polling.
                            if (m_isAnswerWrong == false)
                            {
                                StopCoroutine("MosquitoWingAnimation");
                                LeanTween.cancel(m_mosquitoGroup);
                                m_isPass = true;
                                StartCoroutine("PassAnimation");
                                StopCoroutine("DetectMosquitoPosition");
                            }
                        }
                    }
                }
            }

            // Vector2.Distance drops z. Example: a touch stored at canvas (50, 0) becomes (0.5,
            // 0), and a detect panel at world (0.2, 0.1) is about 0.32 away, under 0.5, so it
            // counts as wrong.
            if (Vector2.Distance(m_detectPanel.transform.position, new Vector3(m_mosquitoMovePosition.x * scaleSize, m_mosquitoMovePosition.y * scaleSize)) < 0.5f)
            {
                if (m_isAnswerWrong == false && !m_isPass)
                {
                    m_isAnswerWrong = true;
                    StopCoroutine("WrongAnimation");
                    StartCoroutine("WrongAnimation");
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    //過關時，打死蚊子
    IEnumerator PassAnimation()
    {
        // The killer shake and device vibration start together, a quarter second before the white
        // flash.
        Singleton<OGAnimation>.Instance.Shake(m_mosquitoKillerImage.gameObject, 0.5f, 0.5f, false);
        Handheld.Vibrate();
        yield return new WaitForSeconds(0.25f);
        //白展開
        LeanTween.alpha(m_whiteCoverImage.GetComponent<RectTransform>(), 1, 0.12f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.color(m_whiteCoverImage.GetComponent<RectTransform>(), new Color(1, 1, 1), 0.12f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.12f);
        LeanTween.alpha(m_whiteCoverImage.GetComponent<RectTransform>(), 0, 0.1f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);
        //蚊子死亡
        LeanTween.alpha(m_mosquitoUpperWingImage.GetComponent<RectTransform>(), 0.19f, 0.3f).setEase(LeanTweenType.easeInSine);
        LeanTween.alpha(m_mosquitoBottomWingImage.GetComponent<RectTransform>(), 0.19f, 0.3f).setEase(LeanTweenType.easeInSine);
        m_mosquitoBodyImage.color = OGGameUtil.HexToColor("907441");
        m_mosquitoEyeImage.gameObject.SetActive(false);
        m_mosquitoDeathEyeImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        //打死電蚊子
        LeanTween.moveLocalY(m_mosquitoGroup, -600, 0.5f).setEase(LeanTweenType.easeInSine);
        LeanTween.rotateAround(m_mosquitoGroup, Vector3.forward, -150, 0.5f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(1f);
        // AnswerRight comes about 1.72 s after the pass (0.25 + 0.12 + 0.1 + 0.25 + 1).
        AnswerRight();
    }

    //答錯，消滅失敗
    IEnumerator WrongAnimation()
    {
        LeanTween.cancel(m_mosquitoGroup);
        // The mosquito and killer are hidden briefly before the mosquito reappears enlarged.
        m_mosquitoGroup.SetActive(false);
        m_mosquitoKillerImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        AnswerWrong();
        StopCoroutine("ShowAlertAnimation");
        StartCoroutine("ShowAlertAnimation");
        m_mosquitoGroup.SetActive(true);
        m_mosquitoHeartEyeImage.gameObject.SetActive(true);
        // The mosquito is shown at three times its scale, at a fixed local position, for the
        // two-second heart-eye display.
        m_mosquitoGroup.transform.localScale = Vector3.one * 3;
        m_mosquitoGroup.transform.localPosition = new Vector3(-106, -121);
        yield return new WaitForSeconds(2f);
        m_mosquitoHeartEyeImage.gameObject.SetActive(false);
        m_mosquitoKillerImage.gameObject.SetActive(true);
        m_mosquitoGroup.transform.localPosition = m_originalMosquitoGroupPosition;
        m_mosquitoGroup.transform.localScale = Vector3.one;
        // A one-frame wait comes before clearing the flag, so the restored position and scale are
        // in place before luring and checks resume.
        yield return new WaitForEndOfFrame();
        m_isAnswerWrong = false;
    }
}

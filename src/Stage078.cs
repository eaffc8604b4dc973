/*
 * Runs a two-step puzzle stage in which the player first drags the question text group into a box
 * and then tilts the device to bring it back out. Dragging the box group itself only plays a
 * shaking alert. When the dragged text overlaps the box zone, InBoxAnimation shrinks it into the
 * box, hides the text and starts DetectDirection, which polls the accelerometer every frame until
 * its y reading reaches 0.5. PassAnimation then re-shows the text with a bounce and calls
 * AnswerRight 1.5 seconds after it starts. m_isAnimation and m_isInTheBox gate the drag handlers
 * so that one animation runs at a time and boxed text cannot be dragged again.
 */
using I2.Loc;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage078 : BaseStage
{
    public Text m_explainText;
    public GameObject m_question02TextGroup;
    public GameObject m_alertGroup;
    public GameObject m_arrowGroup;
    public GameObject m_boxGroup;
    public Text m_question02Text;
    public RectTransform m_boxZonePanel;

    /// <summary>
    /// Set when the tilt is detected, which blocks drags and keeps the tilt from starting
    /// PassAnimation twice.
    /// </summary>
    private bool m_isPassGame;
    private bool m_isAnimation;
    /// <summary>
    /// Set once the text reaches the box and never cleared in this class, so dragging stays
    /// disabled afterwards.
    /// </summary>
    private bool m_isInTheBox;

    private float m_totalShakeTime;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_isPassGame = false;
        m_isAnimation = false;
        m_isInTheBox = false;
        // For any language code containing zh-TW, the question text group starts at a different
        // fixed position.
        if (LocalizationManager.CurrentLanguageCode.Contains("zh-TW"))
        {
            m_question02TextGroup.transform.localPosition = new Vector3(-249f, 810);
        }
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnBeginDrag(BaseEventData eventData)
    {
        if (m_isPassGame || m_isAnimation || m_isInTheBox)
        {
            return;
        }
        PointerEventData pointerEventData = (PointerEventData)eventData;
        // The drag handler sits on a child, so the group enlarged is its parent, and the group's
        // first child is lifted 100 units above the group's origin.
        GameObject textGroup = pointerEventData.pointerDrag.transform.parent.gameObject;
        textGroup.transform.localScale = Vector3.one * 1.5f;
        textGroup.transform.GetChild(0).transform.localPosition = new Vector3(0, 100);
    }

    public void OnDrag(BaseEventData baseEventData)
    {
        if (m_isPassGame || m_isAnimation || m_isInTheBox)
        {
            return;
        }
        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        GameObject dragTextGroup = pointerEventData.pointerDrag.transform.parent.gameObject;
        // Dragging the box group only plays the alert, and m_isAnimation blocks further drags
        // until that animation clears it.
        if (dragTextGroup.name.Contains("Box Group"))
        {
            m_isAnimation = true;
            StopCoroutine("AlertEmptyAnimation");
            StartCoroutine("AlertEmptyAnimation");
        }
        else
        {
            // Any other group follows the pointer's canvas point, and the box test runs after each
            // move.
            dragTextGroup.GetComponent<RectTransform>().anchoredPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
            if (CheckIsInZone(m_boxZonePanel, dragTextGroup.GetComponent<RectTransform>()))
            {
                m_isAnimation = true;
                // Both flags are set together, so later drag events return before InBoxAnimation
                // can be started a second time.
                m_isInTheBox = true;
                StartCoroutine("InBoxAnimation");
            }
        }
    }

    private bool CheckIsInZone(RectTransform passZone, RectTransform trans)
    {
        bool isInZone = false;
        // Treats each anchored position as a centre with half-width and half-height extents and
        // reports overlap, not containment. For a zone at x 0 with width 200 (spanning -100 to
        // 100) and text at x 150 with width 120 (spanning 90 to 210), the x tests pass because
        // -100 ≤ 210 and 100 ≥ 90.
        if (passZone.anchoredPosition.x - passZone.rect.width * 0.5f <= trans.anchoredPosition.x + trans.rect.width * 0.5f)
        {
            if (passZone.anchoredPosition.x + passZone.rect.width * 0.5f >= trans.anchoredPosition.x - trans.rect.width * 0.5f)
            {
                if (passZone.anchoredPosition.y - passZone.rect.height * 0.5f <= trans.anchoredPosition.y + trans.rect.height * 0.5f)
                {
                    if (passZone.anchoredPosition.y + passZone.rect.height * 0.5f >= trans.anchoredPosition.y - trans.rect.height * 0.5f)
                    {
                        isInZone = true;
                    }
                }
            }
        }
        return isInZone;
    }

    private IEnumerator DetectDirection()
    {
        // The guard is checked only once at start, so if the view is hidden or the game is over
        // the coroutine ends without polling.
        if (m_view.activeSelf && !IsGameOver)
        {
            while (true)
            {
                // While the game is paused the reading is ignored, but the loop keeps waiting
                // frame by frame.
                if (!GM.GameMgr.IsPausing())
                {
                    // The first frame with an acceleration y of at least 0.5 passes the stage, and
                    // m_isPassGame keeps that from happening twice.
                    if (Input.acceleration.y >= 0.5f && !m_isPassGame && !IsGameOver)
                    {
                        m_isPassGame = true;
                        StopCoroutine("DetectDirection");
                        StopCoroutine("PassAnimation");
                        StartCoroutine("PassAnimation");
                        break;
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private IEnumerator PassAnimation()
    {
        // Re-shows the text hidden by InBoxAnimation. The group then rises to y 680 at 1.5 scale
        // while the arrows stretch, and it settles through 570, 650 and 625 as a bounce.
        m_question02Text.gameObject.SetActive(true);
        LeanTween.moveLocalY(m_question02TextGroup, 680f, 0.3f).setEase(LeanTweenType.easeInSine);
        LeanTween.scale(m_question02TextGroup, Vector3.one * 1.5f, 0.3f).setEase(LeanTweenType.easeInSine);
        LeanTween.scaleY(m_arrowGroup, 1.1f, 0.3f).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(0.3f);
        LeanTween.moveLocalY(m_question02TextGroup, 570f, 0.1f).setEase(LeanTweenType.easeInSine);
        LeanTween.scaleY(m_arrowGroup, 0.9f, 0.1f).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocalY(m_question02TextGroup, 650f, 0.1f).setEase(LeanTweenType.easeInSine);
        LeanTween.scaleY(m_arrowGroup, 1.05f, 0.1f).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocalY(m_question02TextGroup, 625f, 0.1f).setEase(LeanTweenType.easeInSine);
        LeanTween.scaleY(m_arrowGroup, 1f, 0.1f).setEase(LeanTweenType.easeInSine);

        // AnswerRight runs 1.5 seconds after the animation starts.
        yield return new WaitForSeconds(1f);
        AnswerRight();
    }

    private IEnumerator AlertEmptyAnimation()
    {
        // Cancelling tweens and waiting a frame lets a restart begin from a clean state.
        LeanTween.cancel(m_alertGroup);
        yield return new WaitForEndOfFrame();
        m_alertGroup.SetActive(true);
        LeanTween.moveLocal(m_alertGroup, new Vector3(212f, 109f), 0.3f).setEase(LeanTweenType.easeOutSine);
        LeanTween.scale(m_alertGroup, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.3f);
        // The four 20-degree turns alternate direction and sum to zero, so the alert ends at its
        // starting rotation.
        LeanTween.rotateAround(m_alertGroup, Vector3.forward, -20f, 0.1f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.1f);
        LeanTween.rotateAround(m_alertGroup, Vector3.forward, 20f, 0.1f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.1f);
        LeanTween.rotateAround(m_alertGroup, Vector3.forward, -20f, 0.1f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.1f);
        LeanTween.rotateAround(m_alertGroup, Vector3.forward, 20f, 0.1f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.5f);
        // After the shake, the alert is hidden and put back at its lower position with zero scale,
        // which is the state the next run grows it from. Clearing m_isAnimation re-enables
        // dragging.
        m_isAnimation = false;
        m_alertGroup.SetActive(false);
        m_alertGroup.transform.localPosition = new Vector3(212f, -118f);
        m_alertGroup.transform.localScale = Vector3.zero;
    }

    private IEnumerator InBoxAnimation()
    {
        // Moves the group to x 0 at the box's y over 0.5 seconds while shrinking it to zero scale
        // over 0.7 seconds.
        LeanTween.moveLocal(m_question02TextGroup, new Vector3(0, m_boxGroup.transform.localPosition.y), 0.5f).setEase(LeanTweenType.easeOutSine);
        LeanTween.scale(m_question02TextGroup, Vector3.one * 0f, 0.7f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.5f);
        // At 0.5 seconds the group scale and the text's transform are reset and the text is
        // hidden, so PassAnimation can later show it from a known state.
        m_question02TextGroup.transform.localScale = Vector3.one;
        m_question02Text.transform.localScale = Vector3.one;
        m_question02Text.transform.rotation = Quaternion.identity;
        m_question02Text.transform.localPosition = Vector3.zero;
        m_question02Text.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        // Tilt detection starts only after another half second, and m_isAnimation stays set until
        // then so the boxed text ignores drags.
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");

        m_isAnimation = false;
    }
}

/*
 * Runs a two-shot pool puzzle. Tapping the red or blue ball plays a cue-stick shot that pots it,
 * and a cross overlay and a retry button then appear. Tapping the other ball hides them and plays
 * a second shot that pots that ball, and once both balls are hidden the stage is passed. The tap,
 * retry and drag handlers share m_playPoolType, m_isAnimation and m_isPass, and each handler
 * refuses input while an animation runs or after the pass. PlayPoolAnimation is started by name
 * and reads m_playPoolType to pick the shot, while ResetValue restores the start layout both when
 * the view is prepared and after retry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage120 : BaseStage
{
    /// <summary>
    /// Parent of the cross and its dimmed background; shown after the first shot and hidden again
    /// by the second shot or by ResetValue.
    /// </summary>
    public GameObject m_crossGroup;
    public Image m_blueBallImage;
    public Image m_redBallImage;
    public Image m_cueBallImage;
    public Image m_cueStickImage;
    public Image m_crossImage;
    public Image m_crossBGImage;
    /// <summary>
    /// Typed as Image so ResetValue can restore its colour directly; its GameObject is toggled and
    /// scaled as the retry control.
    /// </summary>
    public Image m_retryButton;

    /// <summary>
    /// Set while a shot, the overlay pop or the retry press is running; every input handler returns
    /// early while it is true.
    /// </summary>
    bool m_isAnimation = false;
    /// <summary>
    /// Set once both balls are hidden; ResetValue leaves it alone, so only PrepareView clears it.
    /// </summary>
    bool m_isPass = false;
    /// <summary>
    /// Becomes true only after the tracked pointer has moved more than 200 canvas units from where
    /// it went down; before that, drag events move nothing.
    /// </summary>
    bool m_isDrag = false;
    /// <summary>
    /// Puzzle progress: None before any tap, a First value after the first shot, a Then value
    /// during the second shot.
    /// </summary>
    PlayPoolType m_playPoolType = PlayPoolType.None;
    /// <summary>
    /// Id of the one pointer whose drag is followed; -1 means no pointer is claimed.
    /// </summary>
    int m_pointerId = -1;
    /// <summary>
    /// Canvas-space point where the tracked pointer went down, used for the 200-unit drag
    /// threshold.
    /// </summary>
    Vector3 m_buttonPointer02FirstPosition = new Vector3();

    /// <summary>
    /// A First value records which ball was potted first; a Then value names the ball potted by the
    /// second shot, which must be the other one.
    /// </summary>
    enum PlayPoolType
    {
        None,
        ClickRedButtonFirst,
        ClickBlueButtonFirst,
        ThenClickRedButton,
        ThenClickBlueButton,
    }

    /// <summary>
    /// Clears both guards before ResetValue so a stage shown again starts with no pass and no
    /// running animation.
    /// </summary>
    public override void PrepareView()
    {
        m_isPass = false;
        m_isAnimation = false;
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

    /// <summary>
    /// A red tap starts the first shot only from None, or the second shot only if blue went first;
    /// tapping red again after it was potted matches neither branch and does nothing.
    /// </summary>
    public void OnRedBallPointerDown()
    {
        if (m_isPass == true) return;
        if (m_isAnimation == true) return;

        if (m_playPoolType == PlayPoolType.None)
        {
            m_playPoolType = PlayPoolType.ClickRedButtonFirst;
            StartCoroutine("PlayPoolAnimation");
        }
        else if (m_playPoolType == PlayPoolType.ClickBlueButtonFirst)
        {
            m_playPoolType = PlayPoolType.ThenClickRedButton;
            // The overlay and retry button are hidden before the second shot plays; the coroutine
            // is looked up by its method name, so renaming PlayPoolAnimation breaks this call.
            m_crossGroup.SetActive(false);
            m_retryButton.gameObject.SetActive(false);
            StartCoroutine("PlayPoolAnimation");
        }
    }

    /// <summary>
    /// Mirror of OnRedBallPointerDown with the colours swapped: blue first from None, or blue
    /// second after a red first shot.
    /// </summary>
    public void OnBlueBallPointerDown()
    {
        if (m_isPass == true) return;
        if (m_isAnimation == true) return;

        if (m_playPoolType == PlayPoolType.None)
        {
            m_playPoolType = PlayPoolType.ClickBlueButtonFirst;
            StartCoroutine("PlayPoolAnimation");
        }
        else if (m_playPoolType == PlayPoolType.ClickRedButtonFirst)
        {
            m_playPoolType = PlayPoolType.ThenClickBlueButton;
            m_crossGroup.SetActive(false);
            m_retryButton.gameObject.SetActive(false);
            StartCoroutine("PlayPoolAnimation");
        }
    }

    /// <summary>
    /// Shrinks the button to 0.9 scale over 0.1 s, waits another 0.2 s, then restores the start
    /// layout; m_isAnimation stays set for the whole 0.3 s so no ball tap can start a shot in
    /// between.
    /// </summary>
    public void OnRetryButtonPointerDown()
    {
        if (m_isPass == true) return;
        if (m_isAnimation == true) return;

        m_isAnimation = true;
        LeanTween.scale(m_retryButton.gameObject, Vector3.one * 0.9f, 0.1f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() => 
        {
            LeanTween.delayedCall(0.2f, () => 
            {
                m_isAnimation = false;
                // ResetValue also sets the button scale back to one, undoing the 0.9 press.
                ResetValue();
            });
        });
    }

    /// <summary>
    /// Claims the pointer if none is tracked; a second finger going down while another is tracked
    /// is ignored and its position is not recorded.
    /// </summary>
    public void OnObjectPointerDown(BaseEventData baseEventData)
    {
        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        if (m_pointerId == -1)
        {
            m_pointerId = pointerEventData.pointerId;
        }

        if (m_pointerId != pointerEventData.pointerId)
        {
            return;
        }

        m_buttonPointer02FirstPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
    }

    /// <summary>
    /// Releases the claim only for the tracked pointer, so lifting another finger leaves the
    /// current drag in place.
    /// </summary>
    public void OnObjectPointerUp(BaseEventData baseEventData)
    {
        PointerEventData pointerEventData = (PointerEventData)baseEventData;

        if (m_pointerId == pointerEventData.pointerId)
        {
            m_pointerId = -1;
        }
    }

    /// <summary>
    /// Moves whichever object raised the drag, once the tracked pointer has gone more than 200
    /// canvas units from its down point.
    /// </summary>
    public void OnObjectDrag(BaseEventData baseEventData)
    {
        if (m_isPass == true) return;
        if (m_isAnimation == true) return;

        PointerEventData pointerEventData = (PointerEventData)baseEventData;

        if (m_pointerId != pointerEventData.pointerId)
        {
            return;
        }

        var deltaMove = pointerEventData.delta;
        var dragObject = pointerEventData.pointerDrag.transform.gameObject;

        Vector3 touchPoint = GameHelper.ToCanvasPoint(pointerEventData.position);

        if (Vector3.Distance(m_buttonPointer02FirstPosition, touchPoint) > 200 && m_isDrag == false)
        {
            m_isDrag = true;

            // Multiplying a Color by 0.5 halves all four channels, alpha included, so these turn
            // darker and more see-through; this runs once per drag because m_isDrag is then true,
            // and ResetValue restores the colours.
            m_crossImage.color = m_crossImage.color * 0.5f;
            m_crossBGImage.color = m_crossBGImage.color * 0.5f;
            m_retryButton.GetComponent<Image>().color = m_retryButton.GetComponent<Image>().color * 0.5f;
        }

        if (m_isDrag == true)
        {
            // The screen-pixel delta is scaled to canvas units by 2272 / Screen.height; on a
            // 1136-pixel-high screen a 10-pixel move becomes 20 units.
            dragObject.GetComponent<RectTransform>().anchoredPosition += deltaMove * (2272f / Screen.height);
        }
    }

    bool CheckIsInZone(RectTransform trans)
    {
        bool isInZone = false;
        if (trans.anchoredPosition.x <= Camera.main.pixelWidth * -0.4f || trans.anchoredPosition.x >= Camera.main.pixelWidth * 0.4f)
        {
            isInZone = true;
        }
        return isInZone;
    }

    /// <summary>
    /// Puts every image back in its start pose and state and clears the pool progress, the pointer
    /// claim and the drag flag; it does not touch m_isPass or m_isAnimation.
    /// </summary>
    void ResetValue()
    {
        m_playPoolType = PlayPoolType.None;
        m_pointerId = -1;
        m_isDrag = false;
        m_buttonPointer02FirstPosition = new Vector3();

        // Colours are restored from hex because a drag may have halved them.
        m_crossImage.color = OGGameUtil.HexToColor("FFFFFFFF");
        m_crossBGImage.color = OGGameUtil.HexToColor("2C2C2CCC");
        m_retryButton.color = OGGameUtil.HexToColor("FFFFFFFF");
        m_retryButton.transform.localScale = Vector3.one;
        m_blueBallImage.transform.localPosition = new Vector3(-256f, 0f);
        m_redBallImage.transform.localPosition = new Vector3(-256f, +239f);
        m_cueBallImage.transform.localPosition = new Vector3(0f, 0f);
        m_blueBallImage.gameObject.SetActive(true);
        m_redBallImage.gameObject.SetActive(true);
        m_cueStickImage.transform.localPosition = Vector3.zero;
        m_cueStickImage.transform.localRotation = Quaternion.identity;
        m_cueStickImage.gameObject.SetActive(false);

        m_crossGroup.SetActive(false);
        m_crossGroup.transform.localPosition = Vector3.zero;
        m_crossImage.transform.localPosition = new Vector3(0f, 0f);
        m_crossImage.gameObject.SetActive(false);
        // Only alpha is zeroed, keeping the RGB set above, so the background can later fade in
        // from invisible.
        m_crossBGImage.color = new Color(m_crossBGImage.color.r, m_crossBGImage.color.g, m_crossBGImage.color.b, 0f);

        m_retryButton.gameObject.SetActive(false);
        m_retryButton.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The first switch animates a first shot and leaves the state unchanged, so the second switch
    /// falls to default and shows the overlay; for a Then state the first switch matches nothing
    /// and the second switch animates the second shot.
    /// </summary>
    IEnumerator PlayPoolAnimation()
    {
        m_isAnimation = true;
        switch (m_playPoolType)
        {
            // Red-first shot: the stick, turned 45 degrees, draws back for 0.1 s and strikes for
            // 0.1 s, then the cue ball travels for 0.2 s and red rolls off for 0.3 s before being
            // hidden; the stick stays visible until the default branch hides it.
            case PlayPoolType.ClickRedButtonFirst:

                m_cueStickImage.gameObject.SetActive(true);
                m_cueStickImage.transform.localPosition = new Vector3(370f, -369f);
                m_cueStickImage.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 45f));
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(433f, -430f), 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(291f, -293f), 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-216f, 277f), 0.2f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.2f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-125f, 384f), 0.3f).setEase(LeanTweenType.easeOutSine);
                LeanTween.moveLocal(m_redBallImage.gameObject, new Vector3(-421f, +420f), 0.3f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.3f);
                m_redBallImage.gameObject.SetActive(false);
                break;
            // Blue-first shot, with the same 0.7 s timing and the stick turned 90 degrees.
            case PlayPoolType.ClickBlueButtonFirst:

                m_cueStickImage.gameObject.SetActive(true);
                m_cueStickImage.transform.localPosition = new Vector3(610f, 0f);
                m_cueStickImage.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(750f, 0f), 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(409f, 0f), 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-203f, 0f), 0.2f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.2f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-216f, 0f), 0.3f).setEase(LeanTweenType.easeOutSine);
                LeanTween.moveLocal(m_blueBallImage.gameObject, new Vector3(-474.5f, 0f), 0.3f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.3f);
                m_blueBallImage.gameObject.SetActive(false);
                break;
        }

        switch (m_playPoolType)
        {
            // Second shots hide the stick themselves, since the default branch is not reached.
            case PlayPoolType.ThenClickRedButton:

                m_cueStickImage.gameObject.SetActive(true);
                m_cueStickImage.transform.localPosition = new Vector3(-216f, -551f);
                m_cueStickImage.transform.localRotation = Quaternion.identity;
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(-216f, -651f), 0.3f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.3f);
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(-216f, -406f), 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-216f, 285f), 0.2f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.2f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-176f, 317f), 0.3f).setEase(LeanTweenType.easeOutSine);
                LeanTween.moveLocal(m_redBallImage.gameObject, new Vector3(-421f, +420f), 0.3f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.3f);
                m_cueStickImage.gameObject.SetActive(false);
                m_redBallImage.gameObject.SetActive(false);
                break;
            case PlayPoolType.ThenClickBlueButton:

                m_cueStickImage.gameObject.SetActive(true);
                m_cueStickImage.transform.localPosition = new Vector3(-27f, +907f);
                m_cueStickImage.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 169f));
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(1.6f, +1051.7f), 0.3f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.3f);
                LeanTween.moveLocal(m_cueStickImage.gameObject, new Vector3(-51.2f, +783.4f), 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-205, 17f), 0.2f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.2f);
                LeanTween.moveLocal(m_cueBallImage.gameObject, new Vector3(-160f, 37f), 0.3f).setEase(LeanTweenType.easeOutSine);
                LeanTween.moveLocal(m_blueBallImage.gameObject, new Vector3(-419, -421f), 0.3f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.3f);
                m_cueStickImage.gameObject.SetActive(false);
                m_blueBallImage.gameObject.SetActive(false);
                break;
            // Reached after a first shot: the cross pops from zero to 1.1 in 0.1 s and settles to
            // 1 in 0.05 s while the background fades to alpha 0.8 over 0.2 s.
            default:

                m_cueStickImage.gameObject.SetActive(false);
                m_retryButton.gameObject.SetActive(true);

                m_crossGroup.SetActive(true);
                m_crossImage.transform.localScale = Vector3.zero;
                m_crossImage.gameObject.SetActive(true);
                m_crossBGImage.color = new Color(m_crossBGImage.color.r, m_crossBGImage.color.g, m_crossBGImage.color.b, 0f);
                LeanTween.scale(m_crossImage.gameObject, Vector3.one * 1.1f, 0.1f).setEase(LeanTweenType.easeOutSine);
                LeanTween.alpha(m_crossBGImage.GetComponent<RectTransform>(), 0.8f, 0.2f).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.scale(m_crossImage.gameObject, Vector3.one, 0.05f).setEase(LeanTweenType.easeInSine);
                break;
        }
        // For a red-first tap the whole run takes 0.7 + 0.1 + 0.3 = 1.1 s before input is allowed
        // again.
        yield return new WaitForSeconds(0.3f);
        m_isAnimation = false;
        // Both balls are inactive only after a second shot; m_isPass is set before the 0.2 s wait
        // so no further input is taken during it.
        if (m_redBallImage.gameObject.activeSelf == false && m_blueBallImage.gameObject.activeSelf == false)
        {
            m_isPass = true;
            yield return new WaitForSeconds(0.2f);
            AnswerRight();
        }
    }
}

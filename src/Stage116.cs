/*
 * Runs a plug stage where the plug moves only vertically and its anchored y decides the outcome.
 * Pushing it up from its rest height of -671 to -500 breaks it, calls AnswerWrong and resets it,
 * while small pulls within 100 px of the press hold it at -671. A larger pull detaches it, after
 * which it follows the pointer down to a limit of -1099. Bringing it back up to -814 plays
 * PlugInAnimation, which lights the bulb and calls AnswerRight. m_isAnimation blocks dragging
 * while these animations run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage116 : BaseStage
{
    public GameObject               m_lampGroup;
    public Image          m_skeletonImage;
    public Image          m_bulbUnlitImage;
    public Image          m_bulbLitImage;
    public Image          m_realSocketImage;
    public Image          m_plugImage;
    public Image          m_plugBrokenImage;
    public Image          m_socketImage;

    private bool m_isPass;
    private bool m_isAnimation;
    private bool m_isDrag;
    private bool m_isPlugPutBack;

    /// <summary>
    /// Kept in screen pixels, matching the pointer position it is compared with.
    /// </summary>
    private Vector3 m_firstPointerDownPosition;

    public override void PrepareView()
    {
        m_isPass = false;
        m_isAnimation = false;
        m_isPlugPutBack = false;
        m_firstPointerDownPosition = Vector3.zero;
    }

    public override void StartStage()
    {
        base.StartStage();
    }
        
    public void OnPlugPointerDown(BaseEventData baseEventData)
    {
        var pointerData = (UnityEngine.EventSystems.PointerEventData)baseEventData;
        m_firstPointerDownPosition = pointerData.position;
    }

    public void OnPlugDrag(BaseEventData baseEventData)
    {
        if (m_isPass || m_isAnimation)
            return;
        var pointerData = (UnityEngine.EventSystems.PointerEventData) baseEventData;

        var delta = pointerData.delta;
        var drag = pointerData.pointerDrag;

        // Screen pixels are scaled by 2272 / Screen.height into canvas units. On a 1136 px tall
        // screen, a 10 px move raises the plug 20 units.
        drag.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (drag.GetComponent<RectTransform> ().anchoredPosition.x, drag.GetComponent<RectTransform> ().anchoredPosition.y + delta.y * (2272f / Screen.height));

        Vector2 pointerPosition = pointerData.position;
        if (drag.GetComponent<RectTransform> ().anchoredPosition.y >= -671) {
            // Crossing -500 pins the plug there and starts the break animation, which hides the
            // plug and resets it to -671.
            if (drag.GetComponent<RectTransform> ().anchoredPosition.y >= -500 && !m_isAnimation) {
                m_plugImage.transform.localPosition = new Vector3 (m_plugImage.transform.localPosition.x, -500);
                m_isAnimation = true;
                AnswerWrong ();

                StopCoroutine ("PlugBrokenAnimation");
                StartCoroutine ("PlugBrokenAnimation");
            }
        } else if(Vector3.Distance(m_firstPointerDownPosition, pointerPosition) < 100 && !m_isPlugPutBack) {
                drag.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (drag.GetComponent<RectTransform> ().anchoredPosition.x, -671);
        } else {
            // From here m_isPlugPutBack stays true, so small movements no longer snap the plug
            // back.
            m_isPlugPutBack = true;
            if (!m_isDrag) {
                m_isDrag = true;
                m_isAnimation = true;
                // The first detaching drag tweens the plug to the pointer's canvas y minus half
                // the plug's height over 0.5 s. The countdown then reopens dragging after that
                // same time.
                LeanTween.moveLocalY (drag, GameHelper.ToCanvasPoint (pointerPosition).y - drag.GetComponent<RectTransform> ().rect.height * 0.5f, 0.5f).setEase (LeanTweenType.easeOutSine);

                StartCoroutine ("PlugPullBackAnimationCountdown", 0.5f);
            } else {
                // In this state the scaled delta is added again on top of the move at the start of
                // the method, and the plug is clamped at -1099.
                drag.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (drag.GetComponent<RectTransform> ().anchoredPosition.x, drag.GetComponent<RectTransform> ().anchoredPosition.y + delta.y * (2272f / Screen.height));
                if (drag.GetComponent<RectTransform> ().anchoredPosition.y <= -1099) {
                    drag.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (drag.GetComponent<RectTransform> ().anchoredPosition.x, -1099);
                }

                // Raising the plug back to -814 or above starts the plug-in sequence.
                // m_isAnimation is never cleared after this, so dragging ends for good.
                if (drag.GetComponent<RectTransform> ().anchoredPosition.y >= -814) {
                    m_isAnimation = true;
                    StopCoroutine ("PlugInAnimation");
                    StartCoroutine ("PlugInAnimation");
                }
            }
        }
    }

    IEnumerator PlugPullBackAnimationCountdown(float time)
    {
        yield return new WaitForSeconds (time);
        m_isAnimation = false;
    }

    IEnumerator PlugBrokenAnimation()
    {
        m_plugImage.gameObject.SetActive (false);
        m_plugBrokenImage.gameObject.SetActive (true);
        // The plug is reset to -671 while it is hidden behind the broken image.
        m_plugImage.transform.localPosition = new Vector3 (m_plugImage.transform.localPosition.x, -671);
        yield return new WaitForSeconds (1.0f);
        m_plugImage.gameObject.SetActive (true);
        m_plugBrokenImage.gameObject.SetActive (false);
        yield return new WaitForSeconds (0.1f);
        m_isAnimation = false;
    }

    IEnumerator PlugInAnimation()
    {
        // The plug tweens to -700 and its fillAmount drops to 0.933. After 0.8 s the socket and
        // plug are swapped for the skeleton and unlit bulb, the bulb lights 1.1 s later, and
        // AnswerRight comes 1.5 s after that.
        LeanTween.moveLocalY (m_plugImage.gameObject, -700, 0.1f).setEase (LeanTweenType.easeInOutSine);
        m_plugImage.fillAmount = 0.933f;
        yield return new WaitForSeconds (0.8f);
        m_realSocketImage.gameObject.SetActive (false);
        m_plugImage.gameObject.SetActive (false);
        m_plugBrokenImage.gameObject.SetActive (false);
        m_socketImage.gameObject.SetActive (false);
        m_skeletonImage.gameObject.SetActive (true);
        m_bulbUnlitImage.gameObject.SetActive (true);
        yield return new WaitForSeconds (0.1f);

        m_bulbUnlitImage.gameObject.SetActive (true);
        m_bulbLitImage.gameObject.SetActive (false);
        yield return new WaitForSeconds (1.0f);

        m_bulbUnlitImage.gameObject.SetActive (false);
        m_bulbLitImage.gameObject.SetActive (true);
        yield return new WaitForSeconds (1.5f);
        AnswerRight ();
    }

    public void OnScaleObjPointerDown(GameObject scaleObj)
    {
        StopCoroutine ("ScaleAnimation");
        StartCoroutine ("ScaleAnimation", scaleObj);
    }
    IEnumerator ScaleAnimation(GameObject scaleObj)
    {
        LeanTween.cancel (scaleObj);
        scaleObj.transform.localScale = Vector3.one;
        // Waiting to the end of the frame lets the reset scale be rendered before the shrink tween
        // begins.
        yield return new WaitForEndOfFrame ();
        LeanTween.scale (scaleObj, Vector3.one * 0.9f, 0.1f).setEase (LeanTweenType.easeOutSine);
        yield return new WaitForSeconds (0.1f);
        LeanTween.scale (scaleObj, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutSine);
    }
}

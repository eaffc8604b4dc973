/*
 * Runs a drag puzzle where an item whose name contains "02" is dragged onto the ice image to
 * combine them. After the combine, pressing an item named with "Poopoo" or "02" starts the pass
 * sequence. Two flags gate the pointer handlers: m_isCombine stops dragging once the combine
 * happens, and m_isPass stops all input once the pass begins. StartStage records each item's
 * starting local position, and OnPointerUp uses those positions to snap items back when a release
 * comes before the combine.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Stage113 : BaseStage
{
    public Text                 m_explainText;

    public GameObject           m_itemGroup;
    public Image  m_iceImage;
    public Image  m_umbrella01Image;
    public Image  m_umbrella02Image;
    private bool m_isPass;
    private bool m_isCombine;

    Vector3[] m_originalItemPosition;

    public override void PrepareView()
    {
        IsShowPassAnimation  = true;

        m_isPass = false;
        m_isCombine = false;
    }

    public override void StartStage()
    {
        base.StartStage();
        // The array length is the count of active Image components under m_itemGroup, but entries
        // are filled by child index, so the i-th child must line up with the i-th slot.
        m_originalItemPosition = new Vector3[m_itemGroup.GetComponentsInChildren<Image>().Length];
        for (int i = 0; i < m_itemGroup.GetComponentsInChildren<Image>().Length; i++)
        {
            m_originalItemPosition[i] = m_itemGroup.transform.GetChild(i).gameObject.transform.localPosition;
        }
    }

    public override void ShowExplain ()
    {
        LeanTween.textAlpha (m_explainText.GetComponent<RectTransform> (), 1.0f, 0.3f).setEase (LeanTweenType.easeInOutSine);
    }

    public void OnDrag(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass || m_isCombine)
            return;
        var pointerData = (UnityEngine.EventSystems.PointerEventData) baseEventData;

        var drag = pointerData.pointerDrag.GetComponent<RectTransform> ();
        drag.anchoredPosition = GameHelper.ToCanvasPoint (pointerData.position);
        if (drag.name.Contains ("02")) {
            // A scale of 0.01 shrinks both half-sizes to 1%, so the items only count as touching
            // when their centres nearly meet. For example, widths 200 and 100 allow a horizontal
            // gap of at most 1.5 units.
            if (CheckIsInZone (m_iceImage.GetComponent<RectTransform>(), drag, 0.01f) && !m_isCombine) {
                m_isCombine = true;
                // On combining, umbrella 01 is placed at a fixed spot and tilted 40 degrees about
                // z. The dragged item is tweened to sit half its own height below the ice's local
                // position.
                m_umbrella01Image.transform.localPosition = new Vector3 (145, 420);
                m_umbrella01Image.transform.eulerAngles = Vector3.forward * 40;
                LeanTween.moveLocal (drag.gameObject, new Vector3 (m_iceImage.transform.localPosition.x, m_iceImage.transform.localPosition.y - drag.rect.height * 0.5f), 0.1f).setEase (LeanTweenType.easeInOutSine);
            }
        }
        
    }

    public void OnPointerDown(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass)
            return;
        var pointerData = (UnityEngine.EventSystems.PointerEventData) baseEventData;

        // pointerEnter is the object under the pointer, so every press, combined or not, plays the
        // bounce on whatever was hit.
        var drag = pointerData.pointerEnter.GetComponent<RectTransform> ();
        if (m_isCombine) {
            if (drag.name.Contains ("Poopoo") || drag.name.Contains ("02")) {
                m_isPass = true;
                // Stopping by name before starting keeps a single DelayPass running.
                StopCoroutine ("DelayPass");
                StartCoroutine ("DelayPass");
            }
        }
        StopCoroutine ("ScaleAnimation");
        StartCoroutine ("ScaleAnimation", drag);
    }

    public void OnPointerUp(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass)
            return;
        var pointerData = (UnityEngine.EventSystems.PointerEventData) baseEventData;

        var drag = pointerData.pointerDrag.GetComponent<RectTransform> ();
        // Before the combine, any release counts as wrong and every item returns to the position
        // saved in StartStage.
        if (!m_isCombine) {
            AnswerWrong ();
            for (int i = 0; i < m_itemGroup.GetComponentsInChildren<Image>().Length; i++) {
                m_itemGroup.transform.GetChild (i).gameObject.transform.localPosition = m_originalItemPosition [i];
            }
        } else {
            if (!drag.name.Contains ("02"))
                AnswerWrong ();
        }
    }

    /// <summary>
    /// Cancelling the object's tweens and resetting its scale first means repeated presses restart
    /// the bounce from full size instead of stacking shrinks.
    /// </summary>
    IEnumerator ScaleAnimation(RectTransform scaleObject)
    {
        LeanTween.cancel (scaleObject.gameObject);
        scaleObject.transform.localScale = Vector3.one;
        LeanTween.scale (scaleObject.gameObject, Vector3.one * 0.9f, 0.1f).setEase (LeanTweenType.easeOutSine);
        yield return new WaitForSeconds (0.1f);
        LeanTween.scale (scaleObject.gameObject, Vector3.one, 0.1f).setEase (LeanTweenType.easeOutSine);
    }

    IEnumerator DelayPass()
    {
        // Passing true also visits inactive images, so items named "01", "02" or "Poopoo" are
        // shown even if hidden, and all other items are hidden.
        foreach (var image in m_itemGroup.GetComponentsInChildren<Image>(true)) {
            if(image.name.Contains("01") || image.name.Contains("02") || image.name.Contains("Poopoo"))
                image.gameObject.SetActive(true);
            else
                image.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.5f);
        LeanTween.moveLocal (m_umbrella01Image.gameObject, new Vector3 (-153, 154), 0.5f).setEase (LeanTweenType.easeInSine);
        LeanTween.moveLocal (m_umbrella02Image.gameObject, new Vector3 (0, -89), 0.5f).setEase (LeanTweenType.easeInSine);
        LeanTween.moveLocal (m_iceImage.gameObject, new Vector3 (0, 152), 0.5f).setEase (LeanTweenType.easeInSine);
        // The 0.8 s wait outlasts the 0.5 s tweens, so AnswerRight comes 0.3 s after the pieces
        // settle.
        yield return new WaitForSeconds(0.8f);
        AnswerRight();
    }

    /// <summary>
    /// Treats each transform position as its rect's centre and tests both axes for overlap of
    /// half-sizes scaled by scaleSize, with touching edges counting as overlap. Example with scale
    /// 1: a zone at x 0 with width 100 and an item at x 60 with width 20 give -50 ≤ 70 and 50 ≥ 50,
    /// so the result is true if y also overlaps.
    /// </summary>
    bool CheckIsInZone(RectTransform passZone, RectTransform trans, float scaleSize = 1.0f)
    {
        bool isIn = false;
        if (passZone.transform.position.x - passZone.rect.width * 0.5f * scaleSize <= trans.transform.position.x + trans.rect.width * 0.5f * scaleSize) {
            if (passZone.transform.position.x + passZone.rect.width * 0.5f * scaleSize >= trans.transform.position.x - trans.rect.width * 0.5f * scaleSize) {
                if (passZone.transform.position.y - passZone.rect.height * 0.5f * scaleSize <= trans.transform.position.y + trans.rect.height * 0.5f * scaleSize) {
                    if (passZone.transform.position.y + passZone.rect.height * 0.5f * scaleSize >= trans.transform.position.y - trans.rect.height * 0.5f * scaleSize) {
                        isIn = true;
                    }
                }
            }
        }

        return isIn;
    }
}

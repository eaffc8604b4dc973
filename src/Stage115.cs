/*
 * Runs a toast-combining puzzle in which each handler acts on the parent of the touched object, so
 * a whole toast group moves with the pointer. When a dragged group overlaps the thick or thin
 * target group and is not that group itself, its first child is moved into the target and
 * m_isInTheToast blocks any further drag. A button press then passes only if its group name holds
 * "01" for the thick target or "02" for the thin one. A release before any combine snaps the group
 * back to the position saved in PrepareView and counts as wrong.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Stage115 : BaseStage
{
    public Text             m_explainText;

    public GameObject               m_toastGroup;
    public GameObject               m_toastThickGroup;
    public GameObject               m_toastThinGroup;
    private bool                    m_isPass;
    private bool                    m_isInTheToast;
    private bool                    m_isToastThickGroupInToast;
    private bool                    m_isToastThinGroupInToast;

    /// <summary>
    /// Raised once per combine and used for the x offset of the moved piece, which is 50 times its
    /// value: 50 after the first combine.
    /// </summary>
    int m_addToastCounter;

    Vector3 m_originalToastThickGroupPosition;
    Vector3 m_originalToastThinGroupPosition;

    public override void PrepareView()
    {
        IsShowPassAnimation  = true;

        m_isPass = false;
        m_isInTheToast = false;
        m_isToastThickGroupInToast = false;
        m_isToastThinGroupInToast = false;
        m_addToastCounter = 0;
        // Saved here so OnPointerUp can put a released group back.
        m_originalToastThickGroupPosition = m_toastThickGroup.transform.localPosition;
        m_originalToastThinGroupPosition = m_toastThinGroup.transform.localPosition;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain ()
    {
        LeanTween.textAlpha (m_explainText.GetComponent<RectTransform> (), 1.0f, 0.3f).setEase (LeanTweenType.easeInOutSine);
    }

    public void OnDrag(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass || m_isInTheToast)
            return;
        var pointerData = (UnityEngine.EventSystems.PointerEventData) baseEventData;

        var drag = pointerData.pointerDrag.transform.parent.GetComponent<RectTransform> ();
        drag.anchoredPosition = GameHelper.ToCanvasPoint (pointerData.position);

        if (!m_isInTheToast) {
            // The name check is needed because a group always overlaps its own zone. The 0.01
            // scale means the centres must nearly meet.
            if (CheckIsInZone (m_toastThickGroup.GetComponent<RectTransform> (), drag, 0.01f) && !drag.name.Contains ("Toast Thick Group")) {
                m_addToastCounter++;
                m_isInTheToast = true;
                m_isToastThickGroupInToast = true;
                // The dragged group's second child gets full scale and stops taking raycasts, and
                // its first child is reparented to the end of the target. The child at index
                // (active Image count under the target minus one) is then moved to the front, and
                // the front child is placed at x = 50 × counter.
                drag.transform.GetChild (1).GetComponent<Image>().transform.localScale = Vector3.one;
                drag.transform.GetChild (1).GetComponent<Image> ().raycastTarget = false;
                drag.transform.GetChild (0).transform.SetParent (m_toastThickGroup.transform);
                m_toastThickGroup.transform.GetChild (m_toastThickGroup.GetComponentsInChildren<Image> ().Length - 1).SetAsFirstSibling ();

                m_toastThickGroup.transform.GetChild (0).transform.localPosition = new Vector3 (50 * m_addToastCounter, 0);
            }
            // This block is not guarded by the flag set above, so if both zones match in the same
            // drag event, both combines run and the counter reaches 2.
            if (CheckIsInZone (m_toastThinGroup.GetComponent<RectTransform> (), drag, 0.01f) && !drag.name.Contains ("Toast Thin Group")) {
                m_addToastCounter++;
                m_isInTheToast = true;
                m_isToastThinGroupInToast = true;
                drag.transform.GetChild (1).GetComponent<Image>().transform.localScale = Vector3.one;
                drag.transform.GetChild (1).GetComponent<Image> ().raycastTarget = false;
                drag.transform.GetChild (0).transform.SetParent (m_toastThinGroup.transform);
                m_toastThinGroup.transform.GetChild (m_toastThinGroup.GetComponentsInChildren<Image> ().Length - 1).SetAsFirstSibling ();

                m_toastThinGroup.transform.GetChild (0).transform.localPosition = new Vector3 (50 * m_addToastCounter, 0);
            }
        }
    }

    public void OnButtonPointerDown(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass)
            return;
        var pointerData = (UnityEngine.EventSystems.PointerEventData) baseEventData;

        var drag = pointerData.pointerEnter.transform.parent.GetComponent<RectTransform> ();
        // With the thick target combined, only a "01" group passes; otherwise only a "02" group
        // passes. Any other press, or a press before any combine, calls AnswerWrong.
        if (m_isInTheToast) {
            if (m_isToastThickGroupInToast) {
                if (drag.name.Contains ("01")) {
                    m_isPass = true;
                    // Stopping by name before starting keeps a single DelayPass running.
                    StopCoroutine ("DelayPass");
                    StartCoroutine ("DelayPass");
                } else
                    AnswerWrong ();
            } else {
                if (drag.name.Contains ("02")) {
                    m_isPass = true;
                    StopCoroutine ("DelayPass");
                    StartCoroutine ("DelayPass");
                } else
                    AnswerWrong ();
            }
        } else {
            AnswerWrong ();
        }
    }

    public void OnPointerUp(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass)
            return;
        var pointerData = (UnityEngine.EventSystems.PointerEventData) baseEventData;

        var drag = pointerData.pointerDrag.transform.parent.GetComponent<RectTransform> ();
        // Only releases before a combine have any effect: the released group returns to its saved
        // position, matched by name, and the release counts as wrong.
        if (!m_isInTheToast) {
            if (drag.name.Contains ("Toast Thick Group")) {
                m_toastThickGroup.transform.localPosition = m_originalToastThickGroupPosition;
            }
            if (drag.name.Contains ("Toast Thin Group")) {
                m_toastThinGroup.transform.localPosition = m_originalToastThinGroupPosition;
            }
            AnswerWrong ();
        }
    }

    IEnumerator DelayPass()
    {
        // The thick group takes priority if both flags are set. The chosen group slides to (0,
        // 138) over 0.5 s, and AnswerRight follows 0.3 s after it settles.
        if (m_isToastThickGroupInToast) {
            LeanTween.moveLocal (m_toastThickGroup, new Vector3 (0, 138), 0.5f).setEase (LeanTweenType.easeOutSine);
        } else if (m_isToastThinGroupInToast) {
            LeanTween.moveLocal (m_toastThinGroup, new Vector3 (0, 138), 0.5f).setEase (LeanTweenType.easeOutSine);
        }
        yield return new WaitForSeconds(0.8f);
        AnswerRight();
    }

    /// <summary>
    /// Cancels the object's tweens, resets its scale, shrinks it to 0.9 over 0.1 s, then grows it
    /// back to full size over 0.3 s.
    /// </summary>
    IEnumerator ScaleAnimation(RectTransform scaleObject)
    {
        LeanTween.cancel (scaleObject.gameObject);
        scaleObject.transform.localScale = Vector3.one;
        LeanTween.scale (scaleObject.gameObject, Vector3.one * 0.9f, 0.1f).setEase (LeanTweenType.easeOutSine);
        yield return new WaitForSeconds (0.1f);
        LeanTween.scale (scaleObject.gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutSine);
    }

    /// <summary>
    /// Each rect spans its transform position plus or minus half its size times scaleSize. The
    /// result is true when those spans overlap or touch on both x and y.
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

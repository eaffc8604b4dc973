/*
 * Runs a hammer-and-nail puzzle in which the stage is passed by tilting the device, not by
 * hammering. The nail drops in at the start, and after that the hammer can be dragged. The first
 * time the hammer's hit point meets the nail's, it drives the nail down; the next time, the hammer
 * breaks apart and falls. Separately, DetectDirection waits for the accelerometer's y reading to
 * reach 0.8, then moves the cement blocks and the nail and calls AnswerRight. m_isAnimation gates
 * dragging throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage122 : BaseStage
{
    public GameObject m_cementBlocksGroup;
    public GameObject m_hammerGroup;
    public GameObject m_hammerBrokenOutGroup;
    public Image m_hammerImage;
    public Image m_nailImage;
    public Image m_leftOffTheHammerImage;
    public Image m_rightOffTheHammerImage;

    /// <summary>
    /// Once set by the break animation, it blocks dragging for the rest of the stage.
    /// </summary>
    bool m_isHammerIsBroken;
    bool m_isAnimation;
    int m_hammerHitNailMaxCount;
    int m_hammerHitNailCount;

    public override void PrepareView()
    {
        m_isHammerIsBroken = false;
        // Starts true so the hammer cannot be dragged until the opening animation clears it.
        m_isAnimation = true;
        // Number of hits that drive the nail before the next one breaks the hammer; with 1, the
        // first hit drives it and the second breaks it.
        m_hammerHitNailMaxCount = 1;
        m_hammerHitNailCount = 0;

        // The nail starts at y 990, and the opening drops it to 295.
        m_nailImage.transform.localPosition = new Vector3(m_nailImage.transform.localPosition.x, 990);

        m_hammerBrokenOutGroup.SetActive(false);
        m_hammerGroup.transform.localPosition = new Vector3(245, 175f);
    }

    public override void StartStage()
    {
        base.StartStage();

        StartCoroutine("OpeningAnimation");
    }

    public override void EndStage()
    {
        // DetectDirection loops until the device is tilted, so it is stopped by name when the
        // stage ends.
        StopCoroutine("DetectDirection");

        base.EndStage();
    }

    public void OnDrag(BaseEventData baseEventData)
    {
        if (m_isHammerIsBroken == true) return;
        if (m_isAnimation == true) return;

        PointerEventData pointerEventData = (PointerEventData)baseEventData;

        var deltaMove = pointerEventData.delta;
        var dragObject = pointerEventData.pointerDrag.transform.gameObject;

        // The delta is scaled from screen pixels to canvas units by 2272 / Screen.height.
        dragObject.GetComponent<RectTransform>().anchoredPosition += deltaMove * (2272f / Screen.height);

        // With scaleSize 0.01 each box shrinks to 1% of its size, so the two hit points must
        // nearly coincide; both objects need a child named Hit Position Image, since Find returns
        // null otherwise.
        if (CheckIsInZone(
            m_nailImage.transform.Find("Hit Position Image").GetComponent<RectTransform>(),
            dragObject.transform.Find("Hit Position Image").GetComponent<RectTransform>(),
            0.01f)
           )
        {
            // Set before either coroutine starts so further drag events are ignored while it
            // plays.
            m_isAnimation = true;
            // The count is compared before it is incremented: count 0 drives the nail and count 1
            // breaks the hammer.
            if (m_hammerHitNailCount >= m_hammerHitNailMaxCount)
            {
                Singleton<OGAnimation>.Instance.Shake(m_hammerGroup, 0.1f, 0.5f, false);
                StartCoroutine("HammerBrokenAnimation");
            }
            else
            {
                StartCoroutine("HammerHitNailAnimation");
            }
            m_hammerHitNailCount++;
        }
    }

    IEnumerator OpeningAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        LeanTween.moveLocalY(m_nailImage.gameObject, 295f, 0.1f).setEase(LeanTweenType.easeInOutBack);
        yield return new WaitForSeconds(0.3f);
        m_isAnimation = false;
        StartCoroutine("DetectDirection");
    }

    IEnumerator HammerHitNailAnimation()
    {
        // The nail sinks by half its rect height divided by the max count; with a 200-unit-tall
        // nail and a max of 1, that is 100 units. The hammer group then jumps to (0, 175).
        LeanTween.moveLocalY(m_nailImage.gameObject, m_nailImage.transform.localPosition.y - m_nailImage.rectTransform.rect.height * 0.5f / m_hammerHitNailMaxCount, 0.1f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);
        m_hammerGroup.transform.localPosition = new Vector3(0f, 175f);
        m_isAnimation = false;
    }

    /// <summary>
    /// m_isAnimation is never cleared here, so together with the broken flag the hammer stays
    /// undraggable.
    /// </summary>
    IEnumerator HammerBrokenAnimation()
    {
        m_isHammerIsBroken = true;
        Singleton<OGAnimation>.Instance.Shake(m_hammerImage.gameObject, 0.1f, 0.5f, false);
        yield return new WaitForSeconds(0.5f);
        m_hammerImage.gameObject.SetActive(false);
        m_hammerBrokenOutGroup.SetActive(true);
        LeanTween.rotateAround(m_leftOffTheHammerImage.gameObject, Vector3.forward, 90f, 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateAround(m_rightOffTheHammerImage.gameObject, Vector3.forward, -90f, 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalX(m_leftOffTheHammerImage.gameObject, -200f, 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalX(m_rightOffTheHammerImage.gameObject, 200f, 0.3f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.3f);
        LeanTween.scale(m_hammerGroup, Vector3.one * 0.75f, 0.3f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_hammerGroup, -750f, 0.3f).setEase(LeanTweenType.easeOutBack);
    }

    IEnumerator DetectDirection()
    {
        while (true)
        {
            // Polls once per frame, whatever state the hammer is in.
            if (Input.acceleration.y >= 0.8f)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.3f);
        // The blocks move to 651 over 0.3 s, then after 0.5 s snap to 740 while the nail jumps to
        // 72 in 0.05 s; AnswerRight follows after 1 s.
        LeanTween.moveLocalY(m_cementBlocksGroup, 651f, 0.3f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.5f);
        LeanTween.moveLocalY(m_cementBlocksGroup, 740f, 0.05f).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocalY(m_nailImage.gameObject, 72f, 0.05f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(1f);
        
        AnswerRight();
    }

    /// <summary>
    /// Axis-aligned overlap test on world positions, with half-sizes taken from the rect width and
    /// height times scaleSize; true when the boxes touch or overlap on both x and y.
    /// </summary>
    bool CheckIsInZone(RectTransform passZone, RectTransform trans, float scaleSize = 1f)
    {
        bool isInZone = false;
        if (passZone.transform.position.x - passZone.rect.width * 0.5f * scaleSize <= trans.transform.position.x + trans.rect.width * 0.5f * scaleSize)
        {
            if (passZone.transform.position.x + passZone.rect.width * 0.5f * scaleSize >= trans.transform.position.x - trans.rect.width * 0.5f * scaleSize)
            {
                if (passZone.transform.position.y - passZone.rect.height * 0.5f * scaleSize <= trans.transform.position.y + trans.rect.height * 0.5f * scaleSize)
                {
                    if (passZone.transform.position.y + passZone.rect.height * 0.5f * scaleSize >= trans.transform.position.y - trans.rect.height * 0.5f * scaleSize)
                    {
                        isInZone = true;
                    }
                }
            }
        }
        return isInZone;
    }
}

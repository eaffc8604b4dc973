/*
 * Runs a dice puzzle: each shake above an acceleration threshold cycles the two dice faces and
 * wobbles them, and the player passes by dragging far enough, which reveals a hidden image, while
 * both dice show six, then pressing done. DetectShake is started from StartStage and polls every
 * frame. DiceAnimation and the drag handler share m_isAnimation, and the done button reads
 * m_isDrag and m_isTwoDicesIsSix.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage121 : BaseStage
{
    public Image m_hideDiceImage;
    public Image m_rightDiceImage;
    public Image m_leftDiceImage;
    public Sprite m_dice5PointSprite;
    public Sprite m_dice6PointSprite;

    bool m_isPass;
    bool m_isDrag;
    /// <summary>
    /// True only after a shake that set both dice to six; each later shake recalculates it.
    /// </summary>
    bool m_isTwoDicesIsSix;
    bool m_isAnimation;
    /// <summary>
    /// Acceleration magnitude a shake must exceed, set to 2.5 in PrepareView; a device at rest
    /// reads about 1.
    /// </summary>
    float m_maxMagnitude = 0f;
    /// <summary>
    /// Canvas distance from the origin that the touch must exceed before dragging starts, set to
    /// 100.
    /// </summary>
    float m_maxMoveDistance = 0f;
    int m_shakeCount;

    public override void PrepareView()
    {
        m_isPass = false;
        m_isDrag = false;
        m_isTwoDicesIsSix = false;
        m_isAnimation = false;
        m_shakeCount = 0;
        m_maxMagnitude = 2.5f;
        m_maxMoveDistance = 100;

        m_hideDiceImage.gameObject.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();

        StartCoroutine("DetectShake");
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    /// <summary>
    /// Passes only when a drag has happened and the last shake left both dice on six; any other
    /// press counts as a wrong answer.
    /// </summary>
    public void OnDoneButtonPointerDown()
    {
        if (m_isPass == true && m_isAnimation == true) return;

        if (m_isDrag == true && m_isTwoDicesIsSix == true)
        {
            m_isPass = true;
            AnswerRight();
        }
        else
        {
            AnswerWrong();
        }
    }

    public void OnObjectDrag(BaseEventData baseEventData)
    {
        if (m_isPass == true && m_isAnimation == true) return;

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        RectTransform dragObject = pointerEventData.pointerDrag.GetComponent<RectTransform>();

        Vector3 touchPoint = GameHelper.ToCanvasPoint(pointerEventData.position);
        // Distance is measured from the canvas origin, not from where the touch began, and once
        // past 100 units m_isDrag stays true until PrepareView.
        if (Vector3.Distance(Vector3.zero, touchPoint) > m_maxMoveDistance)
        {
            m_isDrag = true;
        }

        if (m_isDrag == true)
        {
            // Dragging interrupts the wobble: the coroutine is stopped by name, the flag is
            // cleared so new shakes are detected again, and both dice are set upright since the
            // stop can land mid-rotation.
            StopCoroutine("DiceAnimation");
            m_isAnimation = false;
            m_hideDiceImage.gameObject.SetActive(true);
            m_rightDiceImage.transform.localRotation = Quaternion.identity;
            m_leftDiceImage.transform.localRotation = Quaternion.identity;
            // The dragged object is placed at the touch point rather than moved by the delta.
            dragObject.anchoredPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
        }
    }

    IEnumerator DetectShake()
    {
        while (true)
        {
            if (m_isAnimation == false)
            {
                // Only one shake is counted per wobble because m_isAnimation stays set until
                // DiceAnimation ends or a drag clears it.
                if (Input.acceleration.magnitude > m_maxMagnitude)
                {
                    m_isAnimation = true;

                    m_shakeCount++;
                    // Faces cycle with the count: shake 1 gives left six and right five, shake 2
                    // left five and right six, shake 3 both six, then it repeats, so every third
                    // shake makes both six.
                    if (m_shakeCount % 3 == 0)
                    {
                        m_rightDiceImage.sprite = m_dice6PointSprite;
                        m_leftDiceImage.sprite = m_dice6PointSprite;
                        m_isTwoDicesIsSix = true;
                    }
                    else if (m_shakeCount % 3 == 1)
                    {
                        m_rightDiceImage.sprite = m_dice5PointSprite;
                        m_leftDiceImage.sprite = m_dice6PointSprite;
                        m_isTwoDicesIsSix = false;
                    }
                    else if (m_shakeCount % 3 == 2)
                    {
                        m_rightDiceImage.sprite = m_dice6PointSprite;
                        m_leftDiceImage.sprite = m_dice5PointSprite;
                        m_isTwoDicesIsSix = false;
                    }

                    StartCoroutine("DiceAnimation");
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Each of the 8 rounds turns the dice +10, -20 and +10 degrees in opposite directions, ending
    /// where they began, in 0.03 + 0.06 + 0.03 = 0.12 s, so the wobble lasts about 0.96 s.
    /// </summary>
    IEnumerator DiceAnimation()
    {
        float animationTime = 0.06f;

        for (int i = 0; i < 8; i++)
        {
            LeanTween.rotateAround(m_leftDiceImage.gameObject, Vector3.forward, 10f, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateAround(m_rightDiceImage.gameObject, Vector3.forward, -10f, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime * 0.5f);
            LeanTween.rotateAround(m_leftDiceImage.gameObject, Vector3.forward, -20f, animationTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateAround(m_rightDiceImage.gameObject, Vector3.forward, 20f, animationTime).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime);
            LeanTween.rotateAround(m_leftDiceImage.gameObject, Vector3.forward, 10f, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateAround(m_rightDiceImage.gameObject, Vector3.forward, -10f, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime * 0.5f);
        }

        m_isAnimation = false;
    }
}

/*
 * Shrink-by-pinch stage. A coroutine started in StartStage reads two-finger touches each frame and
 * shrinks m_hotDogGroup by tweening its scale as the fingers move closer. When the next scale
 * would reach 1 or less, it snaps the group to unit scale at the local origin and sets
 * m_isReadyToCut, which ends the loop. A tap through OnPointerDown counts as right only after
 * that, and as wrong before.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Stage100 : BaseStage
{
    public Text m_explainText;
    public GameObject m_hotDogGroup;

    private bool m_isReadyToCut;
    /// <summary>
    /// Scale change per pixel of finger-distance change.
    /// </summary>
    private float m_zoomIn_zoomInSpeed = 0.03f;
    /// <summary>
    /// Last frame's change in finger distance, compared against the current one.
    /// </summary>
    private float m_lastDeltaMagnitudeDiff = 0;
    private float m_moveSpeed = 0.5f;
    /// <summary>
    /// Starts at zero, so the first pinch frame with a non-negative result takes the cancel branch
    /// and only records its scale.
    /// </summary>
    private Vector3 m_lastScale = Vector3.zero;

    public override void PrepareView()
    {
        this.IsShowPassAnimation = true;
        m_isReadyToCut = false;
        m_lastScale = Vector3.zero;
        m_moveSpeed = 0.5f;
    }

    public override void StartStage()
    {
        base.StartStage();
        // Stopping by name first keeps a repeated StartStage from running two DetectTouch loops at
        // once.
        StopCoroutine("DetectTouch");
        StartCoroutine("DetectTouch");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnPointerDown()
    {
        if (m_isReadyToCut)
        {
            AnswerRight();
        }
        else
        {
            AnswerWrong();
        }
    }

    IEnumerator DetectTouch()
    {
        while (!m_isReadyToCut)
        {
            if (Input.touchCount == 2)
            {
                Touch touch0 = Input.GetTouch(0);
                Touch touch1 = Input.GetTouch(1);

                // Subtracting deltaPosition gives each finger's position in the previous frame.
                Vector2 touch0PrevPos = touch0.position - touch0.deltaPosition;
                Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;

                float prevTouchDeltaMag = (touch0PrevPos - touch1PrevPos).magnitude;
                float touchDeltaMag = (touch0.position - touch1.position).magnitude;

                // Negative when the fingers close in: distances of 200 now and 210 before give
                // -10, so scaleTo shrinks by 0.3 per axis.
                float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

                // Frames whose change is below the previous frame's skip scaling, though the value
                // is still recorded below.
                if (deltaMagnitudeDiff >= m_lastDeltaMagnitudeDiff)
                {
                    var scaleTo = m_hotDogGroup.transform.localScale + Vector3.one * deltaMagnitudeDiff * m_zoomIn_zoomInSpeed;
                    float dis = deltaMagnitudeDiff * m_moveSpeed;
                    // A scale that is not decreasing stops any running tweens instead of growing
                    // the group.
                    if(scaleTo.x >= m_lastScale.x)
                    {
                        LeanTween.cancel(m_hotDogGroup);
                    }
                    else if (scaleTo.x <= 1f)
                    {
                        // Ends the loop, so later pinches have no effect.
                        m_isReadyToCut = true;
                        m_hotDogGroup.transform.localScale = Vector3.one;
                        m_hotDogGroup.transform.localPosition = new Vector3(0,0);
                    }
                    else
                    {
                        LeanTween.scale(m_hotDogGroup, scaleTo, 0.01f);
                        LeanTween.moveLocalX(m_hotDogGroup, m_hotDogGroup.transform.localPosition.y + dis, 0.01f).setEase(LeanTweenType.easeOutSine);
                    }
                    m_lastScale = scaleTo;
                }
                m_lastDeltaMagnitudeDiff = deltaMagnitudeDiff;
            }
            // Checks the touches once per frame.
            yield return new WaitForEndOfFrame();
        }
    }
}

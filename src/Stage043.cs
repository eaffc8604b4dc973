/*
 * Dragging across the bulb screws it down. A press records a start point in world space, and each
 * drag frame compares the current pointer with that fixed point to nudge the lit bulb down or up.
 * Once the lit bulb falls below local y -200, the stage locks, puts the unlit bulb in the same
 * spot, drops it off screen and reports a right answer. The pass flag and the animation flag gate
 * the touch handlers, and PrepareView resets both along with the speed and the touch points.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage043 : BaseStage
{
    public Image m_glowImage;
    public Image m_lightBallOffImage;
    public Image m_lightBallOnImage;
    public Text m_explainText;
    public Image m_rotate1Image;

    private bool m_isStagePass;
    private bool m_animationIsWorkingNow;
    private int m_unscrewTimes;
    private Vector3 m_firstTouchPosition;
    private Vector3 m_lastTouchPosition;
    /// <summary>
    /// Step in local units per drag frame; OnBulbDrag switches it between 4 and 14 by the bulb's
    /// height.
    /// </summary>
    private float m_speed = 4;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_isStagePass = false;
        m_animationIsWorkingNow = false;
        m_unscrewTimes = 0;
        m_firstTouchPosition = Vector3.zero;
        m_lastTouchPosition = Vector3.zero;
        m_speed = 4;
    }

    public void OnBulbTouchDown()
    {
        if (m_isStagePass) {
            return;
        }
        if (m_animationIsWorkingNow) {
            return;
        }

        m_firstTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public void OnBulbDrag()
    {
        if (m_isStagePass) {
            return;
        }
        m_lastTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // The start point is set only on press, so this vector measures the whole drag since the
        // press, not the motion of the last frame.
        Vector3 checkVector = m_lastTouchPosition - m_firstTouchPosition;
        float mag = checkVector.magnitude;
        Vector3 normalizedCheckVector = checkVector / mag;

        float screwPositionY = 0;
        // Example: from y -140 a rightward drag targets -144, -148, then -152; at -152 the speed
        // becomes 14, so the next step targets -166.
        if (m_lightBallOnImage.transform.localPosition.y <= -150) {
            m_speed = 14f;
        } else {
            m_speed = 4f;
        }
        // Drags shorter than 1.5 world units are ignored, which also keeps mag well away from zero
        // whenever the normalized vector is read.
        if (mag > 1.5f) {
            if (normalizedCheckVector.x >= 0 && normalizedCheckVector.y <= 0.7f && normalizedCheckVector.y >= -0.7f) {
                screwPositionY = m_lightBallOnImage.transform.localPosition.y - m_speed;
                LeanTween.moveLocalY(m_lightBallOnImage.gameObject, screwPositionY, 0.01f).setEase(LeanTweenType.easeInSine);
            }
            else if (normalizedCheckVector.x < 0 && normalizedCheckVector.y <= 0.7f && normalizedCheckVector.y >= -0.5f) {
                screwPositionY = m_lightBallOnImage.transform.localPosition.y + m_speed;
                if (m_lightBallOnImage.transform.localPosition.y < -125) {
                    LeanTween.moveLocalY(m_lightBallOnImage.gameObject, screwPositionY, 0.01f).setEase(LeanTweenType.easeInSine);
                }
            }
        }

        // m_isStagePass is set first so later drag calls return at once and the pass animation
        // starts a single time.
        if (m_lightBallOnImage.transform.localPosition.y < -200) {
            m_isStagePass = true;
            StopCoroutine("DelayPassAnimation");
            StartCoroutine("DelayPassAnimation");
        }
    }

    IEnumerator BulbUpAnimation()
    {
        LeanTween.moveLocalY(m_lightBallOnImage.gameObject, m_lightBallOnImage.transform.localPosition.y + 40, 0.1f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.1f);
        m_animationIsWorkingNow = false;
    }

    IEnumerator BulbDownAnimation() {
        LeanTween.moveLocalY(m_lightBallOnImage.gameObject, m_lightBallOnImage.transform.localPosition.y - 40, 0.1f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.1f);
        if (m_unscrewTimes >= 3) {
            m_isStagePass = true;
            StopCoroutine("DelayPassAnimation");
            StartCoroutine("DelayPassAnimation");
        }
        else {
            m_animationIsWorkingNow = false;
        }
    }

    IEnumerator DelayPassAnimation()
    {
        // The unlit bulb takes the lit bulb's current position before the swap, then falls to -480
        // over 0.5 seconds before the right answer.
        m_lightBallOffImage.transform.localPosition = m_lightBallOnImage.transform.localPosition;
        m_lightBallOffImage.gameObject.SetActive(true);
        m_lightBallOnImage.gameObject.SetActive(false);
        m_glowImage.gameObject.SetActive(false);
        LeanTween.moveLocalY(m_lightBallOffImage.gameObject, -480, 0.5f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.5f);
        AnswerRight();
    }

    public override void ShowExplain()
    {
        float animationTime = 0.3f;
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, animationTime).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(m_rotate1Image.GetComponent<RectTransform>(), 1f, animationTime).setEase(LeanTweenType.easeInOutSine);
    }
}

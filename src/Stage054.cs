/*
 * Passes when the player holds the drink and shakes the device enough times, and fails whenever a
 * shake happens without holding. The pointer handlers on the drink set m_isBlockDrink and scale
 * the drink up while it is held. Releasing clears the flag and resets the shake count.
 * DetectDirection polls the accelerometer on each unpaused frame. While the drink is held, each
 * frame above the threshold adds one to m_shakeTimes and plays a click. While it is not held, the
 * shake counts as wrong and shows a one-second spill. Reaching m_passStageConditions swaps the
 * drink image and reports a right answer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Stage054 : BaseStage
{
    public Text m_explainText;
    public Image m_drink01Image;
    public Image m_drink02Image;
    public Image m_drinkSpillImage;
    public Image m_arrowImage;
    public Image m_circleImage;

    private bool m_isPass;
    private bool m_isBlockDrink;
    private bool m_isAnimation;
    /// <summary>
    /// Counted per frame, not per shake: one strong shake that stays above the threshold for
    /// several frames adds one for each of those frames.
    /// </summary>
    private int m_shakeTimes;
    private int m_passStageConditions = 3;
    /// <summary>
    /// Compared with the magnitude of Input.acceleration, which is in units of g; a device at rest
    /// reads about 1, so 2 needs a firm shake.
    /// </summary>
    private float m_acclerationThreshold = 2;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_isPass = false;
        m_isBlockDrink = false;
        m_isAnimation = false;
        m_shakeTimes = 0;
        m_passStageConditions = 3;
    }

    public override void StartStage()
    {
        base.StartStage();
        StartCoroutine("DetectDirection");
    }

    public override void ShowExplain()
    {
        StopCoroutine("ExplainAnimation");
        StartCoroutine("ExplainAnimation");
    }

    IEnumerator ExplainAnimation()
    {
        m_drink01Image.gameObject.SetActive(false);
        m_drink02Image.gameObject.SetActive(true);
        LeanTween.moveLocalY(m_drink02Image.gameObject, -200, 0.3f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.8f);

        // Fills by 0.05 per frame, so the circle completes in about 20 frames; the arrow then
        // fills the same way after half a second.
        while(m_circleImage.fillAmount < 1)
        {
            m_circleImage.fillAmount += 0.05f;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.5f);
        while (m_arrowImage.fillAmount < 1)
        {
            m_arrowImage.fillAmount += 0.05f;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.5f);
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnBlockPointerDown()
    {
        // Ignored while more than one finger is down, so multi-touch does not toggle the hold.
        if (m_isPass || Input.touchCount > 1)
            return;
        LeanTween.cancel(m_drink01Image.gameObject);
        LeanTween.scale(m_drink01Image.gameObject, Vector3.one * 1.2f, 0.2f).setEase(LeanTweenType.easeInOutSine);
        m_isBlockDrink = true;
    }

    public void OnBlockPointerUp()
    {
        if (m_isPass || Input.touchCount > 1)
            return;
        LeanTween.cancel(m_drink01Image.gameObject);
        LeanTween.scale(m_drink01Image.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeInOutSine);
        m_isBlockDrink = false;
        // Letting go discards progress, so all the counted shakes must happen within a single
        // hold.
        m_shakeTimes = 0;
    }

    IEnumerator DrinkSpillAnimation()
    {
        m_drinkSpillImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        m_drinkSpillImage.gameObject.SetActive(false);
        m_isAnimation = false;
    }

    IEnumerator DetectDirection()
    {
        while (true)
        {
            if (GM.GameMgr.IsPausing())
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            if (Input.acceleration.magnitude >= m_acclerationThreshold)
            {
                if (m_isBlockDrink)
                {
                    m_shakeTimes += 1;
                    Singleton<OGAudioMgr>.Instance.PlaySfx(GM.GameMgr.Audios.BtnClickSFX);
                }
                else if (!m_isAnimation)
                {
                    AnswerWrong();
                    m_shakeTimes = 0;
                    // m_isAnimation stays true until DrinkSpillAnimation clears it one second
                    // later, so continued shaking gives one wrong answer per spill rather than one
                    // per frame.
                    m_isAnimation = true;
                    StartCoroutine("DrinkSpillAnimation");
                }
            }

            // Example: with the condition at 3, three frames above the threshold during one hold
            // are enough to pass.
            if (m_shakeTimes >= m_passStageConditions)
            {
                m_isPass = false;
                StopCoroutine("DetectDirection");
                m_drink01Image.gameObject.SetActive(false);
                m_drink02Image.gameObject.SetActive(true);
                AnswerRight();
            }
            yield return new WaitForEndOfFrame();
        }
    }
}

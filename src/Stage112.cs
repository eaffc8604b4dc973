/*
 * Runs a shake stage: the player must shake the device while holding the left pumpkin. Then only
 * the right pumpkin is shaken, dizzy stars show on the right and the stage passes. Shaking without
 * holding shakes both pumpkins and shows stars on both, then gives a wrong answer with a fading
 * alert. DetectDirection accumulates strong-acceleration time and judges the hold state only once
 * the device settles. The m_isShowShake flag blocks new judgements until the wrong-answer callback
 * clears it. In the editor, two panels stand in for the right and wrong shake outcomes through
 * clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;

public class Stage112 : BaseStage
{
    public GameObject ExplainText;
    public GameObject PumpkinImageLeft;
    public GameObject PumpkinImageRight;
    public GameObject Dizzy1ImageLeft;
    public GameObject Dizzy2ImageLeft;
    public GameObject Dizzy1ImageRight;
    public GameObject Dizzy2ImageRight;
    public Text m_showAlertText;

    public GameObject RightPanel;
    public GameObject WrongPanel;

    public bool IsHoldLeftPumpkin = false;

    private bool isPassing;
    private float m_totalShakeTime = 0;
    /// <summary>
    /// The acceleration magnitude, in g, that a frame must exceed to count toward a shake.
    /// </summary>
    private float m_acclerationThreshold = 2.5f;
    private float m_totalShakeTimeThreshold = 0.25f;
    /// <summary>
    /// Set while a shake result is playing. The wrong path clears it in its callback, while the
    /// pass path leaves it set.
    /// </summary>
    private bool m_isShowShake;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        isPassing = false;
        ExplainText.SetActive(false);
        m_totalShakeTime = 0;
        IsHoldLeftPumpkin = false;
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
        if (Application.isEditor)
        {
            // These panels trigger the same outcomes as a real shake, since the editor has no
            // accelerometer input.
            RightPanel.SetActive(true);
            WrongPanel.SetActive(true);
        }
    }
    public override void StartStage()
    {
        base.StartStage();
        StartCoroutine("DetectDirection");
    }
    public override void EndStage()
    {
        StopCoroutine("DetectDirection");
        base.EndStage();
    }
    public override void ShowExplain()
    {
        base.ShowExplain();
        ExplainText.SetActive(true);
    }

    IEnumerator DetectDirection()
    {
        while (!isPassing)
        {
            if (m_isShowShake)
            {
                yield return null;
                continue;
            }

            // Each strong frame adds its deltaTime and plays the click sound. The total is reset
            // only after a judgement, so separate bursts add up.
            if (Input.acceleration.magnitude > m_acclerationThreshold)
            {
                m_totalShakeTime += Time.deltaTime;
                OGAudioMgr.Instance.PlaySfx(GM.GameMgr.Audios.BtnClickSFX);
            }
            // Once more than 0.25 s has built up, the result is decided only when the magnitude
            // falls to 1 or below, so the outcome uses the hold state after the shake ends.
            if (m_totalShakeTime > m_totalShakeTimeThreshold)
            {
                if (Input.acceleration.magnitude <= 1)
                {
                    m_isShowShake = true;
                    float shakeTime = 1f;
                    if (!IsHoldLeftPumpkin)
                    {
                        OGAnimation.Instance.Shake(PumpkinImageLeft, 1, shakeTime, true);
                        OGAnimation.Instance.Shake(PumpkinImageRight, 1, shakeTime, true);
                        // WrongShake waits for the 1 s shake before giving the wrong answer.
                        StartCoroutine("WrongShake", 1f);
                        StopCoroutine("ShowStarLeft");
                        StopCoroutine("ShowStarLeft");
                        StartCoroutine("ShowStarLeft");
                        StartCoroutine("ShowStarRight");
                    }
                    else
                    {
                        OGAnimation.Instance.Shake(PumpkinImageRight, 1, shakeTime, true);
                        // ShowPass runs up to its first wait before returning, so isPassing is
                        // already true when ShowStarRight starts.
                        StartCoroutine("ShowPass");
                        StopCoroutine("ShowStarLeft");
                        StopCoroutine("ShowStarRight");
                        StartCoroutine("ShowStarRight");
                    }

                    m_totalShakeTime = 0;
                }

            }
            yield return null;

        }
    }
    public void OnPointerDownPumpkinLeftImage()
    {
        if (isPassing)
        {
            return;
        }
        // Cancelling the tweens and restoring the scale lets the click reaction start from normal
        // size.
        LeanTween.cancel(PumpkinImageLeft);
        var reaction = StageReaction.New(PumpkinImageLeft);
        reaction.OnClick();
        PumpkinImageLeft.GetComponent<RectTransform>().localScale = Vector3.one;
        // Holding the left pumpkin is what makes the next settled shake a pass.
        IsHoldLeftPumpkin = true;
    }
    public void OnPointerUpPumpkinLeftImage()
    {
        if (isPassing)
        {
            return;
        }
        IsHoldLeftPumpkin = false;
    }
    public void OnPointerDownPumpkinRightImage()
    {
        if (isPassing)
        {
            return;
        }
        LeanTween.cancel(PumpkinImageRight);
        var reaction = StageReaction.New(PumpkinImageRight);
        reaction.OnClick();
        // Pressing the right pumpkin only plays a reaction and does not affect the outcome.
        PumpkinImageRight.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    IEnumerator ShowPass()
    {
        isPassing = true;
        // isPassing stops detection and the pointer handlers during the 2.5 s before AnswerRight.
        yield return new WaitForSeconds(2.5f);
        AnswerRight();
        yield return null;
    }
    IEnumerator WrongShake(float time)
    {
        yield return new WaitForSeconds(time + 0.1f);
        // The callback clears m_isShowShake so DetectDirection can judge the next shake.
        AnswerWrong(delegate () 
        {
            m_isShowShake = false;
        });
        StopCoroutine("showTextAnimation");
        StartCoroutine("showTextAnimation");
    }
    IEnumerator ShowStarLeft()
    {
        GameObject Dizzy1Image = Dizzy1ImageLeft;
        GameObject Dizzy2Image = Dizzy2ImageLeft;
        // The loop body runs once because it ends with yield break. That gives two swaps of the
        // images every 0.25 s, about 1 s in all, and then both images are hidden.
        while (true)
        {
            Dizzy1Image.SetActive(true);
            Dizzy2Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
            Dizzy2Image.SetActive(true);
            Dizzy1Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
            Dizzy1Image.SetActive(true);
            Dizzy2Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
            Dizzy2Image.SetActive(true);
            Dizzy1Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
            Dizzy2Image.SetActive(false);
            yield return null;
            yield break;
        }
    }
    IEnumerator ShowStarRight()
    {
        GameObject Dizzy1Image = Dizzy1ImageRight;
        GameObject Dizzy2Image = Dizzy2ImageRight;
        do
        {
            Dizzy1Image.SetActive(true);
            Dizzy2Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
            Dizzy2Image.SetActive(true);
            Dizzy1Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
            Dizzy1Image.SetActive(true);
            Dizzy2Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
            Dizzy2Image.SetActive(true);
            Dizzy1Image.SetActive(false);
            yield return new WaitForSeconds((1 / 4f));
        } while (isPassing);
        Dizzy2Image.SetActive(false);
        yield return null;
    }
    IEnumerator showTextAnimation()
    {
        LeanTween.cancel(m_showAlertText.gameObject);
        // 先把文字影響關閉
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
        // The text fades in over 0.5 s, stays until 4.5 s after the start, then fades out over 0.1
        // s.
        LeanTween.textAlpha(m_showAlertText.rectTransform, 1, 0.5f).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(4.5f);
        LeanTween.textAlpha(m_showAlertText.rectTransform, 0, 0.1f).setEase(LeanTweenType.easeInSine);
    }
    /// <summary>
    /// Plays the same pass sequence as a settled shake while holding the left pumpkin.
    /// </summary>
    public void OnclickRightPanel(BaseEventData data)
    {
        if (m_isShowShake)
        {
            return;
        }
        m_isShowShake = true;
        float shakeTime = 1f;
        OGAnimation.Instance.Shake(PumpkinImageRight, 1, shakeTime, true);
        StartCoroutine("ShowPass");
        StopCoroutine("ShowStarLeft");
        StopCoroutine("ShowStarRight");
        StartCoroutine("ShowStarRight");
    }
    /// <summary>
    /// Plays the same wrong sequence as a settled shake without holding the left pumpkin.
    /// </summary>
    public void OnclickWrongPanel(BaseEventData data)
    {
        if (m_isShowShake)
        {
            return;
        }
        m_isShowShake = true;
        float shakeTime = 1f;
        OGAnimation.Instance.Shake(PumpkinImageLeft, 1, shakeTime, true);
        OGAnimation.Instance.Shake(PumpkinImageRight, 1, shakeTime, true);
        StartCoroutine("WrongShake", 1f);
        StopCoroutine("ShowStarLeft");
        StopCoroutine("ShowStarLeft");
        StartCoroutine("ShowStarLeft");
        StartCoroutine("ShowStarRight");
    }
}

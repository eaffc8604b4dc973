/*
 * Runs a six-question swipe quiz. Each round shows one of two question texts beside a word and an
 * arrow facing right or left, and the player must swipe horizontally in the direction that case
 * demands before a shared countdown runs out. StartStage launches NextRound and a per-frame touch
 * poller, and MobileInput reads each swipe and either starts NextRound again or calls
 * ShowAnswerWrong. NextRound picks the case, stores it in m_currentAccordingTo, animates the
 * prompt in and restarts TimeCountDown, whose expiry also ends in ShowAnswerWrong. The flags
 * m_isAnimation and m_isWrong gate input, and retry resets the round counter and timer before
 * starting over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage123 : BaseStage
{
    #region Parameter

    enum AccordingArrowFaceTo
    {
        None,
        AccordingTheArrowAndArrowFaceRight, // 箭頭跟「右側」字相同，箭頭向右
        AccordingTheArrowAndArrowFaceLeft, // 箭頭跟「右側」不相同，箭頭向左
        NoAccordingTheArrowAndArrowFaceRight, // 箭頭跟「左側」字不相同，箭頭向右
        NoAccordingTheArrowAndArrowFaceLeft, // 箭頭跟「左側」不字相同，箭頭向左
    }

    public Image m_arrowImage = null;
    public Text m_questionText = null;
    public Text m_questionInitialWordText = null;
    public Text m_timeText01 = null;
    public Text m_timeText02 = null;
    public Button m_retryButton = null;
    public GameObject m_timeGroup = null;

    private Vector2 m_screenPos = Vector2.zero;
    private Vector3 m_firstTouchPosition = Vector3.zero;
    private Vector3 m_lastTouchPosition = Vector3.zero;
    /// <summary>
    /// Minimum straight-line distance, in screen pixels, between touch start and release for the
    /// release to count as a swipe; PrepareView sets it again to the same 100.
    /// </summary>
    private float m_overDistance = 100f;

    /// <summary>
    /// Set by ShowAnswerWrong and cleared by NextRound and by retry; while it is true, MobileInput
    /// ignores touches.
    /// </summary>
    private bool m_isWrong = false;
    /// <summary>
    /// True while NextRound plays its intro, which keeps DetectTouchPosition from reading touches;
    /// after the final round it is left true, so input stays off.
    /// </summary>
    private bool m_isAnimation = false;
    private bool m_isPass = false;

    /// <summary>
    /// Seconds for the whole run, not per round: only ResetValue and the round-0 timer animation
    /// refill m_timeLeft, so time used in earlier rounds carries over.
    /// </summary>
    private float m_maxLeftTime = 15f;
    private float m_timeLeft = 0f;

    /// <summary>
    /// Counts questions shown; NextRound increments it after each one, and a call that finds it at
    /// 6 ends the stage as passed.
    /// </summary>
    private int m_currentRound = 0;
    private AccordingArrowFaceTo m_currentAccordingTo = AccordingArrowFaceTo.None;

    #endregion Parameter

    /// <summary>
    /// Clears the input flags and the swipe start point before the stage starts, then hides every
    /// prompt element through ResetValue.
    /// </summary>
    public override void PrepareView()
    {
        m_screenPos = Vector2.zero;
        m_overDistance = 100;
        m_isWrong = false;
        m_isAnimation = false;
        m_isPass = false;
        this.ResetValue();
    }

    /// <summary>
    /// Returns the stage to round 0 with a full timer: the prompt, timer and retry elements are
    /// hidden by zero scale or deactivation, and the time labels show the full seconds and 00.
    /// </summary>
    private void ResetValue()
    {
        m_currentRound = 0;
        m_timeLeft = m_maxLeftTime;
        m_timeGroup.transform.localScale = Vector3.zero;
        m_currentAccordingTo = AccordingArrowFaceTo.None;
        m_arrowImage.transform.localRotation = Quaternion.identity;
        m_arrowImage.transform.localScale = Vector3.zero;
        m_questionText.gameObject.SetActive(false);
        m_questionText.text = string.Empty;
        m_questionInitialWordText.transform.localScale = Vector3.zero;
        m_timeText01.text = string.Format("{0:D2}", Mathf.FloorToInt(m_timeLeft));
        m_timeText02.text = string.Format("{0:D2}", 0);
        m_retryButton.transform.localScale = Vector3.zero;
    }

    public override void StartStage()
    {
        base.StartStage();

        // Both coroutines are started by name so that StopCoroutine with the same string can stop
        // them later; DetectTouchPosition keeps running for the life of the stage, including
        // across retries.
        StartCoroutine("NextRound");
        StartCoroutine("DetectTouchPosition");
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    /// <summary>
    /// Clearing m_isWrong reopens touch input, and ResetValue sets the round back to 0, so the next
    /// question is the fixed first one and the timer group animates in again.
    /// </summary>
    public void OnRetryButtonPointerDown()
    {
        m_isWrong = false;
        this.ResetValue();
        StartCoroutine("NextRound");
    }

    #region Fuction

    /// <summary>
    /// Polls touches once per frame at end of frame, skipping while a round's intro animation runs
    /// so a swipe is not judged against a prompt that is still changing.
    /// </summary>
    IEnumerator DetectTouchPosition()
    {
        while (true)
        {
            if (!m_isAnimation)
                MobileInput();

            yield return new WaitForEndOfFrame();
        }
    }

    /*
     * Editor and PC input
     */
    private void DeskopInput()
    {
        float mouseInputX = Input.GetAxis("Mouse X");
        float mouseInputY = Input.GetAxis("Mouse Y");

        if (mouseInputX != 0 || mouseInputY != 0)
        {
            if (m_isPass || m_isWrong)
                return;

            if (Input.GetMouseButton(0))
            {
                StartCoroutine("NextRound"); // 總是為正確的點擊方向
            }
        }
    }

    /*
     * Use finger SlideAction check answer.
     */
    private void MobileInput()
    {
        // Only single-finger gestures are judged; with two or more fingers down, nothing is read
        // that frame.
        if (Input.touchCount > 0 && !m_isPass && !m_isWrong)
        {
            if (Input.touchCount == 1)
            {
                if (!m_isWrong) // 按下後垂直滑動，也會判斷錯誤
                {
                    if (Input.touches[0].phase == TouchPhase.Began)
                    {
                        m_screenPos = Input.touches[0].position;
                    }
                    else if (Input.touches[0].phase == TouchPhase.Moved)
                    {
                        // A drag that drifts vertically beyond 30% of its start height counts as a
                        // wrong answer at once. Example: a touch starting at y = 400 fails above
                        // 520 or below 280; the band scales with start height, so a touch starting
                        // at y = 100 allows only 70 to 130.
                        if (Input.touches[0].position.y > m_screenPos.y * 1.3f ||
                            Input.touches[0].position.y < m_screenPos.y * 0.7f)
                        {
                            this.ShowAnswerWrong();
                        }
                    }
                }

                // 移動超過一定距離就視為滑動
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    Vector2 lastScreenPos = Input.touches[0].position;

                    // The release point is compared to the Began point; releases shorter than
                    // m_overDistance, or more vertical than horizontal, are ignored and the round
                    // keeps waiting.
                    if (Vector2.Distance(m_screenPos, lastScreenPos) >= m_overDistance)
                    {
                        // 用水平的滑動
                        if (Mathf.Abs(m_screenPos.x - lastScreenPos.x) > Mathf.Abs(m_screenPos.y - lastScreenPos.y))
                        {
                            // Correct direction per case: in the QuestionText1 cases the swipe
                            // must follow the arrow (right arrow, swipe right; left arrow, swipe
                            // left), and in the QuestionText2 cases it must go against it (right
                            // arrow, swipe left; left arrow, swipe right). A case of None matches
                            // no branch, so nothing is judged.
                            if (m_currentAccordingTo == AccordingArrowFaceTo.AccordingTheArrowAndArrowFaceRight)
                            {
                                if (m_screenPos.x > lastScreenPos.x) // 向左滑
                                    this.ShowAnswerWrong(); // 回答錯誤
                                else
                                    StartCoroutine("NextRound"); // 正確就是下一回合
                            }
                            else if (m_currentAccordingTo == AccordingArrowFaceTo.AccordingTheArrowAndArrowFaceLeft)
                            {
                                if (m_screenPos.x > lastScreenPos.x) // 向左滑
                                    StartCoroutine("NextRound"); // 正確就是下一回合
                                else
                                    this.ShowAnswerWrong(); // 回答錯誤
                            }
                            else if (m_currentAccordingTo == AccordingArrowFaceTo.NoAccordingTheArrowAndArrowFaceLeft)
                            {
                                if (m_screenPos.x > lastScreenPos.x) // 向左滑
                                    this.ShowAnswerWrong(); // 回答錯誤
                                else
                                    StartCoroutine("NextRound"); // 正確就是下一回合
                            }
                            else if (m_currentAccordingTo == AccordingArrowFaceTo.NoAccordingTheArrowAndArrowFaceRight)
                            {
                                if (m_screenPos.x > lastScreenPos.x) // 向左滑
                                    StartCoroutine("NextRound"); // 正確就是下一回合
                                else
                                    this.ShowAnswerWrong(); // 回答錯誤
                            }

                        }
                    }
                }
            }
        }
    }

    IEnumerator NextRound()
    {
        // Input is blocked and any earlier wrong state cleared first; the timer is stopped so it
        // does not run during the intro, and all prompt pieces are hidden before being
        // reconfigured.
        m_isAnimation = true;
        m_isWrong = false;

        this.StopCoroutine("TimeCountDown");
        m_questionInitialWordText.transform.localScale = Vector3.zero;
        m_questionText.gameObject.SetActive(false);
        m_arrowImage.transform.localScale = Vector3.zero;

        // Six rounds are shown (counter 0 to 5); the swipe that answers the sixth calls NextRound
        // with the counter at 6, which reports success instead of building a seventh question.
        if (m_currentRound >= 6)
        {
            this.AnswerRight();
            this.StopCoroutine("NextRound");
        }
        else
        {
            // The first round is fixed to the arrow-right case with QuestionText1, so every run
            // begins with the same question.
            if (m_currentRound == 0)
            {
                m_questionText.GetComponent<I2.Loc.Localize>().SetTerm("Stage123_QuestionText1");
                m_questionText.transform.localPosition = new Vector3(108, 700);
                m_questionInitialWordText.transform.localPosition = new Vector3(-387, 700);
                m_arrowImage.color = OGGameUtil.HexToColor("4EC43D");
                m_arrowImage.transform.localRotation = Quaternion.identity;

                m_currentAccordingTo = AccordingArrowFaceTo.AccordingTheArrowAndArrowFaceRight;
            }
            else
            {
                // The thresholds split 0 to 1000 into four quarters. Example: 612.4 is below 750
                // but at least 500, so the round uses the arrow-left case with QuestionText1.
                float randomNum = Random.Range(0f, 1000f);

                // 箭頭跟「右側」字相同，箭頭向右
                if (randomNum >= 750)
                {
                    m_questionText.GetComponent<I2.Loc.Localize>().SetTerm("Stage123_QuestionText1");
                    m_questionText.transform.localPosition = new Vector3(108, 700);
                    m_questionInitialWordText.transform.localPosition = new Vector3(-387, 700);
                    m_arrowImage.color = OGGameUtil.HexToColor("4EC43D");
                    m_arrowImage.transform.localRotation = Quaternion.identity;

                    m_currentAccordingTo = AccordingArrowFaceTo.AccordingTheArrowAndArrowFaceRight;
                }
                // 箭頭跟「右側」不相同，箭頭向左
                else if (randomNum >= 500)
                {
                    m_questionText.GetComponent<I2.Loc.Localize>().SetTerm("Stage123_QuestionText1");
                    m_questionText.transform.localPosition = new Vector3(108, 700);
                    m_questionInitialWordText.transform.localPosition = new Vector3(-387, 700);
                    m_arrowImage.transform.localRotation = Quaternion.identity;
                    // A 180-degree turn about the forward axis points the arrow left; the rotation
                    // is assigned outright, so the previous round's facing does not carry over.
                    m_arrowImage.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);
                    m_arrowImage.color = OGGameUtil.HexToColor("D34040");

                    m_currentAccordingTo = AccordingArrowFaceTo.AccordingTheArrowAndArrowFaceLeft;
                }
                // 箭頭跟「左側」字不相同，箭頭向右
                else if (randomNum >= 250)
                {
                    m_questionText.GetComponent<I2.Loc.Localize>().SetTerm("Stage123_QuestionText2");
                    m_questionText.transform.localPosition = new Vector3(108, 700);
                    // QuestionText2 cases place the initial word further left than QuestionText1
                    // cases (-508 versus -387).
                    m_questionInitialWordText.transform.localPosition = new Vector3(-508, 700);
                    m_arrowImage.transform.localRotation = Quaternion.identity;
                    m_arrowImage.color = OGGameUtil.HexToColor("4EC43D");

                    m_currentAccordingTo = AccordingArrowFaceTo.NoAccordingTheArrowAndArrowFaceRight;
                }
                // 箭頭跟「左側」不字相同，箭頭向左
                else
                {
                    m_questionText.GetComponent<I2.Loc.Localize>().SetTerm("Stage123_QuestionText2");
                    m_questionText.transform.localPosition = new Vector3(108, 700);
                    m_questionInitialWordText.transform.localPosition = new Vector3(-508, 700);
                    m_arrowImage.transform.localRotation = Quaternion.identity;
                    m_arrowImage.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);
                    m_arrowImage.color = OGGameUtil.HexToColor("D34040");

                    m_currentAccordingTo = AccordingArrowFaceTo.NoAccordingTheArrowAndArrowFaceLeft;
                }
            }

            // The reveal is staged 0.1 s apart: the question text appears, the initial word
            // bounces to 1.1 scale, the arrow scales in, then the word settles to normal size.
            yield return new WaitForSeconds(0.1f);

            m_questionText.gameObject.SetActive(true);
            LeanTween.scale(m_questionInitialWordText.gameObject, Vector3.one * 1.1f, 0.1f).setEase(LeanTweenType.easeOutBounce);

            yield return new WaitForSeconds(0.1f);

            LeanTween.scale(m_arrowImage.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutBounce);

            yield return new WaitForSeconds(0.1f);

            LeanTween.scale(m_questionInitialWordText.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutBounce);

            // Input reopens only after the reveal; on round 0 the timer group is refilled and
            // shown first, with a further 0.1 s wait before counting starts.
            m_isAnimation = false;

            if (m_currentRound == 0)
            {
                StartCoroutine("TimerGroupShowAnimation");

                yield return new WaitForSeconds(0.1f);
            }

            // Started by name after being stopped at the top of NextRound, so only one countdown
            // runs at a time; the counter is incremented only after the round is fully set up.
            StartCoroutine("TimeCountDown");

            m_currentRound++;
        }
    }

    IEnumerator TimeCountDown()
    {
        while (true)
        {
            if (!GM.GameMgr.IsPausing())
            {
                // The compound assignment subtracts this frame's time from m_timeLeft and feeds
                // the new value to TimeSpan; paused frames skip the subtraction, so paused time is
                // not counted.
                System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(m_timeLeft -= Time.deltaTime);

                // On expiry both labels show 00 and the loop exits into ShowAnswerWrong; this
                // happens only when no answer arrived in time, since NextRound and ShowAnswerWrong
                // stop this coroutine by name.
                if (m_timeLeft <= 0)
                {
                    m_timeText01.text = string.Format("{0:D2}", 0);
                    m_timeText02.text = string.Format("{0:D2}", 0);
                    break;
                }
                else
                {
                    m_timeText01.text = string.Format("{0:D2}", timeSpan.Seconds);
                    // The second label shows hundredths: milliseconds are padded to three digits
                    // and the last digit is dropped. Example: 12.345 s left shows 12 and 34.
                    m_timeText02.text = string.Format("{0:D3}", timeSpan.Milliseconds).Substring(0, 3);
                    m_timeText02.text = m_timeText02.text.Substring(0, m_timeText02.text.Length - 1);
                }
            }

            yield return new WaitForEndOfFrame();
        }

        this.ShowAnswerWrong();
    }

    /// <summary>
    /// Refills m_timeLeft and both labels, then bounces the timer group from zero to full scale
    /// over 0.2 s.
    /// </summary>
    IEnumerator TimerGroupShowAnimation()
    {
        m_timeLeft = m_maxLeftTime;
        m_timeText01.text = string.Format("{0:D2}", Mathf.FloorToInt(m_timeLeft));
        m_timeText02.text = string.Format("{0:D2}", 0);

        m_timeGroup.transform.localScale = Vector3.zero;
        LeanTween.scale(m_timeGroup, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBounce);
        yield return null;
    }

    // 箭頭答錯通用
    private void ShowAnswerWrong()
    {
        // Setting m_isWrong first shuts off MobileInput, and stopping the countdown keeps it from
        // reporting a second failure; the callback handed to AnswerWrong hides the timer, arrow
        // and question and scales the retry button in over 0.3 s.
        m_isWrong = true;
        this.StopCoroutine("TimeCountDown");

        this.AnswerWrong
        (
            delegate ()
            {
                m_timeGroup.transform.localScale = Vector3.zero;
                m_arrowImage.transform.localScale = Vector3.zero;
                m_questionText.gameObject.SetActive(false);
                m_questionInitialWordText.transform.localScale = Vector3.zero;

                LeanTween.scale(m_retryButton.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeInOutSine);
            }
        );
    }

    #endregion Fuction
}

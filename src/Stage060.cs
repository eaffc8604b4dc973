/*
 * Runs a tap-the-mouse stage. A mouse sprite runs across the screen at a random height, changing
 * direction each run, and the player must tap it only while it runs from right to left; there is
 * also one extra mouse on the explain text to tap. StartStage waits half a second, then starts
 * RandomMousePosition, and also starts a loop that flickers the legs. RandomMousePosition launches
 * a 1.3-second run and repeats until the mouse count is used up. The shared m_isFromLeft flag
 * picks the side of the next run and also tells OnMousePointerDown whether a tap counts.
 * m_canTouch allows one tap per run, and AnswerRight is called when m_totalCount, shared with the
 * text tap, reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage060 : BaseStage
{
    public GameObject m_mouseGroup;
    public GameObject m_leg01Group;
    public GameObject m_leg02Group;
    public Image m_mouseImage;
    public Image m_mouseOnTextImage;
    public Image m_alertFrameImage;
    public Text m_explainText;
    public Text m_counterText;

    /// <summary>
    /// Set once the text mouse has been tapped, so that tap counts only once.
    /// </summary>
    private bool m_isTextTouch;
    /// <summary>
    /// Opened when each run starts and closed by the first tap, so each run takes at most one tap.
    /// </summary>
    private bool m_canTouch;
    private bool m_isGamePass;
    /// <summary>
    /// RandomMousePosition reads this flag to choose the start side and then flips it. During a run
    /// it is therefore true exactly when the mouse started on the right and is heading left.
    /// </summary>
    private bool m_isFromLeft;

    /// <summary>
    /// Taps still needed to pass, shared by the text mouse and the running mice.
    /// </summary>
    private int m_totalCount;
    /// <summary>
    /// Runs that still need a successful tap; RandomMousePosition stops launching new runs once
    /// this reaches zero.
    /// </summary>
    private int m_mouseCount;

    public override void PrepareView()
    {
        // 設定是否需要通關動畫
        IsShowPassAnimation = true;

        m_isTextTouch = false;
        m_canTouch = false;
        m_isGamePass = false;
        m_isFromLeft = false;

        // Five taps in all: the four running mice counted by m_mouseCount plus the one on the
        // explain text.
        m_totalCount = 5;
        m_mouseCount = 4;
    }

    public override void StartStage()
    {
        base.StartStage();

        // Coroutines are started by name so that StopCoroutine with the same name can halt them,
        // and stopping first keeps only one instance of each running.
        StopCoroutine("StartAnimation");
        StartCoroutine("StartAnimation");

        StopCoroutine("MouseRunAnimation");
        StartCoroutine("MouseRunAnimation");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f)
            .setEase(LeanTweenType.easeInOutSine);
    }

    public void OnTextPointerDown(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isTextTouch || m_isGamePass)
        {
            return;
        }

        m_isTextTouch = true;
        m_mouseOnTextImage.gameObject.SetActive(false);

        // For example, before any mouse is caught this turns 5 into 4; the stage passes only after
        // the four running mice are caught as well.
        m_totalCount--;
        m_counterText.text = string.Format("{0}", m_totalCount);

        if (m_totalCount <= 0)
        {
            m_isGamePass = true;
            AnswerRight();
        }
    }

    public void OnMousePointerDown(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (!m_canTouch || m_isGamePass)
        {
            return;
        }

        m_canTouch = false;

        // m_isFromLeft is false during a left-to-right run, which is the wrong run to tap. The
        // mouse is frozen where it is, and the launch loop stays stopped until WrongAnimation
        // restarts it.
        if (!m_isFromLeft)
        {
            LeanTween.cancel(m_mouseGroup);

            StopCoroutine("RandomMousePosition");

            StopCoroutine("WrongAnimation");
            StartCoroutine("WrongAnimation");
        }
        else
        {
            // A correct tap uses up one running mouse and one of the total. The sprite and legs
            // are hidden, but the group's tween keeps moving.
            m_mouseCount--;
            m_totalCount--;
            StopCoroutine("MouseRunAnimation");
            m_mouseImage.gameObject.SetActive(false);
            m_leg01Group.SetActive(false);
            m_leg02Group.SetActive(false);
            m_counterText.text = string.Format("{0}", m_totalCount);

            if (m_totalCount <= 0)
            {
                m_isGamePass = true;
                AnswerRight();
            }
        }
    }

    private IEnumerator WrongAnimation()
    {
        AnswerWrong();

        // Because the flag is set here, the restarted loop takes its first branch and launches the
        // mouse from the left side.
        m_isFromLeft = true;
        m_alertFrameImage.gameObject.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        m_alertFrameImage.gameObject.SetActive(false);

        StartCoroutine("RandomMousePosition");
    }

    private IEnumerator MouseRunAnimation()
    {
        while (true)
        {
            m_leg01Group.SetActive(false);
            m_leg02Group.SetActive(true);

            yield return new WaitForSeconds(0.2f);

            m_leg01Group.SetActive(true);
            m_leg02Group.SetActive(false);

            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(0.5f);

        StartCoroutine("RandomMousePosition");
    }

    IEnumerator RandomMousePosition()
    {
        m_mouseGroup.SetActive(true);

        // Each run lasts 1.3 seconds and the loop waits the same time, so one run ends just as the
        // next one starts.
        float time = 1.3f;

        while (m_mouseCount > 0)
        {
            // While the game is paused no run is launched, but the loop still waits out the 1.3
            // seconds before checking again.
            if (!GameMgr.IsPausing())
            {
                m_mouseImage.gameObject.SetActive(true);
                m_leg01Group.SetActive(true);
                m_leg02Group.SetActive(true);

                m_canTouch = true;

                StopCoroutine("MouseRunAnimation");
                StartCoroutine("MouseRunAnimation");

                float scaleY = 0;

                if (m_mouseCount >= 0)
                {
                    if (m_isFromLeft)
                    {
                        m_isFromLeft = false;

                        // The random height also sets the size through GetScale. A run that starts
                        // on the left is turned 180 degrees about Y; a run that starts on the
                        // right is not.
                        scaleY = Random.Range(-550f, 500f);

                        m_mouseImage.transform.localScale = Vector3.one * GetScale(scaleY);
                        m_leg01Group.transform.localScale = Vector3.one * GetScale(scaleY);
                        m_leg02Group.transform.localScale = Vector3.one * GetScale(scaleY);

                        m_mouseGroup.transform.localPosition = new Vector3(-1200f, scaleY);

                        m_mouseImage.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
                        m_leg01Group.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
                        m_leg02Group.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);

                        LeanTween.moveLocalX(m_mouseGroup, 1200f, time)
                            .setEase(LeanTweenType.easeInOutSine);
                    }
                    else
                    {
                        m_isFromLeft = true;

                        scaleY = Random.Range(-550f, 500f);

                        m_mouseImage.transform.localScale = Vector3.one * GetScale(scaleY);
                        m_leg01Group.transform.localScale = Vector3.one * GetScale(scaleY);
                        m_leg02Group.transform.localScale = Vector3.one * GetScale(scaleY);

                        m_mouseGroup.transform.localPosition = new Vector3(1200f, scaleY);

                        m_mouseImage.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
                        m_leg01Group.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
                        m_leg02Group.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);

                        LeanTween.moveLocalX(m_mouseGroup, -1200f, time)
                            .setEase(LeanTweenType.easeInOutSine);
                    }
                }
            }

            yield return new WaitForSeconds(time);
        }
    }

    /// <summary>
    /// Maps a run height to a size in three bands, with larger sizes lower down. For example, -300
    /// gives 1.2, 0 gives 0.75 and 200 gives 0.5; a height exactly on a boundary belongs to the
    /// lower band.
    /// </summary>
    private float GetScale(float posY)
    {
        float scale = 0;
        if (posY <= -234f)
        {
            scale = 1.2f;
        }
        else if (posY <= 132f)
        {
            scale = 0.75f;
        }
        else
        {
            scale = 0.5f;
        }
        return scale;
    }
}

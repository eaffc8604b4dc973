/*
 * Runs a two-counter tapping stage. Taps on a button raise the first counter and taps on a panel
 * raise the second, each capped at 10, and the stage passes once both reach 10 in any order. A tap
 * on a counter that is already full plays a short shake on that counter's group through
 * FrameShakeAnimation. m_isPlaying blocks all input once the stage is passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage061 : BaseStage
{
    public Text m_explainText;
    public Text m_counterNumber01Text;
    public Text m_counterNumber02Text;
    public GameObject m_buttonGroup;
    public GameObject m_counter01Group;
    public GameObject m_counter02Group;

    private int m_answer01Index;
    private int m_answer02Index;

    /// <summary>
    /// Cleared on pass, so neither handler reacts afterwards.
    /// </summary>
    private bool m_isPlaying = true;

    public override void PrepareView()
    {
        // 設定是否需要通關動畫
        IsShowPassAnimation = true;

        m_isPlaying = true;

        m_answer01Index = 0;
        m_answer02Index = 0;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f)
            .setEase(LeanTweenType.easeInOutSine);
    }

    public void OnButtonPointerDown(UnityEngine.EventSystems.BaseEventData eventData)
    {
        if (!m_isPlaying)
        {
            return;
        }

        // At 10 the count stops rising and the tap only shakes the frame.
        if (m_answer01Index >= 10)
        {
            StopCoroutine("FrameShakeAnimation");
            StartCoroutine("FrameShakeAnimation", m_counter01Group);
        }
        else
        {
            m_answer01Index++;
            m_counterNumber01Text.text = string.Format("{0}", m_answer01Index);

            // Each handler checks both counters, so whichever counter reaches 10 last completes
            // the stage.
            if (m_answer01Index >= 10 && m_answer02Index >= 10)
            {
                m_isPlaying = false;
                AnswerRight();
            }
        }
    }

    public void OnPanelPointerDown(UnityEngine.EventSystems.BaseEventData eventData)
    {
        if (!m_isPlaying)
        {
            return;
        }

        if (m_answer02Index >= 10)
        {
            // Both counters use the same coroutine name, so this also stops a shake still running
            // on the other counter.
            StopCoroutine("FrameShakeAnimation");
            StartCoroutine("FrameShakeAnimation", m_counter02Group);
        }
        else
        {
            // The second counter's group is shown on its first tap.
            m_counter02Group.SetActive(true);
            m_answer02Index++;
            m_counterNumber02Text.text = string.Format("{0}", m_answer02Index);

            if (m_answer01Index >= 10 && m_answer02Index >= 10)
            {
                m_isPlaying = false;
                AnswerRight();
            }
        }
    }

    IEnumerator FrameShakeAnimation(GameObject target)
    {
        LeanTween.cancel(target);

        // An object whose name contains Counter 02 rests turned 180 degrees about Z, so its shake
        // starts from that pose and returns to it instead of the identity rotation.
        if (target.name.Contains("Counter 02"))
        {
            target.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.forward);
        }
        else
        {
            target.transform.localRotation = Quaternion.identity;
        }

        float time = 0.1f;

        // The shake is three 0.1-second swings of +20, -20 and +20 degrees about the back axis,
        // each awaited before the next, followed by a snap back to the rest pose.
        LeanTween.rotateAround(target, Vector3.back, 20, time).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(time);

        LeanTween.rotateAround(target, Vector3.back, -20, time).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(time);

        LeanTween.rotateAround(target, Vector3.back, 20, time).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(time);

        if (target.name.Contains("Counter 02"))
        {
            target.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.forward);
        }
        else
        {
            target.transform.localRotation = Quaternion.identity;
        }
    }
}

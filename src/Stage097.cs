/*
 * Holding a press on the pig starts two coroutines: PigAnimation pulses the pig while making it
 * grow, and CounterDown fills m_pigHead02Image. After 3 s of unbroken holding, CounterDown swaps
 * the head images, hides the Z texts, fades in an exclamation mark and calls AnswerRight 1.5 s
 * later. Releasing before that stops both coroutines and clears the fill and the timer. Sleep runs
 * from StartStage and loops the Z-text fade until the pass. m_isPassGame then makes both pointer
 * handlers do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage097 : BaseStage
{
    public Text m_explainText;

    public Image m_pigImage;
    public Image m_exclamationMarkImage;
    public Image m_pigHead01Image;
    public Image m_pigHead02Image;
    public Image m_pigHead03Image;

    public GameObject ZText1;
    public GameObject ZText2;
    public GameObject ZText3;

    /// <summary>
    /// Guards against starting PigAnimation and CounterDown a second time while a hold is already
    /// running; OnPigFacePointerUp clears it.
    /// </summary>
    bool m_isStartCounterDown = false;

    bool m_isPassGame = false;

    float m_startTime = 0;

    /// <summary>
    /// Net count of presses minus releases on the pig face.
    /// </summary>
    int m_fingerCounter = 0;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        m_isStartCounterDown = false;
        m_isPassGame = false;
    }

    public override void StartStage()
    {
        base.StartStage();

        StartCoroutine("Sleep");
        m_isStartCounterDown = false;
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1.0f, 0.5f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnPigFacePointerDown()
    {
        if (m_isPassGame)
        {
            return;
        }

        m_fingerCounter++;

        // Cancelling the running tween and snapping the scale back to one lets each new press
        // restart the squeeze from full size. PigAnimation then reads this reset scale as its
        // base.
        LeanTween.cancel(m_pigImage.gameObject);
        m_pigImage.transform.localScale = Vector3.one;

        LeanTween.scale(m_pigImage.gameObject, Vector3.one * 0.98f, 0.1f).setEase(LeanTweenType.easeInOutSine);

        if (m_fingerCounter >= 1 && m_isStartCounterDown == false)
        {
            m_isStartCounterDown = true;
            StartCoroutine("PigAnimation");
            StartCoroutine("CounterDown");
        }
    }

    public void OnPigFacePointerUp()
    {
        if (m_isPassGame)
        {
            return;
        }

        m_fingerCounter--;

        LeanTween.cancel(m_pigImage.gameObject);
        m_pigImage.transform.localScale = Vector3.one;

        // Every release ends the hold, even if another press is still counted. The next press
        // starts the 3 s timer again from zero.
        m_isStartCounterDown = false;

        m_pigHead02Image.fillAmount = 0;
        m_startTime = 0;

        StopCoroutine("PigAnimation");
        StopCoroutine("CounterDown");
    }

    private IEnumerator PigAnimation()
    {
        Vector3 pigScaleSize = m_pigImage.transform.localScale;
        float scale = 1f;

        while (true)
        {
            LeanTween.scale(m_pigImage.gameObject, pigScaleSize * 0.98f, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);

            LeanTween.scale(m_pigImage.gameObject, pigScaleSize, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);

            LeanTween.scale(m_pigImage.gameObject, pigScaleSize * 0.98f, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);

            LeanTween.scale(m_pigImage.gameObject, pigScaleSize, 0.1f).setEase(LeanTweenType.easeInOutSine);

            scale += 0.03f;
            // Each cycle moves the base size halfway toward size × scale, so it grows by a factor
            // of (1 + scale) / 2: ×1.015 after the first cycle and ×1.03 after the second,
            // compounding. One cycle lasts 0.6 s.
            pigScaleSize = (pigScaleSize * 0.5f) + ((pigScaleSize * scale) * 0.5f);
            yield return new WaitForSeconds(0.3f);
        }
    }

    private IEnumerator CounterDown()
    {
        m_startTime = Time.time;

        while (true)
        {
            float diffTime = Time.time - m_startTime;

            // The fill grows per fixed step and not by elapsed time. Only diffTime decides the
            // pass, so the fill can reach 1 before or after the 3 s mark.
            m_pigHead02Image.fillAmount += 0.0075f;

            if (diffTime >= 3f)
            {
                // When the coroutine stops itself here, the rest of this block still runs. The
                // coroutine then ends at its next yield, so the pass runs only once.
                StopCoroutine("CounterDown");
                StopCoroutine("PigAnimation");
                StopCoroutine("Sleep");

                ZText1.SetActive(false);
                ZText2.SetActive(false);
                ZText3.SetActive(false);

                m_pigHead01Image.gameObject.SetActive(false);
                m_pigHead02Image.gameObject.SetActive(false);
                m_pigHead03Image.gameObject.SetActive(true);

                m_exclamationMarkImage.gameObject.SetActive(true);
                LeanTween.alpha(m_exclamationMarkImage.rectTransform, 0, 2f).setEase(LeanTweenType.easeInOutSine);

                // Set before the delayed AnswerRight so that a release during the 1.5 s wait is
                // ignored and cannot reset the stage.
                m_isPassGame = true;
                LeanTween.delayedCall(1.5f, () =>
                {
                    AnswerRight();
                });
            }

            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator Sleep()
    {
        // One loop staggers the Z texts 0.3 s apart: Z1 fades in, then Z2, then Z1 fades out as Z3
        // fades in, then Z2 and Z3 fade out. After a 1.2 s pause, the loop repeats every 2.4 s.
        float time1 = 0.6f;
        float time2 = 0.3f;

        while (true)
        {
            LeanTween.textAlpha(ZText1.GetComponent<RectTransform>(), 1f, time1);
            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(ZText2.GetComponent<RectTransform>(), 1f, time1);
            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(ZText1.GetComponent<RectTransform>(), 0, time2);

            LeanTween.textAlpha(ZText3.GetComponent<RectTransform>(), 1f, time1);
            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(ZText2.GetComponent<RectTransform>(), 0, time2);
            yield return new WaitForSeconds(time2);

            LeanTween.textAlpha(ZText3.GetComponent<RectTransform>(), 0, time2);
            yield return new WaitForSeconds(time1 * 2f);
        }
    }
}

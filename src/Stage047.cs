/*
 * Runs a shake stage. StartStage starts a bobbing animation on the gray heart and a per-frame
 * detector that adds up time spent shaking. After more than half a second of shaking, both loops
 * stop. The pass animation then swaps in a beating red heart, fades in the explanation and reports
 * a right answer two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage047 : BaseStage
{
    public Image m_grayHeartImage;
    public Image m_redHeartImage;
    public Text m_explainText;

    /// <summary>
    /// Seconds of frames with strong acceleration. Only PrepareView resets it, so separate short
    /// bursts add up.
    /// </summary>
    private float m_shakeCount;

    public override void PrepareView()
    {
        m_shakeCount = 0;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
        StartCoroutine("ShakeGrayHeart");
    }

    IEnumerator ShakeGrayHeart()
    {
        float time = 0.05f;
        while (true) {
            LeanTween.moveLocalY(m_grayHeartImage.gameObject, m_grayHeartImage.transform.localPosition.y + 15, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.moveLocalY(m_grayHeartImage.gameObject, m_grayHeartImage.transform.localPosition.y - 15, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
        }
    }

    IEnumerator DetectDirection()
    {
       
        // The view and game-over state are checked once before the loop; if either check fails
        // here, the coroutine ends and no shake is ever detected.
        if (m_view.activeSelf && !IsGameOver) {
            while (true) {
                if (m_view.activeSelf && !IsGameOver && Input.acceleration.magnitude > 1.3f) {
                    // Example: at 60 frames per second each strong frame adds about 0.0167, so
                    // roughly 31 such frames pass the 0.5 threshold.
                    m_shakeCount += Time.deltaTime;
                    Singleton<OGAudioMgr>.Instance.PlaySfx(GameMgr.Audios.BtnClickSFX);
                }
                if (m_shakeCount > 0.5f) {
                    StopCoroutine("DetectDirection");
                    StopCoroutine("ShakeGrayHeart");
                    StopCoroutine("DelayPassAnimation");
                    StartCoroutine("DelayPassAnimation");
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    IEnumerator HeartBeatAnimation()
    {
        // One cycle is two pulses to 1.1 scale and back, at 0.1 s per step, plus a 0.5 s rest: 0.9
        // s in all.
        float time = 0.1f;
        while (true)
        {
            LeanTween.scale(m_redHeartImage.gameObject, Vector3.one * 1.1f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.scale(m_redHeartImage.gameObject, Vector3.one * 1f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.scale(m_redHeartImage.gameObject, Vector3.one * 1.1f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.scale(m_redHeartImage.gameObject, Vector3.one * 1f, time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time + 0.5f);
        }
    }

    IEnumerator DelayPassAnimation()
    {
        float time = 2f;
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
        m_grayHeartImage.gameObject.SetActive(false);
        m_redHeartImage.gameObject.SetActive(true);
        StopCoroutine("HeartBeatAnimation");
        StartCoroutine("HeartBeatAnimation");
        yield return new WaitForSeconds(time);
        AnswerRight();
    }
}

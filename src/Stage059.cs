/*
 * Passes when the device is turned until accelerometer z reaches 0.6, meaning the screen faces
 * toward the ground, then shows the fly and reports a right answer. Tapping the swatter only plays
 * a press animation. DetectDirection first checks whether the view is active and the game is not
 * over. If not, the coroutine ends without polling; otherwise it loops every frame until the tilt
 * condition holds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Stage059 : BaseStage
{
    public Image m_flyImage;
    public Image m_flySwatterImage;
    public Text m_explainText;
    private bool m_isUpsideDown;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_isUpsideDown = false;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnFlySwatterPointerDown()
    {
        StopCoroutine("FlySwatterAnimation");
        StartCoroutine("FlySwatterAnimation");
    }

    IEnumerator FlySwatterAnimation()
    {
        LeanTween.cancel(m_flySwatterImage.gameObject);
        // The scale is reset and one frame passes before the squeeze, so a new tap restarts the
        // press from full size.
        m_flySwatterImage.transform.localScale = Vector3.one;
        yield return new WaitForEndOfFrame();
        LeanTween.scale(m_flySwatterImage.gameObject, Vector3.one * 0.95f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(m_flySwatterImage.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutSine);
    }

    IEnumerator DetectDirection()
    {
        float detectZValue = 0.6f;
        if (m_view.activeSelf && !IsGameOver)
        {
            while (true)
            {
                // m_isUpsideDown is recomputed every frame, so it is true only while the condition
                // holds in that same frame.
                if (m_view.activeSelf && !IsGameOver && Input.acceleration.z >= detectZValue)
                {
                    m_isUpsideDown = true;
                }
                else 
                {
                    m_isUpsideDown = false;
                }
                if(m_isUpsideDown)
                {
                    StopCoroutine("DetectDirection");
                    m_flyImage.gameObject.SetActive(true);
                    AnswerRight();
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }
}

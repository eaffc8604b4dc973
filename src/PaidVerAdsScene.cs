/*
 * Plays a staged intro for a paid-version promotion screen, then waits for the player to open the
 * store link or close the screen. Enabling the view hides the banner, makes the backdrop and
 * content children transparent, and shifts the icon and title offscreen. It then starts ShowAds,
 * which fades and slides them back and chains into JumpPlayBtnAnimation. The isPlayingAni flag is
 * shared between these coroutines and the button handlers, so both buttons ignore presses until
 * the intro ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PaidVerAdsScene : BaseScene
{
    public GameObject m_bgImage;
    public GameObject m_iconImage;
    public GameObject m_titleImage;
    public GameObject m_contentGroup;
    public GameObject m_playImage;
    public GameObject m_closeImage;
    
    /// <summary>
    /// Set true before the intro starts and cleared only once the close button appears, about 5.2
    /// seconds later (0.5 + 1.0 + 1.0 + 2.7).
    /// </summary>
    private bool isPlayingAni = false;

    protected override void OnViewEnable()
    {
        OG.AdMgr.HideBanner();

        m_bgImage.SetActive(true);
        m_iconImage.SetActive(true);
        m_titleImage.SetActive(true);
        m_contentGroup.SetActive(true);
        m_playImage.SetActive(false);
        m_closeImage.SetActive(false);

        // init content setting
        m_bgImage.GetComponent<Image>().color = Color.white - Color.black;
        // Pushed 1500 units up so ShowAds can slide it back down by the same 1500 to its authored
        // position.
        m_iconImage.GetComponent<RectTransform>().anchoredPosition += Vector2.up * 1500f;
        m_titleImage.GetComponent<RectTransform>().anchoredPosition += Vector2.up * 1500f;

        for (int i = 0; i < m_contentGroup.transform.childCount; i++)
        {
            // Children without an Image are treated as Text; a child with neither would throw
            // here.
            if (m_contentGroup.transform.GetChild(i).GetComponent<Image>() != null)
            {
                m_contentGroup.transform.GetChild(i).GetComponent<Image>().color = Color.white - Color.black;
            }
            else
            {
                m_contentGroup.transform.GetChild(i).GetComponent<Text>().color = Color.white - Color.black;
            }

            if (m_contentGroup.transform.GetChild(i).name == "No Ads Text")
            {
                // Only x changes, 154 for this language and 160 otherwise; y is kept.
                if (I2.Loc.LocalizationManager.CurrentLanguage == "ChineseTraditional")
                {
                    m_contentGroup.transform.GetChild(i).transform.localPosition = new Vector3(154f, m_contentGroup.transform.GetChild(i).transform.localPosition.y);
                }
                else
                {
                    m_contentGroup.transform.GetChild(i).transform.localPosition = new Vector3(160f, m_contentGroup.transform.GetChild(i).transform.localPosition.y);
                }
            }
        }

        isPlayingAni = true;
        // Started by name; OnViewDisable stops every coroutine on this component.
        StartCoroutine("ShowAds");

        OG.AnalyticsDmz.PaidAdsSceneEvent("Show");
    }

    protected override void OnViewDisable()
    {
        // Mirrors the HideBanner call made when the view is enabled.
        OG.EngineDmz.ShowBanner();

        // Needed because JumpPlayBtnAnimation never ends on its own.
        StopAllCoroutines();
    }

    public void OnCloseBtnDown()
    {
        if (isPlayingAni) { return; }
        GM.GameMgr.ClosePaidAdScene();
    }

    public void OnPlayNowBtnDown()
    {
        if (isPlayingAni) { return; }
        Application.OpenURL("https://itunes.apple.com/app/id0000000000");
        OG.AnalyticsDmz.PaidAdsSceneEvent("Click");

        GM.GameMgr.ClosePaidAdScene();
    }

    private IEnumerator ShowAds()
    {
        float time = .5f;

        LeanTween.alpha(m_bgImage.GetComponent<RectTransform>(), 1f, time);
        yield return new WaitForSeconds(time);
        // Targets the current y minus 1500, undoing the offset from OnViewEnable.
        LeanTween.moveY(m_iconImage.GetComponent<RectTransform>(), m_iconImage.GetComponent<RectTransform>().anchoredPosition.y - 1500f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveY(m_titleImage.GetComponent<RectTransform>(), m_titleImage.GetComponent<RectTransform>().anchoredPosition.y - 1500f, time).setEase(LeanTweenType.easeInOutSine);
        // Waits twice the tween length, leaving half a second of stillness after the slide.
        yield return new WaitForSeconds(time * 2f);

        // Fades in every child of the content group, which the setup step made transparent.
        for (int i = 0; i < m_contentGroup.transform.childCount; i++)
        {
            if (m_contentGroup.transform.GetChild(i).GetComponent<Image>() != null)
            {
                LeanTween.alpha(m_contentGroup.transform.GetChild(i).GetComponent<RectTransform>(), 1f, time);
            }
            else
            {
                LeanTween.textAlpha(m_contentGroup.transform.GetChild(i).GetComponent<RectTransform>(), 1f, time);
            }
        }
        yield return new WaitForSeconds(time * 2f);
        StartCoroutine("JumpPlayBtnAnimation");
    }

    private IEnumerator JumpPlayBtnAnimation()
    {
        float time = .2f;
        m_playImage.SetActive(true);
        m_playImage.GetComponent<RectTransform>().localScale = Vector3.zero;
        // Grows from zero to full size over 0.4 seconds with an overshoot ease.
        LeanTween.scale(m_playImage, Vector3.one * 1f, time * 2f).setEase(LeanTweenType.easeOutBack);
        // 2.7 seconds pass before the close button shows and input unlocks.
        yield return new WaitForSeconds(2.5f + time);
        m_closeImage.SetActive(true);
        isPlayingAni = false;

        // Each pass pulses to 1.1 twice, then rests; one cycle lasts 0.2 + 0.2 + 0.2 + 2.7 = 3.3
        // seconds.
        while (true)
        {
            LeanTween.scale(m_playImage, Vector3.one * 1.1f, time).setEase(LeanTweenType.easeOutBack);
            yield return new WaitForSeconds(time);
            LeanTween.scale(m_playImage, Vector3.one * 1f, time).setEase(LeanTweenType.easeOutBack);
            yield return new WaitForSeconds(time);
            LeanTween.scale(m_playImage, Vector3.one * 1.1f, time).setEase(LeanTweenType.easeOutBack);
            yield return new WaitForSeconds(time);
            LeanTween.scale(m_playImage, Vector3.one * 1f, time).setEase(LeanTweenType.easeOutBack);
            yield return new WaitForSeconds(2.5f + time);
        }
    }
}

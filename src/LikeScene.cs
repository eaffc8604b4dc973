/*
 * Shows an animated like prompt for the current stage, but only when the remote stage entry
 * matching this stage's sku has a non-empty likeUrl. Enabling the view starts ShowLikeButton,
 * which animates the button in, then starts the looping ShakeLikeButton and ChangeText coroutines,
 * fades in the close button and later advances on its own. Tapping the button stops every
 * coroutine and opens the URL. The return from the browser then raises a thank-you alert that
 * advances the game and grants coins. Disabling the view cancels the tweens and coroutines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// LikeScene MonoBehaviour
/// </summary>
public class LikeScene : BaseScene
{
    #region Define members

    public GameObject m_likeButton;
    public GameObject m_likePanel;
    public GameObject m_likeText;
    public GameObject m_closeButton;

    /// <summary>
    /// Passed to GM.StageData.Get to find the sku matched against the remote data, and also sent to
    /// analytics.
    /// </summary>
    public int stageNum = 0;

    #endregion

    #region BaseScene

    protected override void OnViewEnable()
    {
        // Hidden and reset first, so a stage with no remote entry or URL leaves the prompt
        // invisible.
        m_likeButton.SetActive(false);
        m_likePanel.SetActive(false);

        m_likeText.GetComponent<Text>().text = ScriptLocalization.Get("Like_likeText1");

        var stage = OG.Remote.Config.StageRemoteData.Find(x => x.sku == GM.StageData.Get(stageNum).sku);
        if (stage == null)
            return;
        var likeUrl = stage.likeUrl;
        if (String.IsNullOrEmpty(likeUrl))
            return;
        // Clears any earlier intro before restarting it, so enabling the view again does not run
        // two sequences at once; StartCoroutine by string needs the exact method name.
        LeanTween.cancel(m_likeButton);
        StopAllCoroutines();
        StartCoroutine("ShowLikeButton");

        OG.AnalyticsDmz.LogAlternativeSolutionBtnShowEvent(stageNum);
    }

    protected override void OnViewDisable()
    {
        LeanTween.cancel(m_likeButton);
        LeanTween.cancel(m_likePanel);
        LeanTween.cancel(m_likeText);

        StopAllCoroutines();
    }

    /// <summary>
    /// Timeline: four 0.25 s steps (1 s), a 1 s wait, then 5 s, so GoToNextStage runs about 7 s
    /// after start unless OnLikeButtonDown stops coroutines first.
    /// </summary>
    IEnumerator<WaitForSeconds> ShowLikeButton()
    {
        var time = 0.25f;

        m_likeButton.SetActive(true);
        m_likePanel.SetActive(true);

        // Subtracting Color.black (0,0,0,1) keeps a text's RGB and drops its alpha by 1, making
        // opaque text invisible; images are set fully clear instead.
        foreach (var image in m_likePanel.GetComponentsInChildren<Image>())
            image.color = Color.clear;
        foreach (var text in m_likePanel.GetComponentsInChildren<Text>())
            text.color -= Color.black;

        foreach (var image in m_closeButton.GetComponentsInChildren<Image>())
            image.color = Color.clear;
        foreach (var text in m_closeButton.GetComponentsInChildren<Text>())
            text.color -= Color.black;

        var initPos = m_likeButton.GetComponent<RectTransform>().anchoredPosition;
        // Starts 1000 right and 500 below its rest spot at zero scale, with raycasts off so it
        // cannot be tapped mid-animation.
        m_likeButton.GetComponent<RectTransform>().anchoredPosition = initPos + new Vector2(1000, -500);
        m_likeButton.GetComponent<Image>().raycastTarget = false;
        m_likeButton.transform.localScale = Vector3.zero;

        // Rises to 500 above rest while growing to 2x, then 4x, then returns to initPos at 1.8x,
        // which is its final resting scale.
        LeanTween.move(m_likeButton.GetComponent<RectTransform>(), initPos + new Vector2(0, 500), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(m_likeButton, Vector3.one * 2, time).setEase(LeanTweenType.easeInBack);

        yield return new WaitForSeconds(time);

        LeanTween.scale(m_likeButton, Vector3.one * 4, time).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(time);

        LeanTween.move(m_likeButton.GetComponent<RectTransform>(), initPos, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(m_likeButton, Vector3.one * 1.8f, time).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(time);

        // Panel stops at 0.75 alpha and the text becomes fully opaque.
        LeanTween.alpha(m_likePanel.GetComponent<RectTransform>(), 0.75f, time);
        LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 1, time);

        yield return new WaitForSeconds(time);

        // Tapping is enabled only once the 1 s intro has ended.
        m_likeButton.GetComponent<Image>().raycastTarget = true;
        StartCoroutine("ShakeLikeButton");
        StartCoroutine("ChangeText");

        yield return new WaitForSeconds(1);

        foreach (var image in m_closeButton.GetComponentsInChildren<Image>())
            LeanTween.alpha(image.GetComponent<RectTransform>(), 0.75f, time);
        foreach (var text in m_closeButton.GetComponentsInChildren<Text>())
            LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1, time);

        // The close button fades in at about 2 s; the scene advances 5 s later.
        yield return new WaitForSeconds(5);

        GoToNextStage();
    }

    /// <summary>
    /// Each cycle is three 0.1 s rotations and a 0.5 s rest (0.8 s), repeating until coroutines are
    /// stopped.
    /// </summary>
    IEnumerator<WaitForSeconds> ShakeLikeButton()
    {
        while (true)
        {
            LeanTween.rotate(m_likeButton.GetComponent<RectTransform>(), -10, 0.1f);

            yield return new WaitForSeconds(0.1f);

            LeanTween.rotate(m_likeButton.GetComponent<RectTransform>(), 20, 0.1f);

            yield return new WaitForSeconds(0.1f);

            LeanTween.rotate(m_likeButton.GetComponent<RectTransform>(), -10, 0.1f);

            yield return new WaitForSeconds(0.1f);

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// After 1 s, alternates the reward text and the first text; each half is a 0.2 s fade-out,
    /// then a 1.2 s wait during the fade-in, so 2.8 s per cycle.
    /// </summary>
    IEnumerator<WaitForSeconds> ChangeText()
    {
        yield return new WaitForSeconds(1);

        while (true)
        {
            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 0, 0.2f);

            yield return new WaitForSeconds(0.2f);

            // Inserts the remote coin value into the localized format string.
            m_likeText.GetComponent<Text>().text = string.Format(ScriptLocalization.Get("Like_likeText2"), OG.Remote.Config.FacebookLikeUsStageCoinValue);
            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 1, 0.2f);

            yield return new WaitForSeconds(1.2f);

            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 0, 0.2f);

            yield return new WaitForSeconds(0.2f);

            m_likeText.GetComponent<Text>().text = ScriptLocalization.Get("Like_likeText1");
            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 1, 0.2f);

            yield return new WaitForSeconds(1.2f);
        }
    }

    #endregion


    #region Events

    public void OnCloseButtonDown()
    {
        GoToNextStage();
    }

    /// <summary>
    /// Stopping coroutines cancels the 7 s auto-advance and both loops; tweens already running
    /// still finish.
    /// </summary>
    public void OnLikeButtonDown()
    {
        StopAllCoroutines();

        var stage = OG.Remote.Config.StageRemoteData.Find(x => x.sku == GM.StageData.Get(stageNum).sku);
        if (stage == null)
            return;
        var likeUrl = stage.likeUrl;
        if (String.IsNullOrEmpty(likeUrl))
            return;
        
        OG.AnalyticsDmz.LogAlternativeSolutionBtnClickEvent(stageNum);

        // Subscribed before the URL opens so the return from the browser is caught;
        // OnOpenUrlComplete removes itself, and any earlier subscription is removed first so only
        // one remains.
        GM.GameMgr.onApplicationPauseComplete -= OnOpenUrlComplete;
        GM.GameMgr.onApplicationPauseComplete += OnOpenUrlComplete;
        // The explanatory alert appears once per saved game data; the flag is saved before the
        // user answers, and any button opens the URL.
        if (!OG.Datastore.GameDb.hasShownFacebookLikeAlertInStage)
        {
            OG.Datastore.GameDb.hasShownFacebookLikeAlertInStage = true;

            OG.NativeHelper.ShowAlert(
                ScriptLocalization.Get("Alert_LikeThisQuestionTitleText"),
                ScriptLocalization.Get("Alert_LikeThisQuestionMessageText"),
                ScriptLocalization.Get("Alert_OpenFacebookPageButtonText"),
                (btnIdx) =>
                {
                    Application.OpenURL(likeUrl);
                }
                );
            OG.Datastore.SaveGameDbToDisk();
        }
        else
        {
            Application.OpenURL(likeUrl);
        }
    }

    /// <summary>
    /// Unsubscribes first, so later pauses do not raise the thank-you alert again; coins are
    /// granted only after its button is pressed.
    /// </summary>
    void OnOpenUrlComplete()
    {
        GM.GameMgr.onApplicationPauseComplete -= OnOpenUrlComplete;
        OG.NativeHelper.ShowAlert(
            ScriptLocalization.Get("Alert_FBLikeThankTitleText"),
            String.Format(ScriptLocalization.Get("Alert_PushRegistThankMessageText"), OG.Remote.Config.FacebookLikeUsStageCoinValue),
            ScriptLocalization.Get("Alert_OkButtonText"),
            (btnIdx) =>
            {
                GoToNextStage();
                GM.GameMgr.EarnCoins("FacebookLikeUsStage");
            }
            );
    }

    void GoToNextStage()
    {
        // Past the last stage (e.g. TotalStageNum 100, CurStageNum 101) shows the ending alert; at
        // 100 or below it returns to the menu and starts the next stage.
        if (GM.GameMgr.CurStageNum > GM.StageData.TotalStageNum)
        {
            GM.SceneMgr.GetScene<StageScene>().ShowGameEndingAlert();
        }
        else
        {
            GM.GameMgr.GoToMenuScene();
            GM.SceneMgr.GetScene<MenuScene>().MenuGoToNextStage();
        }
    }

    #endregion
}

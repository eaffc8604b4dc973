/*
 * The game-over screen offers the player one way to revive and runs its fade and scale animations.
 * On enable, PrepareView hides every graphic and picks one revive route: a Facebook login reward,
 * a rewarded video, or paying coins. ShowFailScene then fades the screen in and staggers the
 * heart, text and button tweens. OnYesBtnClick re-runs the same route choice, so the click
 * normally matches what was shown. Every exit path fades the canvas out first. A revive ends in
 * GameMgr.Revive, while No or Back goes to the menu and calls MenuRewind there.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using I2.Loc;
using com.rentelor;

public class FailScene : BaseScene
{
    public Text TitleText;
    public Text MotivationalWordsText;
    public GameObject RedHeartImage;
    public GameObject ReviveText;
    public GameObject YesBtn;
    public GameObject NoBtn;
    public GameObject WatchVideoText;
    public GameObject Rewind3Text;
    public Text CostCoinText;
    public GameObject FBLogInText;

    /// <summary>
    /// The Facebook route is offered only when the death counter is a multiple of this value. With
    /// 20, deaths 20 and 40 qualify and 41 does not. A counter of 0 also qualifies.
    /// </summary>
    private int numOfShowFBLoginEveryStage = 20;

    protected override void OnViewEnable()
    {
        PrepareView();
        ShowFailScene();

        // The game is paused after the animation coroutine starts, and OnViewDisable resumes it.
        GameMgr.Pause();
    }

    protected override void OnViewDisable()
    {
        GameMgr.Resume();
        // Removing the handler here stops a video that finishes after the screen has closed from
        // triggering a revive.
        AdMgr.OnVideoComplete -= OnFailVideoComplete;
    }

    public FailScene() { }

    // ======================================== 
    // 
    // METHODS
    // 
    // ========================================

    public void PrepareView()
    {
        RedHeartImage.GetComponent<Image>().color = Color.white;
        // White minus black gives (1,1,1,0), which is white with zero alpha. The revive text
        // starts invisible and is tweened to alpha 1 later.
        ReviveText.GetComponent<Text>().color = Color.white - Color.black;

        YesBtn.SetActive(false);
        NoBtn.SetActive(false);

        // The buttons start at 0.8 scale so the show animation can grow them to 1.1 and settle
        // them at 1.
        YesBtn.GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
        NoBtn.GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
        YesBtn.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
        YesBtn.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 182, 7, 255);

        // These option labels start with zero colour alpha. The canvas fade-in alone leaves them
        // invisible until their own tweens raise the alpha.
        WatchVideoText.GetComponent<Text>().color = new Color32(255, 182, 7, 0);
        WatchVideoText.transform.GetChild(0).GetComponent<Image>().color = Color.white - Color.black;
        Rewind3Text.GetComponent<Text>().color = Color.white - Color.black;
        Rewind3Text.transform.GetChild(0).GetComponent<Image>().color = Color.white - Color.black;

        CostCoinText.text = string.Format(ScriptLocalization.Get("Fail_CostCoinsText"), GameMgr.testingVariable.ReviveCostCoinsValue);
        CostCoinText.color = new Color32(255, 182, 7, 0);
        CostCoinText.transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 182, 7, 0);
        FBLogInText.GetComponent<Text>().color = new Color32(143, 179, 255, 0);
        FBLogInText.transform.GetChild(0).GetComponent<Image>().color = Color.white - Color.black;

        WatchVideoText.SetActive(false);
        CostCoinText.gameObject.SetActive(false);
        FBLogInText.gameObject.SetActive(false);

        // The rewind count comes from remote config only above stage 15. At stage 15 or below the
        // text always shows 3.
        Rewind3Text.GetComponent<Text>().text = string.Format(I2.Loc.ScriptLocalization.Get("Fail_Rewind3Text1"), GameMgr.CurStageNum > 15 ? OG.Remote.Config.RewindStageNumAfter15Stage : 3);

        SetMotivationText();

        GameMgr.ReloadVideoCount();

        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Branch order is Facebook, then video, then coins. OnYesBtnClick repeats this order.
            // If the video or its quota changes between showing and clicking, the click falls
            // through to the coin revive even though the video label was shown.
            if(!Datastore.GameDb.hasFacebookLogInGetCoins && (Datastore.GameDb.numOfDie % numOfShowFBLoginEveryStage == 0))
            {
                AnalyticsDmz.LogFailSceneReviveEvent("Show", "FBLoginRevive");
                FBLogInText.gameObject.SetActive(true);
                // When the Facebook route is shown, the Yes button is recoloured from the default
                // orange to blue to match its label.
                YesBtn.GetComponent<Image>().color = new Color32(143, 179, 255, 255);
                YesBtn.transform.GetChild(0).GetComponent<Text>().color = new Color32(143, 179, 255, 255);
            }
            else if ((AdMgr.HasVideo()) && (Datastore.GameDb.videoDailyQuatus > 0))
            {
                AnalyticsDmz.LogFailSceneReviveEvent("Show", "VideoRevive");
                WatchVideoText.SetActive(true);
            }
            else
            {
                AnalyticsDmz.LogFailSceneReviveEvent("Show", "CoinRevive");
                CostCoinText.gameObject.SetActive(true);
            }      
        }
        else
        {
            AnalyticsDmz.LogFailSceneReviveEvent("Show", "CoinRevive");
            CostCoinText.gameObject.SetActive(true);            
        }

        // Setting every CanvasRenderer alpha to 0 hides the whole canvas. FailSceneFadeInAnimation
        // then cross-fades it back to 1. This renderer alpha is separate from each Graphic's
        // colour alpha set above.
        foreach (Image image in m_canvas.GetComponentsInChildren<Image>())
        {
            image.GetComponent<CanvasRenderer>().SetAlpha(0);
        }

        foreach (Text text in m_canvas.GetComponentsInChildren<Text>())
        {
            text.GetComponent<CanvasRenderer>().SetAlpha(0);
        }
    }

    public void SetMotivationText()
    {
        // The chance of encouraging words grows by stage tier: below 20 it is 0, below 40 it is
        // 50, and from 40 up it is 70.
        int goodWordProbability = 50;

         if(GameMgr.CurStageNum < 20){
            goodWordProbability = 0;
        }else if(GameMgr.CurStageNum < 40){
            goodWordProbability = 50;
        }else{
            goodWordProbability = 70;
        }

        if(Random.Range(0, 100) <= goodWordProbability)
        {
            // Random.Range with int arguments excludes the upper bound. The key suffix is
            // therefore 1 to 5, which picks one of five localized phrases.
            MotivationalWordsText.text = "\"" + I2.Loc.ScriptLocalization.Get("Fail_GoodMotivationalWords" + Random.Range(1, 6) + "Text") + "\"";            
        }
        else
        {
            MotivationalWordsText.text = "\"" + I2.Loc.ScriptLocalization.Get("Fail_MeanMotivationalWords" + Random.Range(1, 6) + "Text") + "\"";
        }
    }

    public void ShowFailScene()
    {
        // Stopping by name before starting restarts the sequence instead of running two copies. A
        // string-based StopCoroutine only affects coroutines started by the same name.
        StopCoroutine("ShowFailSceneAnimation");
        StartCoroutine("ShowFailSceneAnimation");
    }

    IEnumerator ShowFailSceneAnimation()
    {
        StopCoroutine("FailSceneFadeInAnimation");
        // The fade-in runs to completion before the staggered element tweens begin.
        yield return StartCoroutine("FailSceneFadeInAnimation");

        float time = 0.3f;

        LeanTween.alpha(RedHeartImage.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        LeanTween.textAlpha(ReviveText.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        // Each button is activated just before its tween, so it pops in from 0.8 to 1.1. The two
        // buttons are offset by 0.2 seconds.
        NoBtn.SetActive(true);
        LeanTween.scale(NoBtn.GetComponent<RectTransform>(), Vector3.one * 1.1f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.textAlpha(Rewind3Text.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(Rewind3Text.transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.2f);

        YesBtn.SetActive(true);
        LeanTween.scale(YesBtn.GetComponent<RectTransform>(), Vector3.one * 1.1f, time).setEase(LeanTweenType.easeInOutSine);

        // All three option labels are tweened. The two left inactive by PrepareView remain hidden
        // regardless.
        LeanTween.textAlpha(WatchVideoText.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(WatchVideoText.transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.textAlpha(CostCoinText.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(CostCoinText.transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.textAlpha(FBLogInText.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(FBLogInText.transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);

        // The buttons shrink back from 1.1 to 1 one after the other, which completes the pop
        // effect.
        LeanTween.scale(NoBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.scale(YesBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);
    }

// ========== BUTTON METHODS ========== // 

    public void BuyReviveData()
    {
        // This runs only after ReviveByCoin has checked that the coin total covers the revive
        // cost.
        GameMgr.SpendCoinAnimation(GameMgr.testingVariable.ReviveCostCoinsValue);
        GameMgr.SpentCoins("Revive");
    }

    public void ReviveByCoin()
    {
        // When coins are short, the first case shows the no-coin alert. Once hasShownNoCoinAlert
        // is set, the free-coin scene opens instead. No revive happens on either path.
        if(Datastore.GameDb.TotalCoins < GameMgr.testingVariable.ReviveCostCoinsValue)
        {
            if(Datastore.GameDb.hasShownNoCoinAlert)
            {
                //go freecoins
                GameMgr.PopUpFreeCoinScene(true);
            }
            else
            {
                GameMgr.ShowNoCoinAlert("Fail");
            }
        }
        else
        {
            BuyReviveData();
            ReviveAndCloseFailScene();
        }
    }

    public void ReviveByFbLogin()
    {
        OnAlertDismissedDelegate onFbLogin = delegate (int btnIdx){
            
            // Index 0 is the first button passed to ShowAlert, the "no thanks" option, which
            // cancels without logging in.
            if (btnIdx == 0)
            {
                return;
            }

            // Removing before adding keeps a single subscription if the player confirms more than
            // once.
            Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;
            Facebook.onReadPermissionLoginCompleteDelegate += OnFBLoginComplete;
            
            Facebook.ReadPermissionLogin();

        };

        NativeHelper.ShowAlert(ScriptLocalization.Get("Alert_FBSignInTitleText"), ScriptLocalization.Get("Alert_FBSignInMessageText"), ScriptLocalization.Get("Alert_NoThanksButtonText"), ScriptLocalization.Get("Alert_ConnectButtonText"), onFbLogin);
    }

    public void OnFBLoginComplete()
    {
        // Both app login and read permission are required before the reward is granted. Any other
        // result only shows a failure alert.
        if (Facebook.IsAppLoggedIn && Facebook.IsGetReadPermission)
        {
            AnalyticsDmz.LogFBLoginEvent("FailScene");

            OnAlertDismissedDelegate onAddFBStarFriend = delegate (int btnIdx)
            {

                if (btnIdx == 0)
                {
                    return;
                }

                Facebook.SendInviteRequest(ScriptLocalization.Get("Alert_FBSendInviteRequestMessageText"), 
                                           ScriptLocalization.Get("Alert_FBSendInviteRequestTitleText"), 
                                           null, 
                                           OGFacebook.FacebookFriendSeleter.AppNonUser);

            };

            NativeHelper.ShowAlert(ScriptLocalization.Get("Alert_FBConnectSuccessfulTitleText"),
                                   string.Format(ScriptLocalization.Get("Alert_FBConnectSuccessfulMessageText"),
                                   Remote.Config.FaceBookLoginCoinValue - GameMgr.testingVariable.ReviveCostCoinsValue),
                                   ScriptLocalization.Get("Alert_CloseButtonText"),
                                   ScriptLocalization.Get("Alert_AddFriendsButtonText"),
                                   onAddFBStarFriend);

            // The player receives the login reward minus the revive cost, because the revive is
            // paid out of that reward. For example, a reward of 500 and a cost of 100 adds 400.
            // The success alert text uses the same difference.
            GameMgr.EarnCoinsAndRefreshCoinText(Remote.Config.FaceBookLoginCoinValue - GameMgr.testingVariable.ReviveCostCoinsValue);
            ReviveAndCloseFailScene();
            // Setting this flag stops the Facebook route from being chosen in PrepareView or
            // OnYesBtnClick again.
            Datastore.GameDb.hasFacebookLogInGetCoins = true;
            Datastore.SaveGameDbToDisk();
        }
        else
        {
            NativeHelper.ShowAlert(ScriptLocalization.Get("Alert_FBSignInFailedTitleText"), ScriptLocalization.Get("Alert_FBSignInFailedMessageText"), ScriptLocalization.Get("Alert_OkButtonText"), null);
        }

        // The handler removes itself on both success and failure, so a later login elsewhere does
        // not reach this screen.
        Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;        
    }

    public void OnYesBtnClick()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if(!Datastore.GameDb.hasFacebookLogInGetCoins && (Datastore.GameDb.numOfDie % numOfShowFBLoginEveryStage == 0))
            {
                AnalyticsDmz.LogFailSceneReviveEvent("ClickYes", "FBLoginRevive");
                ReviveByFbLogin();
            }
            else
            {
                // On the first click of a new calendar day, the video quota is refilled from
                // remote config and the date is stored. The refill happens before the quota check
                // below.
                if (System.DateTime.Today > Datastore.GameDb.lastWatchVideoDateTime)
                {
                    Datastore.GameDb.videoDailyQuatus = OG.Remote.Config.VideoCountPerDay;
                    Datastore.GameDb.lastWatchVideoDateTime = System.DateTime.Today;

                    Datastore.SaveGameDbToDisk();
                }
                                
                if ((AdMgr.HasVideo()) && (Datastore.GameDb.videoDailyQuatus > 0))
                {
                    AnalyticsDmz.LogFailSceneReviveEvent("ClickYes", "VideoRevive");
    
                    // Removing then adding guards against a duplicate handler if Yes is pressed
                    // again before the video finishes.
                    AdMgr.OnVideoComplete -= OnFailVideoComplete;
                    AdMgr.OnVideoComplete += OnFailVideoComplete;

                    AdMgr.ShowVideo();
                }
                else
                {
                    AnalyticsDmz.LogFailSceneReviveEvent("ClickYes", "CoinRevive");
                    ReviveByCoin();
                }
            }      
        }
        else
        {
            AnalyticsDmz.LogFailSceneReviveEvent("ClickYes", "CoinRevive");
            ReviveByCoin();
        }
    }

    public void OnNoBtnClick()
    {
        StopCoroutine("RewingAnimation");
        StartCoroutine("RewingAnimation");
    }

    public void OnFailVideoComplete()
    {
        // The quota is spent only when a video completes, and it is saved immediately rather than
        // through the regular save.
        Datastore.GameDb.videoDailyQuatus--;
        Datastore.SaveGameDbToDiskImmediately();

        ReviveAndCloseFailScene();
        // The handler removes itself so a later video elsewhere does not revive again.
        AdMgr.OnVideoComplete -= OnFailVideoComplete;
    }

    public void ReviveAndCloseFailScene()
    {
        StopCoroutine("ReviveAnimation");
        StartCoroutine("ReviveAnimation");
    }

    public override void OnBackBtnClick()
    {
        // Back follows the same path as the No button: fade out and go to the menu rewind.
        OnNoBtnClick();
    }

    IEnumerator ReviveAnimation()
    {
        StopCoroutine("FailSceneFadeOutAnimation");
        // The fade-out finishes before the revive, so gameplay resumes behind an already hidden
        // screen.
        yield return StartCoroutine("FailSceneFadeOutAnimation");

        GameMgr.Revive();
    }

    IEnumerator RewingAnimation()
    {
        StopCoroutine("FailSceneFadeOutAnimation");
        yield return StartCoroutine("FailSceneFadeOutAnimation");

        //Close Fail Scene
        GameMgr.GoToMenuScene();

        // The menu scene is looked up after the menu scene change has been requested, and it
        // receives the rewind call.
        SceneMgr.GetScene<MenuScene>().MenuRewind();
    }
    
    IEnumerator FailSceneFadeInAnimation()
    {
        float time = 0.3f;

        foreach (Image image in m_canvas.GetComponentsInChildren<Image>())
        {
            // CrossFadeAlpha changes the renderer alpha that PrepareView zeroed. With
            // ignoreTimeScale set to true, the fade runs on unscaled time.
            image.CrossFadeAlpha(1, time, true);
        }

        foreach (Text text in m_canvas.GetComponentsInChildren<Text>())
        {
            text.CrossFadeAlpha(1, time, true);
        }

        // The wait matches the 0.3-second fade, so callers that yield on this coroutine continue
        // once the fade is done.
        yield return new WaitForSeconds(0.3f);
    }

    IEnumerator FailSceneFadeOutAnimation()
    {
        float time = 0.3f;

        foreach (Image image in m_canvas.GetComponentsInChildren<Image>())
        {
            // This reverses the fade-in on every Image and Text, including the ones the tweens
            // made visible.
            image.CrossFadeAlpha(0, time, true);
        }

        foreach (Text text in m_canvas.GetComponentsInChildren<Text>())
        {
            text.CrossFadeAlpha(0, time, true);
        }

        yield return new WaitForSeconds(0.3f);
    }
}

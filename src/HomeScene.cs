/*
 * Runs the home menu. Each time the view is enabled, it hides every button and badge, then fades
 * them back in one group at a time, and it keeps a countdown to the next daily coin bonus that is
 * updated every frame. Button handlers either switch to another scene or, for Play and Test My
 * Friend, fade the menu out and step the camera blur down before calling GameMgr.Play.
 * isClosingSecene blocks a second exit while one is under way. isBonusCoinReady is a latch shared
 * by Update and the entrance coroutine so the bonus-ready pop-in starts only once. A language
 * picker slides in until US or UK English has been chosen and saved. Animations are coroutines
 * started by name, so they can be stopped and restarted by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : BaseScene {

    /// <summary>
    /// Scene objects set on the component. Several are read by child index (GetChild(0) as the
    /// label, GetChild(1) as an icon or badge), so reordering their children in the hierarchy
    /// changes what the code fades or rewrites.
    /// </summary>
    public GameObject BackgroundImage;
    public GameObject HomeTitleImage;                    
    public GameObject ProImage;
    public GameObject PlayButton;
    public GameObject IntroButton;
    public GameObject TestMyFriendButton;
    public GameObject FacebookButton;
    public GameObject FreeCoinsButton;
    public GameObject SettingButton;
    public GameObject ShopButton;
    public GameObject AddPeopleGroup;
    public GameObject HiringImage;
    public GameObject IconCoinImage;
    public GameObject GiftTopImage;
    public GameObject GiftBottomImage;
    public GameObject TimerGroup;
    public GameObject BonusReadyImage;
    
    /// <summary>
    /// Filled in OnViewEnable from TimerGroup's first four children. Update writes numbers into
    /// slots 0 and 2 and unit labels into slots 1 and 3.
    /// </summary>
    Text [] TimerGroupText = new Text[4];
    /// <summary>
    /// Set when Play or Test My Friend starts leaving the scene, so repeated taps return early. It
    /// is cleared on the next enable or when the finished-game alert closes.
    /// </summary>
    bool isClosingSecene = false;
    /// <summary>
    /// Latch that is true once the bonus-ready pop-in has started, and also while the entrance
    /// animation runs. While it is true, Update does not start BonusReadyAnimation again.
    /// </summary>
    bool isBonusCoinReady = false;
    /// <summary>
    /// Whole seconds since 1970, recomputed every frame from DateTime.Now, so it follows the
    /// device's local clock.
    /// </summary>
    int totalSeconds = 0;
    TimeSpan span;

    /// <summary>
    /// Reference point that turns DateTime.Now into a seconds count that can be compared with the
    /// stored dailyBonusTimeInSecond.
    /// </summary>
    DateTime unixEpoch = new DateTime(1970,1,1,0,0,0);

    // 選擇語言
    [Header("Language Select")]
    public SelectLanguage SelectLanguageGroup;

    /// <summary>
    /// The entry steps must run in this order. PrepareEnterHome makes everything transparent and
    /// resets positions, RefreshButtons places Play, and then the entrance coroutine fades
    /// everything in. The title's target height is read from Play's position, so RefreshButtons has
    /// to run before the animation starts.
    /// </summary>
    protected override void OnViewEnable() {
        // Blur and pause are switched on here and undone in OnViewDisable, so the two methods must
        // stay paired.
        GameMgr.EnableBlur();
        GameMgr.Pause();
        EngineDmz.HomeScene_OnShow();

        isClosingSecene = false;

        PrepareEnterHome();
        RefreshButtons();
        ShowEnterHomeAnimation();

        // The last timer label (a unit word) is placed at x 45 for Traditional Chinese and at x
        // 28.1 otherwise, keeping its current y.
        if (I2.Loc.LocalizationManager.CurrentLanguage == "ChineseTraditional") {
            TimerGroup.transform.GetChild (3).GetComponent<Text> ().transform.localPosition = 
                new Vector3(45.0f, TimerGroup.transform.GetChild (3).GetComponent<Text> ().transform.localPosition.y);
        } else {
            TimerGroup.transform.GetChild (3).GetComponent<Text> ().transform.localPosition = 
                new Vector3(28.1f, TimerGroup.transform.GetChild (3).GetComponent<Text> ().transform.localPosition.y);
        }

        // The picker appears on every enable until a language choice is saved. Stopping it by name
        // first keeps two copies from running at once.
        if (!Datastore.GameDb.hasSelectEnglishLocale) {
            StopCoroutine("ShowSelectEnglishLocale");
            StartCoroutine("ShowSelectEnglishLocale");
        }

        // Cached after PrepareEnterHome has already recoloured the timer texts.
        TimerGroupText [0] = TimerGroup.transform.GetChild (0).GetComponent<Text> ();
        TimerGroupText [1] = TimerGroup.transform.GetChild (1).GetComponent<Text> ();
        TimerGroupText [2] = TimerGroup.transform.GetChild (2).GetComponent<Text> ();
        TimerGroupText [3] = TimerGroup.transform.GetChild (3).GetComponent<Text> ();
    }

    /// <summary>
    /// Reverses the blur and pause that OnViewEnable switched on.
    /// </summary>
    protected override void OnViewDisable() {
        GameMgr.DisableBlur();
        GameMgr.Resume();
    }

    /// <summary>
    /// Each frame, compares now with the bonus due time, dailyBonusTimeInSecond plus
    /// DailyBonusTime. Before that time the countdown is shown; after it, the countdown is hidden
    /// once and the ready badge pops in. Example: a stored value of 1000 and a DailyBonusTime of
    /// 3600 give a due time of 4600; at 1500 the remainder is 3100 s, shown as 51 min 40 sec.
    /// </summary>
    void Update(){
        totalSeconds = (int)(DateTime.Now - unixEpoch).TotalSeconds;
        if (totalSeconds < (GameDb.instance.dailyBonusTimeInSecond + GameMgr.DailyBonusTime)) {
			TimerGroup.SetActive (true);
			BonusReadyImage.SetActive (false);
			span = TimeSpan.FromSeconds ((GameMgr.DailyBonusTime - (int)(DateTime.Now - unixEpoch).TotalSeconds) + GameDb.instance.dailyBonusTimeInSecond);
			// With an hour or more left, the display shows hours and minutes, so 5400 s reads 1 hr
			// 30 min. Below an hour it shows minutes and seconds, so the four texts change meaning
			// at that boundary.
			if (span.Hours >= 1) {
				TimerGroupText [0].text = string.Format ("{0:D}", span.Hours);
				TimerGroupText [1].text = I2.Loc.ScriptLocalization.Get ("Home_FreeCoinsTimerHrText");
				TimerGroupText [2].text = string.Format ("{0:D}", span.Minutes);
				TimerGroupText [3].text = I2.Loc.ScriptLocalization.Get ("Home_FreeCoinsTimerMinText");
			} else {
				TimerGroupText [0].text = string.Format ("{0:D}", span.Minutes);
				TimerGroupText [1].text = I2.Loc.ScriptLocalization.Get ("Home_FreeCoinsTimerMinText");
				TimerGroupText [2].text = string.Format ("{0:D}", span.Seconds);
				TimerGroupText [3].text = I2.Loc.ScriptLocalization.Get ("Home_FreeCoinsTimerSecText");
			}
			// Clearing the latch during the countdown lets the ready badge play again after the
			// next countdown ends.
			isBonusCoinReady = false;
		} else if (isBonusCoinReady == false) {
			isBonusCoinReady = true;
			TimerGroup.SetActive (false);
			StartCoroutine ("BonusReadyAnimation");
		}
    }

    /// <summary>
    /// Returns every animated element to its pre-entrance state so EnterHomeAnimation can fade it
    /// back in. Subtracting Color.black takes 1 from alpha and leaves RGB alone, so an opaque
    /// element becomes transparent. The title is parked at y 1500 so it can slide down.
    /// </summary>
    public void PrepareEnterHome() {
        BonusReadyImage.SetActive(false);
        HomeTitleImage.GetComponent<RectTransform>().localPosition = new Vector2(0.0f, 1500.0f);
        // The pro badge is shown only when OGKey.IsPaidVersion is true.
        ProImage.SetActive(OGKey.IsPaidVersion);
        PlayButton.SetActive(true);
        PlayButton.GetComponent<Image>().color -= Color.black;
        PlayButton.transform.GetChild(0).GetComponent<Text>().color -= Color.black;
        FacebookButton.GetComponent<Image>().color -= Color.black;
        FacebookButton.transform.GetChild(0).GetComponent<Text>().color -= Color.black;
        FacebookButton.transform.GetChild(1).GetComponent<Image>().color -= Color.black;
        TestMyFriendButton.GetComponent<Image>().color -= Color.black;
        TestMyFriendButton.transform.GetChild(0).GetComponent<Text>().color -= Color.black;
        FreeCoinsButton.GetComponent<Image>().color -= Color.black;
        FreeCoinsButton.transform.GetChild(0).GetComponent<Text>().color -= Color.black;
        IntroButton.GetComponent<Image>().color -= Color.black;
        SettingButton.GetComponent<Image>().color -= Color.black;
        ShopButton.GetComponent<Image>().color -= Color.black;
        IconCoinImage.GetComponent<Image>().color -= Color.black;
        GiftTopImage.GetComponent<Image>().color -= Color.black;
        GiftBottomImage.GetComponent<Image>().color -= Color.black;
        // The gift lid and coin are reset here because the gift loop may have been stopped
        // mid-shake or mid-jump.
        GiftTopImage.GetComponent<RectTransform>().localRotation = Quaternion.identity;
        GiftTopImage.GetComponent<RectTransform>().localPosition = new Vector2(-300.0f, 35.0f);
        IconCoinImage.GetComponent<RectTransform>().localPosition = new Vector2(-300.0f, -4.0f);

        // Timer texts get an orange colour with alpha 0. The entrance fade later raises only their
        // alpha.
        foreach (Transform timerTextTransform in TimerGroup.transform) {
            if (timerTextTransform.GetComponent<Text> () != null) {
                timerTextTransform.GetComponent<Text> ().color = new Color32 (255, 182, 7, 0);
            }
        }
        BonusReadyImage.GetComponent<Image>().color -= Color.black;
        // Color.black * 0.9f takes 0.9 from alpha, so an opaque bonus label goes from 1.0 to 0.1.
        BonusReadyImage.transform.GetChild(0).GetComponent<Text>().color -= Color.black * 0.9f;

        // The entrance coroutine sets this true again as soon as ShowEnterHomeAnimation starts it.
        isBonusCoinReady = false;
    }

    /// <summary>
    /// Leaves for the stage scene in normal mode. If every stage is done, it shows the
    /// finished-game alert instead, and closing that alert releases the exit guard.
    /// </summary>
    public void OnPlayButtonClicked() {
        bool isTestFriendsMode = false;
        if (isClosingSecene) {
            return;
        }
        isClosingSecene = true;
        AnalyticsDmz.TagUserAsNotBot ();
        SceneMgr.GetScene<StageScene>().SetTestFriendsMode(isTestFriendsMode);
				// The game start time is recorded only while IsStartAppTimeInit is false, as whole
				// seconds of realtimeSinceStartup.
				if (!GameMgr.IsStartAppTimeInit) {
					GameMgr.IsStartAppTimeInit = true;
					GameMgr.GameStartTime = (int)Time.realtimeSinceStartup;
				}

        // A CurStageNum above TotalStageNum means all stages are finished. StopAllCoroutines ends
        // the gift loop and any entrance steps still running before the exit fade begins.
        if (GameMgr.CurStageNum <= StageData.TotalStageNum) {
            StopAllCoroutines();
            PlayButton.SetActive(false);
            GameMgr.CloseTotalCoinScene();
            ShowHomeToStageAnimation();
        }
        else {
            ShowPlayAlertAfterFinishedGame();
        }
	}

    /// <summary>
    /// Same exit as Play, but in test-friends mode. The explanatory alert comes first only when
    /// hasShownTestFriendsModeAlert is false, and whichever alert button is pressed continues.
    /// </summary>
    public void OnTestFriendsButtonClicked() {
        if (isClosingSecene) {
            return;
        }
        isClosingSecene = true;// 點Test My Friend Button 去記錄
        AnalyticsDmz.LogHomeSceneEvent ("Questions", "Enter");
        if (Datastore.GameDb.hasShownTestFriendsModeAlert) {
            PlayTestFriendsMode();
        }
        else {
            NativeHelper.ShowAlert(I2.Loc.ScriptLocalization.Get("Alert_TestMyFriendTitleText"),
                I2.Loc.ScriptLocalization.Get("Alert_TestMyFriendMessageText"), 
                I2.Loc.ScriptLocalization.Get("Alert_GotItButtonText"), 
                delegate(int idx) {
                    PlayTestFriendsMode();
                });
        }
    }

    /// <summary>
    /// Switches StageScene into test-friends mode before the fade starts.
    /// </summary>
    void PlayTestFriendsMode() {
        StopAllCoroutines();
        SceneMgr.GetScene<StageScene>().SetTestFriendsMode(true);
        TestMyFriendButton.SetActive(false);
        GameMgr.CloseTotalCoinScene();
        ShowHomeToStageAnimation();
    }

    public void OnIntroBtnClick() {
        StopAllCoroutines();
        GameMgr.GoToIntroScene();
        SceneMgr.GetScene<IntroScene>().goBackToHome = true;
    }

    /// <summary>
    /// Like the other scene-switch handlers, it stops all coroutines first, which also ends the
    /// looping gift animation.
    /// </summary>
    public void OnSettingBtnClick() {
        StopAllCoroutines();
        GameMgr.GoToSettingScene();
    }

    public void OnShopBtnClick() {
        StopAllCoroutines();
        GameMgr.GoToShopScene();
    }

    public void OnFreeCoinBtnClick() {
        StopAllCoroutines();
        AnalyticsDmz.LogHomeSceneEvent ("FreeCoin", "Enter");
        GameMgr.GoToFreeCoinScene();
    }

    /// <summary>
    /// When connected with read permission, this logs and sends an invite. Otherwise it starts a
    /// login. The completion handler is removed before being added, so repeated taps never
    /// subscribe it twice.
    /// </summary>
    public void OnFacebookBtnClick() {
        if (Facebook.IsAppLoggedIn && Facebook.IsGetReadPermission) {
            AnalyticsDmz.LogFBInviteEvent ();
            Facebook.SendInviteRequest(I2.Loc.ScriptLocalization.Get("Alert_FBSendInviteRequestMessageText"), I2.Loc.ScriptLocalization.Get("Alert_FBSendInviteRequestTitleText"));
        } else {
            Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;
            Facebook.onReadPermissionLoginCompleteDelegate += OnFBLoginComplete;
            Facebook.ReadPermissionLogin();
        }
    }

    public void OnHiringImageClick() {
        EngineDmz.Show104Alert();
    }

    /// <summary>
    /// Runs after a read-permission login attempt. On success it logs, awards login coins and shows
    /// an alert whose message includes Remote.Config.FaceBookLoginCoinValue. On that alert, button
    /// index 0 does nothing and any other index sends an invite. On failure a plain alert is shown.
    /// In both cases the handler unsubscribes itself and refreshes the Facebook label.
    /// </summary>
    void OnFBLoginComplete() {
        if (Facebook.IsAppLoggedIn && Facebook.IsGetReadPermission) {
			AnalyticsDmz.LogFBLoginEvent ("HomeScene");
            NativeHelper.ShowAlert(I2.Loc.ScriptLocalization.Get("Alert_FBConnectSuccessfulTitleText"), String.Format(I2.Loc.ScriptLocalization.Get("Alert_FBConnectSuccessfulMessageText"), Remote.Config.FaceBookLoginCoinValue), I2.Loc.ScriptLocalization.Get("Alert_CloseButtonText"), I2.Loc.ScriptLocalization.Get("Alert_AddFriendsButtonText"), delegate (int btnIdx) {
                if (btnIdx == 0) return;
                Facebook.SendInviteRequest(I2.Loc.ScriptLocalization.Get("Alert_FBSendInviteRequestMessageText"), I2.Loc.ScriptLocalization.Get("Alert_FBSendInviteRequestTitleText"));
            });
            GameMgr.LoginEarnCoins(true);
        } else {
            NativeHelper.ShowAlert(I2.Loc.ScriptLocalization.Get("Alert_FBSignInFailedTitleText"),
                I2.Loc.ScriptLocalization.Get("Alert_FBSignInFailedMessageText"),
                I2.Loc.ScriptLocalization.Get("Alert_OkButtonText"), null);
        }
        Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;
        RefreshButtons();
    }

    /// <summary>
    /// The Facebook label reads invite when connected with read permission, and connect otherwise.
    /// Test My Friend appears once highestStageNum reaches 2, with Play placed 250 units above it.
    /// Before that, Play takes Test My Friend's position.
    /// </summary>
    void RefreshButtons() {
        if (Facebook.IsAppLoggedIn && Facebook.IsGetReadPermission) {
            FacebookButton.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.Get("Home_FacebookButtonINVITEText");
        }
        else {
            FacebookButton.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.Get("Home_FacebookButtonCONNECTText");
        }

        if (Datastore.GameDb.highestStageNum >= 2) {
            TestMyFriendButton.SetActive (true);
			PlayButton.GetComponent<RectTransform> ().anchoredPosition = TestMyFriendButton.GetComponent<RectTransform> ().anchoredPosition + Vector2.up * 250f;
        } else {
            TestMyFriendButton.SetActive (false);	
			PlayButton.GetComponent<RectTransform> ().anchoredPosition = TestMyFriendButton.GetComponent<RectTransform> ().anchoredPosition;
        }
    }

    /// <summary>
    /// The back action on the home screen quits the application.
    /// </summary>
    public override void OnBackBtnClick() {
        Application.Quit();
    }

    /// <summary>
    /// Each pointer handler stops both the enter and exit coroutines for its flag before starting
    /// one. Those coroutines only launch 0.1 s scale tweens and end a frame later, so stopping them
    /// does not cancel a tween that has already started.
    /// </summary>
    public void On_US_SelectButtonPointerEnter() {
        StopCoroutine("USPointerExitAnimation");
        StopCoroutine("USPointerEnterAnimation");
        StartCoroutine("USPointerEnterAnimation");
    }

    public void On_UK_SelectButtonPointerEnter() {
        StopCoroutine("UKPointerExitAnimation");
        StopCoroutine("UKPointerEnterAnimation");
        StartCoroutine("UKPointerEnterAnimation");
    }

    public void On_US_SelectButtonPointerExit() {
        StopCoroutine("USPointerExitAnimation");
        StopCoroutine("USPointerEnterAnimation");
        StartCoroutine("USPointerExitAnimation");
    }

    public void On_UK_SelectButtonPointerExit() {
        StopCoroutine("UKPointerExitAnimation");
        StopCoroutine("UKPointerEnterAnimation");
        StartCoroutine("UKPointerExitAnimation");
    }

    /// <summary>
    /// Saves US English as the language and marks the choice as made, so the picker stops appearing
    /// on later enables. It then returns both flags to full size and slides the picker out.
    /// </summary>
    public void On_US_SelectButtonClick() {
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
		Datastore.GameDb.hasSelectEnglishLocale = true;
		Datastore.GameDb.language = I2.Loc.LocalizationManager.CurrentLanguage;
        Datastore.SaveGameDbToDisk ();
        StopCoroutine("USPointerExitAnimation");
        StopCoroutine("USPointerEnterAnimation");
        StartCoroutine("USPointerExitAnimation");
        StartCoroutine("UKPointerExitAnimation");
        StartCoroutine("HideSelectEnglishLocale");
    }

    /// <summary>
    /// Same steps as the US handler, but with UK English.
    /// </summary>
    public void On_UK_SelectButtonClick() {
        I2.Loc.LocalizationManager.CurrentLanguage = "English (United Kingdom)";
		Datastore.GameDb.hasSelectEnglishLocale = true;
		Datastore.GameDb.language = I2.Loc.LocalizationManager.CurrentLanguage;
        Datastore.SaveGameDbToDisk ();
        StopCoroutine("USPointerExitAnimation");
        StopCoroutine("USPointerEnterAnimation");
        StartCoroutine("USPointerExitAnimation");
        StartCoroutine("UKPointerExitAnimation");
        StartCoroutine("HideSelectEnglishLocale");
    }

    public void ShowEnterHomeAnimation() {
        StartCoroutine("EnterHomeAnimation");
    }

    /// <summary>
    /// Stopping the gift loop by name before restarting it keeps two loops from shaking the same
    /// lid.
    /// </summary>
    public void ShowCoinJumpingAnimation() {
        StopCoroutine("FreeCoinsBtnAnimation");
        StartCoroutine("FreeCoinsBtnAnimation");
    }

    public void ShowHomeToStageAnimation() {
        StopCoroutine("HomeToStageAnimation");
        StartCoroutine("HomeToStageAnimation");
    }

    /// <summary>
    /// Shows total play time in whole minutes, truncated, so 3725 s gives 62. Closing the alert
    /// clears isClosingSecene so Play can be pressed again.
    /// </summary>
    public void ShowPlayAlertAfterFinishedGame() {
        TimeSpan gameTimeSpan = TimeSpan.FromSeconds(Datastore.GameDb.gameTimeInSecond);
        NativeHelper.ShowAlert(I2.Loc.ScriptLocalization.Get("Alert_TestCompletedTitleText"), 
            String.Format(I2.Loc.ScriptLocalization.Get("Alert_TestCompletedGeniusMessageText"),
                (int)gameTimeSpan.TotalMinutes),
            I2.Loc.ScriptLocalization.Get("Alert_OkButtonText"),
            delegate(int btnIdx) {
                isClosingSecene = false;
            });
    }

    /// <summary>
    /// Static alert. Its message is filled with the stages left (TotalStageNum - CurStageNum, e.g.
    /// 30 - 12 = 18) and the time limit in minutes. The OK label is a fixed English string, and the
    /// callback does nothing.
    /// </summary>
    public static void ShowNewRulesToOldUserAlert() {
        string title = I2.Loc.ScriptLocalization.Get("Alert_NewGameRulesTitleText");
		string message = String.Format(I2.Loc.ScriptLocalization.Get ("Alert_NewGameRulesMessageText"), (StageData.TotalStageNum - GameMgr.CurStageNum).ToString(), OGGameKey.GeniusTimeLimitInMinute);	
		Debug.Log ("IsOldUser: " + GameHelper.IsOldUser ("6.0", "5."));
        string okText = "I'M GOOD WITH IT";

        NativeHelper.ShowAlert(title, message, okText, delegate(int btnIdx) {
        });
    }

    /// <summary>
    /// The title slides for 0.6 s to 518 units above Play. Groups then fade in 0.2 s apart: Play,
    /// Test My Friend, Facebook, the free-coins group with its gift and timer texts, and finally
    /// the three small buttons. That totals 1.4 s before the Play badge grows over another 0.4 s.
    /// </summary>
    IEnumerator EnterHomeAnimation() {
		// Set before the first yield, so it takes effect as soon as StartCoroutine is called,
		// overriding PrepareEnterHome's false.
		isBonusCoinReady = true;
        float time = 0.6f;
		LeanTween.moveLocalY(HomeTitleImage, PlayButton.GetComponent<RectTransform>().localPosition.y + 518.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        time = 0.2f;
		LeanTween.alpha(PlayButton.GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.textAlpha(PlayButton.transform.GetChild(0).GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

		LeanTween.alpha(TestMyFriendButton.GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.textAlpha(TestMyFriendButton.transform.GetChild(0).GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

		LeanTween.alpha(FacebookButton.GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.textAlpha(FacebookButton.transform.GetChild(0).GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(FacebookButton.transform.GetChild(1).GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

		LeanTween.alpha(FreeCoinsButton.GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.textAlpha(FreeCoinsButton.transform.GetChild(0).GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(GiftBottomImage.GetComponent<RectTransform> (), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(GiftTopImage.GetComponent<RectTransform> (), 1.0f, time).setEase(LeanTweenType.easeInOutSine);

		foreach (Transform timerTextTransform in TimerGroup.transform) {
			if (timerTextTransform.GetComponent<Text> () != null) {
				LeanTween.textAlpha (timerTextTransform.GetComponent<RectTransform> (), 1.0f, time).setEase (LeanTweenType.easeInOutSine);
			}
		}
		// This fades the badge's alpha only; the badge itself stays inactive until
		// BonusReadyAnimation activates it.
		LeanTween.alpha (BonusReadyImage.GetComponent<RectTransform> (), 1.0f, time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.textAlpha (BonusReadyImage.transform.GetChild(0).GetComponent<RectTransform> (), 1.0f, time).setEase (LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

		LeanTween.alpha(SettingButton.GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(ShopButton.GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(IntroButton.GetComponent<RectTransform>(), 1.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        // After the last fade, the gift loop starts, the coin icon becomes opaque white and the
        // bonus latch is released. Play's badge child then grows from scale 0 to 1.
        ShowCoinJumpingAnimation();
        IconCoinImage.GetComponent<Image>().color = Color.white;
		isBonusCoinReady = false;
        time = 0.4f;
        PlayButton.transform.GetChild(1).GetComponent<RectTransform>().localScale = Vector3.zero;
        // Android and iOS set the same badge text from TotalStageNum. On other platforms the badge
        // keeps whatever text it already has.
        if (OGPlatform.IsAndroid) {
            PlayButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text =
                    String.Format(I2.Loc.ScriptLocalization.Get("Home_NewStageTrainingText"), StageData.TotalStageNum);
        }
        else if (OGPlatform.IsIOS) {
			PlayButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text =
					String.Format(I2.Loc.ScriptLocalization.Get("Home_NewStageTrainingText"), StageData.TotalStageNum);
        }
        PlayButton.transform.GetChild(1).gameObject.SetActive(true);
        LeanTween.scale(PlayButton.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(1.0f, 1.0f, 1.0f), time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Everything fades to alpha 0 over 0.5 s while the blur is stepped down. The coin icon is
    /// hidden at once, because white minus black has alpha 0. GameMgr.Play runs only after the blur
    /// loop ends.
    /// </summary>
    IEnumerator HomeToStageAnimation() {
        float time = 0.5f;
        IconCoinImage.GetComponent<Image>().color = Color.white - Color.black;
		
		LeanTween.alpha(BackgroundImage.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
		foreach(Image t in HomeTitleImage.GetComponentsInChildren<Image>())
			LeanTween.alpha(t.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
		foreach(Text t in HomeTitleImage.GetComponentsInChildren<Text>())
        	LeanTween.textAlpha(t.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.alpha(PlayButton.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(PlayButton.transform.GetChild(0).GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.alpha(TestMyFriendButton.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(TestMyFriendButton.transform.GetChild(0).GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.alpha(FacebookButton.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(FacebookButton.transform.GetChild(0).GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(FacebookButton.transform.GetChild(1).GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.alpha(FreeCoinsButton.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(FreeCoinsButton.transform.GetChild(0).GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(GiftBottomImage.GetComponent<RectTransform> (), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(GiftTopImage.GetComponent<RectTransform> (), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(FreeCoinsButton.transform.GetChild(0).GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);

        LeanTween.alpha(IntroButton.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(ShopButton.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.alpha(SettingButton.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
		foreach (Transform timerTextTransform in TimerGroup.transform) {
			if (timerTextTransform.GetComponent<Text> () != null) {
				LeanTween.textAlpha (timerTextTransform.GetComponent<RectTransform> (), 0.0f, time).setEase (LeanTweenType.easeInOutSine);
			}
		}
		LeanTween.alpha (BonusReadyImage.GetComponent<RectTransform> (), 0.0f, time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.textAlpha (BonusReadyImage.transform.GetChild(0).GetComponent<RectTransform> (), 0.0f, time).setEase (LeanTweenType.easeInOutSine);
        
		// Steps spaced 0.05 s apart take about 0.5 s, matching the fade. Examples: a spread of 1.0
		// gives 6 iterations, 0.5 gives 3 and 0.1 gives 0.
		for(float i = 1.0f; i > 0.0f; i -= 0.1f) {
            GameMgr.MainCameraBlur.blurSpread = i;
            GameMgr.MainCameraBlur.iterations = (int)(i * 6);
			yield return new WaitForSeconds(0.05f);
        }
        
		GameMgr.Play();
	}

    /// <summary>
    /// Loops until stopped by name or by StopAllCoroutines. The lid rises to y 100 and the coin to
    /// 45 over 0.3 s while the lid rocks ±20° in 0.1 s steps. Both then drop back to 35 and -5, the
    /// rotation snaps to identity, and a 3 s pause follows, so one cycle takes about 3.9 s.
    /// </summary>
    IEnumerator FreeCoinsBtnAnimation() {
        float time = 0.3f;
        float shakeTime = time / 3.0f;
        while (true) {
			LeanTween.moveY(GiftTopImage.GetComponent<RectTransform>(), 100.0f, time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveY(IconCoinImage.GetComponent<RectTransform>(), 45f, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(shakeTime); // 2
			LeanTween.rotateZ(GiftTopImage.gameObject, 20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(shakeTime); // 3
			LeanTween.rotateZ(GiftTopImage.gameObject, -20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(shakeTime); // 4
			LeanTween.rotateZ(GiftTopImage.gameObject, 20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(shakeTime); // 5
			LeanTween.rotateZ(GiftTopImage.gameObject, -20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(shakeTime); // 6
			LeanTween.rotateZ(GiftTopImage.gameObject, 20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(shakeTime); // 7
			LeanTween.rotateZ(GiftTopImage.gameObject, -20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveY(GiftTopImage.GetComponent<RectTransform>(), 35f, time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveY(IconCoinImage.GetComponent<RectTransform>(), -5.0f, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(shakeTime); // 8
			LeanTween.rotateZ(GiftTopImage.gameObject, 20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(shakeTime); // 9
			LeanTween.rotateZ(GiftTopImage.gameObject, -20.0f, shakeTime).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(shakeTime); // 10	
			GiftTopImage.GetComponent<RectTransform> ().localRotation = Quaternion.identity; 
            yield return new WaitForSeconds(3f); // 13
        }
    }
		
	/// <summary>
	/// The badge shows DailyBonusCoinNormalValue and grows from 0 to 1.2, then settles at 1, 0.2 s
	/// each. Its scale is zeroed before activation so it never appears at full size first.
	/// </summary>
	IEnumerator BonusReadyAnimation() {
		float time = 0.2f;
		BonusReadyImage.GetComponent<RectTransform> ().localScale = Vector3.zero;
		BonusReadyImage.transform.GetChild(0).GetComponent<Text> ().text = GameMgr.testingVariable.DailyBonusCoinNormalValue.ToString ();
		BonusReadyImage.SetActive (true);
		LeanTween.scale(BonusReadyImage.GetComponent<RectTransform> (), Vector3.one * 1.2f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		LeanTween.scale(BonusReadyImage.GetComponent<RectTransform> (), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
	}

    /// <summary>
    /// The group is shown and wiggled only when not in dev mode and the Geoip database is loaded
    /// with country code "TW". Otherwise it is hidden and the coroutine ends. Each wiggle cycle
    /// rotates to -2.5, 5 and -2.5 at 0.1 s each, then pauses 0.5 s, for 0.8 s in all.
    /// </summary>
    IEnumerator HiringImageAnimation() {
        if (!OGKey.IsDevMode && Geoip.m_db != null && Geoip.m_db.country.iso_code == "TW") {
            AddPeopleGroup.SetActive(true);
            while (true) {
                LeanTween.rotate(HiringImage.GetComponent<RectTransform>(), -2.5f, 0.1f);
                yield return new WaitForSeconds(0.1f);
                LeanTween.rotate(HiringImage.GetComponent<RectTransform>(), 5.0f, 0.1f);
                yield return new WaitForSeconds(0.1f);
                LeanTween.rotate(HiringImage.GetComponent<RectTransform>(), -2.5f, 0.1f);
                yield return new WaitForSeconds(0.1f);
                yield return new WaitForSeconds(0.5f);
            }
        }
        else {
            AddPeopleGroup.SetActive(false);
        }
    }

    /// <summary>
    /// The background is set to alpha 0 and the group shown, then after 0.8 s the background fades
    /// to 0.5 over 0.4 s and the window slides to y 0 over 0.6 s. TouchPanel is active only during
    /// these 1.8 s.
    /// </summary>
    IEnumerator ShowSelectEnglishLocale() {
        float time = 0.4f;

        SelectLanguageGroup.TouchPanel.SetActive(true);

        SelectLanguageGroup.BgCImage.GetComponent<Image>().color = GameHelper.SetAlpha(SelectLanguageGroup.BgCImage.GetComponent<Image>().color, 0.0f);
        SelectLanguageGroup.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.8f);

        LeanTween.alpha(SelectLanguageGroup.BgCImage.GetComponent<RectTransform>(), 0.5f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        LeanTween.moveLocalY(SelectLanguageGroup.WindowGroup, 0.0f, time * 1.5f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time * 1.5f);
        SelectLanguageGroup.TouchPanel.SetActive(false);
    }

    /// <summary>
    /// After a 0.2 s delay the touch panel is switched on and the window slides to y 1800 over 0.6
    /// s. The background fade starts 0.4 s into the slide and overlaps its end. The whole group is
    /// deactivated 1.0 s after the start.
    /// </summary>
    IEnumerator HideSelectEnglishLocale() {
        float time = 0.4f;
        yield return new WaitForSeconds(time / 2);

        SelectLanguageGroup.TouchPanel.SetActive(true);

        LeanTween.moveLocalY(SelectLanguageGroup.WindowGroup, 1800.0f, time * 1.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        LeanTween.alpha(SelectLanguageGroup.BgCImage.GetComponent<RectTransform>(), 0.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        SelectLanguageGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// The four flag coroutines scale each flag and its shadow together over 0.1 s, to 0.8 on enter
    /// and back to 1 on exit.
    /// </summary>
    IEnumerator USPointerEnterAnimation() {
        float time = 0.1f;
        LeanTween.scale(SelectLanguageGroup.US_Flag, Vector3.one * 0.8f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(SelectLanguageGroup.US_Shadow, Vector3.one * 0.8f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForEndOfFrame();
    }

    IEnumerator UKPointerEnterAnimation() {
        float time = 0.1f;
        LeanTween.scale(SelectLanguageGroup.UK_Flag, Vector3.one * 0.8f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(SelectLanguageGroup.UK_Shadow, Vector3.one * 0.8f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForEndOfFrame();
    }

    IEnumerator USPointerExitAnimation() {
        float time = 0.1f;
        LeanTween.scale(SelectLanguageGroup.US_Flag, Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(SelectLanguageGroup.US_Shadow, Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForEndOfFrame();
    }

    IEnumerator UKPointerExitAnimation() {
        float time = 0.1f;
        LeanTween.scale(SelectLanguageGroup.UK_Flag, Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(SelectLanguageGroup.UK_Shadow, Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForEndOfFrame();
    }

}

/*
 * Runs the free-coin popup, which offers several ways to earn coins: a timed daily bonus, a
 * rewarded video, one social-network action and a set of cross-sell install rewards. OnViewEnable
 * pauses the game and calls PrepareView, which fills in the buttons and starts a coroutine that
 * sizes the popup once the visible buttons are known. Every reward goes through ShowGetRewardView,
 * which stores the reward key in rewardName and plays GetRewardAnimation. The player then taps
 * collect, and AddCoinAnimation grants any reward not yet paid, flies coins to the total counter
 * and rebuilds the view. Update polls the clock every frame to switch the daily-bonus button
 * between its countdown and ready states.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using UnityEngine.EventSystems;
using com.rentelor.OGAdAdmob;
using I2.Loc;

public class FreeCoinScene : BaseScene
{
	public GameObject NoCoinBgImage;
	public GameObject DailyBonusBtn;
	public GameObject WatchVideoBtn;
	public GameObject GetRewardGroup;
	public GameObject FreeCoinsGroup;
	public GameObject RewardShineImage;
	public GameObject PopUpBgImage;
	public GameObject PopUpBgImage2;
	public GameObject Gift1Image;
	public GameObject Gift2Image;
	public Text RewardText;
	public Text BonusTimerMinText;
	public Text BonusTimerSecText;
	public GameObject IconCoinTemplate;
	public GameObject CoinCollectGroup;
	public GameObject DisableFrontTouchPanel;
	public GameObject BackBtn;
	public GameObject BuyCoinBtn;
	public GameObject BonusTimingGroup;
	public GameObject SocialBtnGroup;
	public GameObject FBLogInBtn;
	public GameObject FBLikeUsBtn;
	public GameObject TwitterFollowUsBtn;
	public GameObject CrossSellBtnGroup;
	public GameObject CrossSellHard2Btn;
	public GameObject CrossSellTough2Btn;
	public GameObject CrossSellEggCarBtn;
	public GameObject CrossSellMotorHeroBtn;
	/// <summary>
	/// When true, OnBackBtnClick goes to the home scene; otherwise it only closes this popup.
	/// </summary>
	public bool goBackToHome;
	/// <summary>
	/// Time left until the daily bonus unlocks, rebuilt every frame while the countdown is shown.
	/// </summary>
	TimeSpan span;
	/// <summary>
	/// Last sampled clock value in whole seconds counted from the DateTime epoch used throughout
	/// this class. OnDailyBonusBtnClick reads this field rather than the clock, so it depends on
	/// Update or OnViewEnable having set it.
	/// </summary>
	int totalSeconds;
	/// <summary>
	/// Set once the ready state has been applied, so Update switches the button to ready and starts
	/// the animation once instead of every frame. It is cleared while counting so the next unlock
	/// triggers again.
	/// </summary>
	bool isShining;

	/// <summary>
	/// Starts true, is cleared when the bonus becomes ready and is set again after a daily bonus is
	/// claimed. The countdown text is refreshed only while it is true.
	/// </summary>
	bool timerCounting = true;
	/// <summary>
	/// Key of the reward in progress, such as "DailyBonus" or "Video". ShowGetRewardView sets it,
	/// the animations and EarnCoins read it, and AddCoinAnimation clears it back to empty when
	/// done.
	/// </summary>
	string rewardName = string.Empty;

	/// <summary>
	/// Blurs and pauses the game behind the popup, builds the view and slides it in. If the daily
	/// bonus is already due, it is collected automatically with no tap needed.
	/// </summary>
	protected override void OnViewEnable()
	{
		GameMgr.EnableBlur();
		GameMgr.Pause();
		PrepareView();
		ShowFreeCoinGroup();
		// Ready when now >= last claim time + DailyBonusTime. For example, a claim stored at 1000
		// with DailyBonusTime 3600 becomes ready at 4600.
		totalSeconds = (int)DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
		if (totalSeconds >= Datastore.GameDb.dailyBonusTimeInSecond + GameMgr.DailyBonusTime)
			StartCoroutine("DelayToAutoCollectFreeCoins");
	}

	/// <summary>
	/// Undoes the blur and pause from OnViewEnable and stops any running animation. This also stops
	/// the auto-collect and coin coroutines partway if the popup closes during them.
	/// </summary>
	protected override void OnViewDisable()
	{
		GameMgr.DisableBlur();
		GameMgr.Resume();
		// Drops the video handler so a video finishing after the popup has closed does not show a
		// reward here.
		AdMgr.OnVideoComplete -= OnVideoComplete;
		StopAllCoroutines();
	}

	/// <summary>
	/// Shows a banner telling the player how many more coins they need. The cost is taken from
	/// whichever of the solution, fail or clue scenes is currently visible, checked in that order.
	/// </summary>
	public void ShowNoCoinsImage()
	{
		// Fallback cost when none of the three scenes is active.
		int limitCoinValue = 50;
		if (SceneMgr.GetScene<SolutionScene>().m_canvas.activeInHierarchy)
			limitCoinValue = GameMgr.SolutionCostCoin();
		else if (SceneMgr.GetScene<FailScene>().m_canvas.activeInHierarchy)
			limitCoinValue = GameMgr.testingVariable.ReviveCostCoinsValue;
		else if (SceneMgr.GetScene<ClueScene>().m_canvas.activeInHierarchy)
			limitCoinValue = GameMgr.ClueCostCoin();
		// Shortfall = cost - current coins. For example, a cost of 80 with 30 coins shows 50. The
		// number is inserted into the localized template.
		NoCoinBgImage.transform.GetChild(0).GetComponent<Text>().text = string.Format(ScriptLocalization.Get("FreeCoin_NoCoinBgImageText"), (limitCoinValue - Datastore.GameDb.TotalCoins));
		// Stopping first restarts the banner animation, including its 8-second auto-hide, instead
		// of running two copies.
		StopCoroutine("NoCoinsImageAnimation");
		StartCoroutine("NoCoinsImageAnimation");
	}

	/// <summary>
	/// Polls the clock only while the coin group is visible, so no work is done while the reward
	/// panel replaces it.
	/// </summary>
	void Update()
	{
		if (FreeCoinsGroup.activeInHierarchy)
		{
			totalSeconds = (int)DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
			// Still counting down: refresh the timer text while timerCounting is set, and keep
			// isShining false so the ready branch can fire later.
			if (totalSeconds < Datastore.GameDb.dailyBonusTimeInSecond + GameMgr.DailyBonusTime)
			{
				if (timerCounting)
					DailyBonusBtnInCountingView();
				isShining = false;
			}
			else if (!isShining)
			{
				// First frame after unlock: stop the countdown refresh, mark the state as applied,
				// switch the button to its ready look and restart the looping badge animation.
				timerCounting = false;
				isShining = true;
				DailyBonusBtnInReadyView();
				StopCoroutine("BonusReadyAnimation");
				StartCoroutine("BonusReadyAnimation");
			}
		}
	}

	/// <summary>
	/// Rebuilds the whole popup from current data. It is called on enable and again at the end of
	/// every collect, so buttons whose rewards are now claimed disappear.
	/// </summary>
	public void PrepareView()
	{
		// Puts the daily-bonus badge back to its rest position and scale, because the ready and
		// auto-collect animations move and squash it.
		DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>().localScale = Vector3.one;
		DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>().localPosition = new Vector2(165, 0);

		FBLogInBtn.transform.GetChild(0).GetComponent<Text>().text = Config.FaceBookLoginCoinValue.ToString();
		FBLikeUsBtn.transform.GetChild(0).GetComponent<Text>().text = Config.FacebookLikeUsCoinValue.ToString();
		TwitterFollowUsBtn.transform.GetChild(0).GetComponent<Text>().text = Config.TwitterFollowUsCoinValue.ToString();
		WatchVideoBtn.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GameMgr.testingVariable.WatchVideoCoinValue.ToString();

		CrossSellEggCarBtn.transform.GetChild(0).GetComponent<Text>().text = Config.EggCarInstalledCoinValue.ToString();
		CrossSellHard2Btn.transform.GetChild(0).GetComponent<Text>().text = Config.Hard2InstalledCoinValue.ToString();
		CrossSellMotorHeroBtn.transform.GetChild(0).GetComponent<Text>().text = Config.MotorHeroInstalledCoinValue.ToString();
		CrossSellTough2Btn.transform.GetChild(0).GetComponent<Text>().text = Config.Tough2InstalledCoinValue.ToString();

		// Refreshes the daily video count before videoDailyQuatus is read below.
		GameMgr.ReloadVideoCount();
		// The video button appears only when an ad is loaded, the daily bonus has been claimed at
		// least once and the daily video quota is above zero.
		if (OG.AdMgr.HasVideo() && Datastore.GameDb.dailyBonusBtnClickCount > 0 && Datastore.GameDb.videoDailyQuatus > 0)
		{
			WatchVideoBtn.SetActive(true);
			// Restores the gold and dark colours, because AddCoinAnimation greys the button out
			// after a video reward.
			WatchVideoBtn.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
			WatchVideoBtn.transform.GetChild(0).GetComponent<Image>().color = new Color32(44, 44, 44, 255);
			WatchVideoBtn.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color32(44, 44, 44, 255);
		}
		else
			WatchVideoBtn.SetActive(false);

		NoCoinBgImage.SetActive(false);
		DailyBonusBtn.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GameMgr.testingVariable.DailyBonusCoinNormalValue.ToString();
		// Chooses which social or cross-sell buttons show. The layout coroutine must run after
		// this so it can count them.
		RefreshSocialBtnAndCrossSellBtnView();
		StartCoroutine("RefreshFreeCoinGroupFrameView");
	}

	/// <summary>
	/// Shows either the cross-sell buttons or a single social button, and falls back to the other
	/// kind when the first choice has nothing unclaimed left.
	/// </summary>
	public void RefreshSocialBtnAndCrossSellBtnView()
	{
		// Hides all seven buttons first, so only what the helpers turn back on stays visible.
		FBLogInBtn.SetActive(false);
		FBLikeUsBtn.SetActive(false);
		TwitterFollowUsBtn.SetActive(false);
		CrossSellEggCarBtn.SetActive(false);
		CrossSellHard2Btn.SetActive(false);
		CrossSellMotorHeroBtn.SetActive(false);
		CrossSellTough2Btn.SetActive(false);
		// In review, or when cross-sell is turned off in config, only the social path is tried.
		if (!Config.InReview && Config.IsShowFreeCoinCrossSellBtn)
		{
			// A random roll picks which kind is tried first. If it shows nothing, the other kind
			// is tried.
			if (IsShowCrossSellInRandom())
			{
				if (!DetectAppAndRefreshCrossSellView())
					RefreshSocialBtnView();
			}
			else
			{
				if (!RefreshSocialBtnView())
					DetectAppAndRefreshCrossSellView();
			}
		}
		else
		{
			RefreshSocialBtnView();
		}
	}

	/// <summary>
	/// Range(0, 100) yields 0 to 99. Only 51 to 99 count, so cross-sell is picked first 49 times in
	/// 100.
	/// </summary>
	bool IsShowCrossSellInRandom()
	{
		int rand = UnityEngine.Random.Range(0, 100);
		if (rand > 50)
			return true;
		return false;
	}

	/// <summary>
	/// Shows at most one social button in fixed priority: Facebook login, then Facebook like, then
	/// Twitter follow. Returns whether it showed one.
	/// </summary>
	public bool RefreshSocialBtnView()
	{
		// The login button is offered only while the player is not logged in with read permission
		// and has never been paid for logging in.
		if (!OG.Facebook.IsAppLoggedIn || !OG.Facebook.IsGetReadPermission)
		{
			if (!Datastore.GameDb.hasFacebookLogInGetCoins)
			{
				FBLogInBtn.SetActive(true);
				return true;
			}
		}
		if (!Datastore.GameDb.hasFacebookLikeUsGetCoins)
		{
			FBLikeUsBtn.SetActive(true);
			return true;
		}
		if (!Datastore.GameDb.hasTwitterFollowUsGetCoins)
		{
			TwitterFollowUsBtn.SetActive(true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows every cross-sell button whose install reward has not been paid. It returns true if at
	/// least one was shown.
	/// </summary>
	public bool DetectAppAndRefreshCrossSellView()
	{
		if (!Datastore.GameDb.hasTough2InstalledGetCoins)
			CrossSellTough2Btn.SetActive(true);
		else
			CrossSellTough2Btn.SetActive(false);

		if (!Datastore.GameDb.hasHard2InstalledGetCoins)
			CrossSellHard2Btn.SetActive(true);
		else
			CrossSellHard2Btn.SetActive(false);

		if (!Datastore.GameDb.hasMotorHeroInstalledGetCoins)
			CrossSellMotorHeroBtn.SetActive(true);
		else
			CrossSellMotorHeroBtn.SetActive(false);

		if (!Datastore.GameDb.hasEggCarInstalledGetCoins)
			CrossSellEggCarBtn.SetActive(true);
		else
			CrossSellEggCarBtn.SetActive(false);

		// Logs a ShowBtn analytics event for only the first unpaid app in this order, even when
		// several buttons are visible.
		if (!Datastore.GameDb.hasMotorHeroInstalledGetCoins)
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("MotorHero", "ShowBtn");
		else if (!Datastore.GameDb.hasEggCarInstalledGetCoins)
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("EggCar", "ShowBtn");
		else if (!Datastore.GameDb.hasTough2InstalledGetCoins)
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("Tough2", "ShowBtn");
		else if (!Datastore.GameDb.hasHard2InstalledGetCoins)
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("Hard2", "ShowBtn");
		// True unless all four install rewards have already been paid.
		return !(Datastore.GameDb.hasTough2InstalledGetCoins && Datastore.GameDb.hasHard2InstalledGetCoins && Datastore.GameDb.hasMotorHeroInstalledGetCoins && Datastore.GameDb.hasEggCarInstalledGetCoins);
	}

	/// <summary>
	/// Pays the install reward for at most one newly detected cross-sell app per call; the else-if
	/// chain stops at the first match. Each flag is set so the same app never pays twice.
	/// </summary>
	public void DetectInstalledAppAndShowReward()
	{
		if (NativeHelper.DetectApp("comrentelorriskyrider", "com.rentelor.riskyrider") && !Datastore.GameDb.hasMotorHeroInstalledGetCoins)
		{
			// ShowGetRewardView must run before EarnCoins, because it stores the key that
			// EarnCoins receives through rewardName.
			ShowGetRewardView("CrossSellMotorHero");
			Datastore.GameDb.hasMotorHeroInstalledGetCoins = true;
			GameMgr.EarnCoins(rewardName);
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("MotorHero", "Installed");
		}
		else if (NativeHelper.DetectApp("comrenteloreggcar", "com.rentelor.eggcar") && !Datastore.GameDb.hasEggCarInstalledGetCoins)
		{
			ShowGetRewardView("CrossSellEggCar");
			Datastore.GameDb.hasEggCarInstalledGetCoins = true;
			GameMgr.EarnCoins(rewardName);
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("EggCar", "Installed");
		}
		else if (NativeHelper.DetectApp("tough2sd", "com.rentelor.noone") && !Datastore.GameDb.hasTough2InstalledGetCoins)
		{
			ShowGetRewardView("CrossSellTough2");
			Datastore.GameDb.hasTough2InstalledGetCoins = true;
			GameMgr.EarnCoins(rewardName);
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("Tough2", "Installed");
		}
		else if (NativeHelper.DetectApp("comrentelorhard2", "org.rentelor.games") && !Datastore.GameDb.hasHard2InstalledGetCoins)
		{
			ShowGetRewardView("CrossSellHard2");
			OG.AnalyticsDmz.LogFreeCoinSceneEvent("Hard2", "Installed");
			Datastore.GameDb.hasHard2InstalledGetCoins = true;
			GameMgr.EarnCoins(rewardName);
		}
	}

	/// <summary>
	/// Lays out the popup after the buttons are chosen, and pays any cross-sell install found while
	/// the popup opens.
	/// </summary>
	IEnumerator RefreshFreeCoinGroupFrameView()
	{
		// Waits until the end of the frame so that activeInHierarchy reflects the SetActive calls
		// made just before.
		yield return new WaitForEndOfFrame();
		int activeBtnTotalNum = 0;
		// Counts rows: one for the video button and one for the social/cross-sell area, so the
		// result is 0 to 2.
		if (WatchVideoBtn.activeInHierarchy)
			activeBtnTotalNum++;
		if (CrossSellTough2Btn.activeInHierarchy || CrossSellHard2Btn.activeInHierarchy || CrossSellMotorHeroBtn.activeInHierarchy || CrossSellEggCarBtn.activeInHierarchy || FBLogInBtn.activeInHierarchy
			|| FBLikeUsBtn.activeInHierarchy || TwitterFollowUsBtn.activeInHierarchy)
		{
			activeBtnTotalNum++;
		}
		// Whenever cross-sell buttons are visible, it checks for installs at once. An app
		// installed earlier is paid as soon as the popup opens.
		if (CrossSellTough2Btn.activeInHierarchy || CrossSellHard2Btn.activeInHierarchy || CrossSellMotorHeroBtn.activeInHierarchy || CrossSellEggCarBtn.activeInHierarchy)
		{
			DetectInstalledAppAndShowReward();
		}

		// Background height offset = (rows - 2) * 300. Two rows give 0, one row gives -300 and
		// none gives -600, so the popup shrinks as rows disappear.
		PopUpBgImage.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (activeBtnTotalNum - 2) * 300);
		PopUpBgImage2.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (activeBtnTotalNum - 2) * 300);
		// The buy button sits below the background: one row gives -900 - (-300) = -600.
		BuyCoinBtn.GetComponent<RectTransform>().localPosition = new Vector2(0, -900 - PopUpBgImage.GetComponent<RectTransform>().sizeDelta.y);
		SocialBtnGroup.GetComponent<RectTransform>().localPosition = new Vector2(0, 300f);
		CrossSellBtnGroup.GetComponent<RectTransform>().localPosition = new Vector2(0, 300f);
		// With both rows present the groups sit at 0; otherwise they move up to 300 to fill the
		// gap.
		if (activeBtnTotalNum == 2)
		{
			SocialBtnGroup.GetComponent<RectTransform>().localPosition = Vector2.zero;
			CrossSellBtnGroup.GetComponent<RectTransform>().localPosition = Vector2.zero;
		}
	}

	/// <summary>
	/// Common entry for every reward. It records the key and switches from the button list to the
	/// reward panel.
	/// </summary>
	public void ShowGetRewardView(string rName)
	{
		rewardName = rName;
		DisableFrontTouchPanel.SetActive(false);
		// Stops everything else running, including the ready badge loop, the auto-collect and the
		// layout coroutine, so no older animation changes the view while the reward panel plays.
		StopAllCoroutines();
		StartCoroutine("GetRewardAnimation");
	}

	/// <summary>
	/// Shows the greyed daily-bonus button with the time remaining.
	/// </summary>
	public void DailyBonusBtnInCountingView()
	{
		// Remaining = (last claim + DailyBonusTime) - now. For example, a claim at 1000 with 3600
		// and now 2000 gives 2600 s, which shows 43 min 20 sec.
		span = TimeSpan.FromSeconds(GameMgr.DailyBonusTime - (int)DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds + Datastore.GameDb.dailyBonusTimeInSecond);
		// From one hour up the display is hours and minutes; below one hour it is minutes and
		// seconds.
		if (span.Hours >= 1)
		{
			BonusTimingGroup.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0:D}", span.Hours);
			BonusTimingGroup.transform.GetChild(1).GetComponent<Text>().text = ScriptLocalization.Get("FreeCoin_TimingGroupHrText");
			BonusTimingGroup.transform.GetChild(2).GetComponent<Text>().text = string.Format("{0:D}", span.Minutes);
			BonusTimingGroup.transform.GetChild(3).GetComponent<Text>().text = ScriptLocalization.Get("FreeCoin_TimingGroupMinText");
		}
		else
		{
			BonusTimingGroup.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0:D}", span.Minutes);
			BonusTimingGroup.transform.GetChild(1).GetComponent<Text>().text = ScriptLocalization.Get("FreeCoin_TimingGroupMinText");
			BonusTimingGroup.transform.GetChild(2).GetComponent<Text>().text = string.Format("{0:D}", span.Seconds);
			BonusTimingGroup.transform.GetChild(3).GetComponent<Text>().text = ScriptLocalization.Get("FreeCoin_TimingGroupSecText");
		}

		// Grey colours mark the button as unavailable. The coin badge child is hidden and the
		// timer child is shown.
		DailyBonusBtn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
		DailyBonusBtn.transform.GetChild(0).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
		DailyBonusBtn.transform.GetChild(1).gameObject.SetActive(false);
		DailyBonusBtn.transform.GetChild(2).gameObject.SetActive(true);
		DailyBonusBtn.GetComponent<RectTransform>().localScale = Vector3.one;
	}

	/// <summary>
	/// Restores the gold ready look, shows the coin badge with the current bonus amount and hides
	/// the timer.
	/// </summary>
	public void DailyBonusBtnInReadyView()
	{
		DailyBonusBtn.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GameMgr.testingVariable.DailyBonusCoinNormalValue.ToString();
		DailyBonusBtn.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
		DailyBonusBtn.transform.GetChild(0).GetComponent<Image>().color = new Color32(44, 44, 44, 255);
		DailyBonusBtn.transform.GetChild(1).gameObject.SetActive(true);
		DailyBonusBtn.transform.GetChild(2).gameObject.SetActive(false);
	}

	public void OnEscapeBtnClick()
	{
		GameMgr.CloseFreeCoinScene();
	}

	/// <summary>
	/// Ignored while the reward panel is open, so the player has to collect first.
	/// </summary>
	public override void OnBackBtnClick()
	{
		if (GetRewardGroup.activeSelf)
			return;
		// Removes the video handlers before leaving so a late ad callback cannot show a reward.
		AdMgr.OnVideoComplete -= OnVideoComplete;
		AdMgr.OnVideoHide -= OnVideoHide;
		if (goBackToHome)
			GameMgr.GoToHomeScene();
		else
			GameMgr.CloseFreeCoinScene();
	}

	public void OnBuyCoinBtnClick()
	{
		GameMgr.GoToShopScene();
	}

	/// <summary>
	/// Claims the daily bonus if it is due; otherwise it shakes the pressed button as feedback.
	/// </summary>
	public void OnDailyBonusBtnClick(BaseEventData eventData)
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("DailyBonus", "BtnClick");
		// The event trigger passes BaseEventData; the cast assumes a pointer event, and
		// pointerPress is the object that gets shaken.
		PointerEventData pdata = (PointerEventData)eventData;
		var anchor = pdata.pointerPress;
		// Stops the ready animation. Update will not restart it while the reward panel hides the
		// coin group.
		isShining = false;
		StopCoroutine("BonusReadyAnimation");
		NoCoinBgImage.SetActive(false);
		// Compares against the totalSeconds value last stored by Update or OnViewEnable, not a
		// fresh clock reading.
		if (totalSeconds >= Datastore.GameDb.dailyBonusTimeInSecond + GameMgr.DailyBonusTime)
		{
			ShowGetRewardView("DailyBonus");
		}
		else
			OGAnimation.Instance.Shake(anchor, 0.15f, 0.4f);
	}

	/// <summary>
	/// Shows the reward panel before opening the page. The paid flag and the coins are applied
	/// later in AddCoinAnimation when the player collects.
	/// </summary>
	public void OnFacebookLikeUsBtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("FBLike", "BtnClick");
		NoCoinBgImage.SetActive(false);
		ShowGetRewardView("FacebookLikeUs");
		Application.OpenURL("https://www.facebook.com/RentelorStudio/");
	}

	public void OnTwitterFollowUsBtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("TwitterFollowUs", "BtnClick");
		NoCoinBgImage.SetActive(false);
		ShowGetRewardView("TwitterFollowUs");
		Application.OpenURL("https://twitter.com/RentelorTweet/");
	}

	/// <summary>
	/// Starts a Facebook read-permission login; OnFBLoginComplete handles the outcome.
	/// </summary>
	public void OnFacebookLogInBtnClick()
	{
		// Removing before adding keeps exactly one subscription even if the button is tapped
		// several times.
		OG.Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;
		OG.Facebook.onReadPermissionLoginCompleteDelegate += OnFBLoginComplete;
		OG.Facebook.ReadPermissionLogin();
		NoCoinBgImage.SetActive(false);
	}

	/// <summary>
	/// On success it logs the event, shows an alert with the reward amount and grants the login
	/// coins. On failure it only shows an error alert.
	/// </summary>
	void OnFBLoginComplete()
	{
		if (OG.Facebook.IsAppLoggedIn && OG.Facebook.IsGetReadPermission)
		{
			OG.AnalyticsDmz.LogFBLoginEvent("FreeCoinScene");
			OG.NativeHelper.ShowAlert(ScriptLocalization.Get("Alert_FBConnectSuccessfulTitleText"),
									  string.Format(ScriptLocalization.Get("Alert_FBConnectSuccessfulMessageText"), Config.FaceBookLoginCoinValue),
									  ScriptLocalization.Get("Alert_CloseButtonText"),
									  ScriptLocalization.Get("Alert_AddFriendsButtonText"),
									  delegate (int btnIdx) {
										  // Index 0 is the close button and does nothing; the
										  // other button sends a Facebook invite request.
										  if (btnIdx == 0)
											  return;
										  OG.Facebook.SendInviteRequest(ScriptLocalization.Get("Alert_FBSendInviteRequestMessageText"), ScriptLocalization.Get("Alert_FBSendInviteRequestTitleText"));
									  });
			ShowGetRewardView("FacebookLogin");
			GameMgr.LoginEarnCoins();
		}
		else
		{
			OG.NativeHelper.ShowAlert(ScriptLocalization.Get("Alert_FBSignInFailedTitleText"), ScriptLocalization.Get("Alert_FBSignInFailedMessageText"), ScriptLocalization.Get("Alert_OkButtonText"));
		}

		// Unsubscribes after either outcome so a later login elsewhere does not pay here.
		OG.Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;
	}

	/// <summary>
	/// Plays a rewarded video only if one is loaded and the daily quota is not used up; otherwise
	/// it shows the no-video alert.
	/// </summary>
	public void OnWatchVideoBtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("WatchVideo", "BtnClick");
		if (OG.AdMgr.HasVideo() && Datastore.GameDb.videoDailyQuatus > 0)
		{
			// Subscribing with a single copy ensures one completion pays one reward.
			AdMgr.OnVideoComplete -= OnVideoComplete;
			AdMgr.OnVideoComplete += OnVideoComplete;
			Singleton<OGAdMgr>.Instance.ShowVideo();
			NoCoinBgImage.SetActive(false);
		}
		else
			GameMgr.ShowNoVideoAlert();
	}

	/// <summary>
	/// Pays for a finished video: records the key, grants coins, uses one unit of the daily quota
	/// and saves at once so the spent quota is kept.
	/// </summary>
	void OnVideoComplete()
	{
		// Must come before EarnCoins so rewardName is already "Video".
		ShowGetRewardView("Video");
		GameMgr.EarnCoins(rewardName);
		Datastore.GameDb.videoDailyQuatus -= 1;
		OG.AdMgr.OnVideoComplete -= OnVideoComplete;
		Datastore.SaveGameDbToDiskImmediately();
	}

	/// <summary>
	/// Removes both video handlers. It is never subscribed in this class; only OnBackBtnClick
	/// removes it.
	/// </summary>
	void OnVideoHide()
	{
		OG.AdMgr.OnVideoComplete -= OnVideoComplete;
		OG.AdMgr.OnVideoHide -= OnVideoHide;
	}

	/// <summary>
	/// Opens the store page for a cross-sell app and registers a handler that checks for installs
	/// when the store closes.
	/// </summary>
	public void OnCrossSellHard2BtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("Hard2", "BtnClick");
		Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore("606080169", "org.rentelor.games");
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate += OnOpenHard2Complete;
	}

	public void OnCrossSellTough2BtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("Tough2", "BtnClick");
		Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore("840066184", "com.rentelor.noone");
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate += OnOpenTough2Complete;
	}

	public void OnCrossSellMotorHeroBtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("MotorHero", "BtnClick");
		Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore("988641673", "com.rentelor.riskyrider");
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate += OnOpenEggCarComplete;
	}

	public void OnCrossSellEggCarBtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("EggCar", "BtnClick");
		Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore("989069742", "com.rentelor.eggcar");
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate += OnOpenHard2Complete;
	}

	/// <summary>
	/// Runs after the store closes: checks for any newly installed cross-sell app and pays it, then
	/// unsubscribes itself so it fires once.
	/// </summary>
	public void OnOpenHard2Complete()
	{
		DetectInstalledAppAndShowReward();
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate -= OnOpenHard2Complete;
	}

	public void OnOpenTough2Complete()
	{
		DetectInstalledAppAndShowReward();
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate -= OnOpenTough2Complete;
	}

	public void OnOpenMotorHeroComplete()
	{
		DetectInstalledAppAndShowReward();
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate -= OnOpenMotorHeroComplete;
	}

	public void OnOpenEggCarComplete()
	{
		DetectInstalledAppAndShowReward();
		Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate -= OnOpenEggCarComplete;
	}

	/// <summary>
	/// Collect button on the reward panel. It blocks touches and hides back during the coin
	/// animation, returns to the button list and starts AddCoinAnimation.
	/// </summary>
	public void OnGetRewardBtnClick()
	{
		OG.AnalyticsDmz.LogFreeCoinSceneEvent("CollectPanelBtn", "BtnClick");
		DisableFrontTouchPanel.SetActive(true);
		BackBtn.SetActive(false);
		ShowFreeCoinGroup();
		StartCoroutine("AddCoinAnimation");
	}

	/// <summary>
	/// Restarts the slide-in rather than running two copies at once.
	/// </summary>
	public void ShowFreeCoinGroup()
	{
		StopCoroutine("ShowFreeCoinGroupAnimation");
		StartCoroutine("ShowFreeCoinGroupAnimation");
	}

	/// <summary>
	/// Shows the no-coins banner after 0.3 s, grows it over 0.3 s and hides it again 8 s later.
	/// </summary>
	IEnumerator NoCoinsImageAnimation()
	{
		float time = 0.3f;
		NoCoinBgImage.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
		yield return new WaitForSeconds(time);
		NoCoinBgImage.SetActive(true);
		LeanTween.scale(NoCoinBgImage.GetComponent<RectTransform>(), new Vector3(1 * -1, 1 * -1, 1), time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(8f);
		NoCoinBgImage.SetActive(false);
	}

	/// <summary>
	/// Endless attention loop for a ready daily bonus: the badge flips by squashing its X scale to
	/// 0.1 and back while it rises 50 units and drops again, then the whole button pulses to 1.05.
	/// Only StopCoroutine or StopAllCoroutines ends it.
	/// </summary>
	IEnumerator BonusReadyAnimation()
	{
		float time = 0.1f;
		yield return new WaitForSeconds(0.3f);
		DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>().localPosition = new Vector2(165, 0);
		DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		// Each cycle lasts 0.1+0.1+0.1+0.3+0.1+0.1+3.5 = 4.4 s after the first 0.3 s delay.
		float axisX = 0.1f;
		while (true)
		{
			LeanTween.moveY(DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>(), 50, time * 2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, axisX, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, 1, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);

			LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, axisX, time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveY(DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>(), 0, time * 2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, 1, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time * 3f);

			LeanTween.scale(DailyBonusBtn.GetComponent<RectTransform>(), Vector3.one * 1.05f, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			LeanTween.scale(DailyBonusBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(time);
			yield return new WaitForSeconds(3.5f);
		}
	}

	/// <summary>
	/// Reveals the reward panel. It fades every image and text under the reward text's parent to
	/// transparent, scales the panel up from zero, plays a gift and shine burst, then fades in the
	/// amount.
	/// </summary>
	IEnumerator GetRewardAnimation()
	{
		// GetComponentsInChildren also returns the parent itself, so its own Image or Text is made
		// transparent as well.
		foreach (Transform child in RewardText.transform.parent.GetComponentsInChildren<Transform>())
		{
			if (child.GetComponent<Image>() != null)
			{
				Color curColor = child.GetComponent<Image>().color;
				child.GetComponent<Image>().color = new Color(curColor.r, curColor.g, curColor.b, 0);
			}
			if (child.GetComponent<Text>() != null)
			{
				Color curColor = child.GetComponent<Text>().color;
				child.GetComponent<Text>().color = new Color(curColor.r, curColor.g, curColor.b, 0);
			}
		}
		float time = 0.3f;
		FreeCoinsGroup.SetActive(false);
		GetRewardGroup.GetComponent<RectTransform>().localScale = Vector3.zero;
		BackBtn.SetActive(false);
		// Scaling from zero to one over 0.3 s gives the pop-in.
		GetRewardGroup.SetActive(true);
		LeanTween.scale(GetRewardGroup.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);

		Gift1Image.GetComponent<Image>().color = Color.white;
		Gift2Image.GetComponent<Image>().color = Color.white;
		RewardShineImage.GetComponent<Image>().color = new Color32(44, 44, 44, 150);
		time = 1f;
		// Picks the amount shown for each key. An unknown key leaves the previous text in place.
		if (rewardName == "FacebookLogin")
			RewardText.text = Config.FaceBookLoginCoinValue.ToString();
		else if (rewardName == "FacebookLikeUs")
			RewardText.text = Config.FacebookLikeUsCoinValue.ToString();
		else if (rewardName == "DailyBonus")
			RewardText.text = GameMgr.testingVariable.DailyBonusCoinNormalValue.ToString();
		else if (rewardName == "Video")
			RewardText.text = GameMgr.testingVariable.WatchVideoCoinValue.ToString();
		else if (rewardName == "TwitterFollowUs")
			RewardText.text = Config.TwitterFollowUsCoinValue.ToString();
		else if (rewardName == "CrossSellTough2")
			RewardText.text = Config.Tough2InstalledCoinValue.ToString();
		else if (rewardName == "CrossSellHard2")
			RewardText.text = Config.Hard2InstalledCoinValue.ToString();
		else if (rewardName == "CrossSellMotorHero")
			RewardText.text = Config.MotorHeroInstalledCoinValue.ToString();
		else if (rewardName == "CrossSellEggCar")
			RewardText.text = Config.EggCarInstalledCoinValue.ToString();
		time = 0.5f;
		yield return new WaitForSeconds(0.3f);
		// Shine grows to 2.5x in 0.5 s and turns 180 degrees over 2 s. When the turn ends, its
		// tweens are cancelled and it shrinks to nothing.
		LeanTween.scale(RewardShineImage.GetComponent<RectTransform>(), Vector3.one * 2.5f, time);
		LeanTween.rotate(RewardShineImage.GetComponent<RectTransform>(), 180f, time * 4f).setOnComplete(() =>
		{
			LeanTween.cancel(RewardShineImage.GetComponent<RectTransform>().gameObject);
			LeanTween.scale(RewardShineImage.GetComponent<RectTransform>(), Vector3.zero, time);
		});
		// Waits 1.5 s before fading out the gifts, then fades out the shine and gifts, and finally
		// fades in the amount text, the first sibling text and the third sibling image.
		yield return new WaitForSeconds(time * 3f);
		LeanTween.alpha(Gift1Image.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(Gift2Image.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.3f);
		time = 0.3f;
		LeanTween.alpha(Gift1Image.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(Gift2Image.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(RewardShineImage.GetComponent<RectTransform>(), 0f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		LeanTween.textAlpha(RewardText.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.textAlpha(RewardText.transform.parent.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.alpha(RewardText.transform.parent.GetChild(2).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
	}

	/// <summary>
	/// Hides the reward panel, drops the coin group in from y 800 to 110 over 0.3 s and then fades
	/// the buy button in.
	/// </summary>
	IEnumerator ShowFreeCoinGroupAnimation()
	{
		GetRewardGroup.SetActive(false);
		BackBtn.SetActive(true);
		float time = 0.3f;
		// White minus black is white with zero alpha, so the buy button starts invisible and its
		// fade-in shows it.
		BuyCoinBtn.GetComponent<Image>().color = Color.white - Color.black;
		BuyCoinBtn.transform.GetChild(0).GetComponent<Text>().color = Color.white - Color.black;
		BuyCoinBtn.GetComponent<RectTransform>().localPosition = new Vector2(0, -900 - PopUpBgImage.GetComponent<RectTransform>().sizeDelta.y);
		// The buy button is placed using the background height set by the layout coroutine,
		// keeping it below the rows.
		FreeCoinsGroup.GetComponent<RectTransform>().localPosition = new Vector2(0, 800f);
		FreeCoinsGroup.SetActive(true);
		LeanTween.moveY(FreeCoinsGroup.GetComponent<RectTransform>(), 110f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		LeanTween.alpha(BuyCoinBtn.GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.textAlpha(BuyCoinBtn.transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Runs after collect: pays any reward still owed, bursts 25 coins, counts the total up,
	/// shrinks the used button and rebuilds the view.
	/// </summary>
	IEnumerator AddCoinAnimation()
	{
		float time = 0.3f;
		int itemPositionY = 0;
		// Height the coins burst from: the social group's y, 600 for the daily bonus, 0 for video,
		// or the cross-sell group's y.
		if (rewardName == "FacebookLogin" || rewardName == "TwitterFollowUs" || rewardName == "FacebookLikeUs")
			itemPositionY = (int)SocialBtnGroup.GetComponent<RectTransform>().localPosition.y;
		else if (rewardName == "DailyBonus")
			itemPositionY = 600;
		else if (rewardName == "Video")
			itemPositionY = 0;
		else if (rewardName == "CrossSellTough2" || rewardName == "CrossSellHard2" || rewardName == "CrossSellMotorHero" || rewardName == "CrossSellEggCar")
			itemPositionY = (int)CrossSellBtnGroup.GetComponent<RectTransform>().localPosition.y;
		// Resets the badge and the button scale, which the ready animation may have left midway.
		DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>().localScale = Vector3.one;
		DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>().localPosition = new Vector2(165, 0);
		DailyBonusBtn.GetComponent<RectTransform>().localScale = Vector3.one;

		// Waits 0.8 s for the panel swap before applying the reward.
		yield return new WaitForSeconds(0.8f);

		// Daily bonus is paid here: it counts the claim, restarts the countdown, stores now as the
		// new claim time and grants the coins. Update then shows the timer again.
		if (rewardName == "DailyBonus")
		{
			Datastore.GameDb.dailyBonusBtnClickCount += 1;
			timerCounting = true;
			Datastore.GameDb.dailyBonusTimeInSecond = (int)DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
			GameMgr.SetDailyBonusTime();
			GameMgr.EarnCoins(rewardName);
		}
		else if (rewardName == "Video")
		{
			WatchVideoBtn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			WatchVideoBtn.transform.GetChild(0).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			WatchVideoBtn.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}
		else if (rewardName == "FacebookLogin")
		{
			FBLogInBtn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			FBLogInBtn.transform.GetChild(2).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			FBLogInBtn.transform.GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}
		else if (rewardName == "FacebookLikeUs")
		{
			// Like and follow are paid here on collect. Login, video and cross-sell rewards were
			// paid already when their panel was shown.
			Datastore.GameDb.hasFacebookLikeUsGetCoins = true;
			GameMgr.EarnCoins(rewardName);
			FBLikeUsBtn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			FBLikeUsBtn.transform.GetChild(2).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			FBLikeUsBtn.transform.GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}
		else if (rewardName == "TwitterFollowUs")
		{
			Datastore.GameDb.hasTwitterFollowUsGetCoins = true;
			GameMgr.EarnCoins(rewardName);
			TwitterFollowUsBtn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			TwitterFollowUsBtn.transform.GetChild(2).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			TwitterFollowUsBtn.transform.GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}
		else if (rewardName == "CrossSellTough2")
		{
			CrossSellTough2Btn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			CrossSellTough2Btn.transform.GetChild(2).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			CrossSellTough2Btn.transform.GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}
		else if (rewardName == "CrossSellHard2")
		{
			CrossSellHard2Btn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			CrossSellHard2Btn.transform.GetChild(2).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			CrossSellHard2Btn.transform.GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}
		else if (rewardName == "CrossSellMotorHero")
		{
			CrossSellMotorHeroBtn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			CrossSellMotorHeroBtn.transform.GetChild(2).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			CrossSellMotorHeroBtn.transform.GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}
		else if (rewardName == "CrossSellEggCar")
		{
			CrossSellEggCarBtn.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			CrossSellEggCarBtn.transform.GetChild(2).GetComponent<Image>().color = new Color32(93, 93, 93, 255);
			CrossSellEggCarBtn.transform.GetChild(0).GetComponent<Text>().color = new Color32(93, 93, 93, 255);
		}

		// Spawns 25 coins at a random horizontal offset within 500 units of the centre and up to
		// 400 units below the burst height, each with a small sideways push.
		OGAudioMgr.Instance.PlaySfx(GameMgr.Audios.ExplodeCoinsSFX);
		for (int coin = 0; coin < 25; coin++)
		{
			var dropCoinPosition = new Vector3(UnityEngine.Random.Range(500, -500), itemPositionY + UnityEngine.Random.Range(0, -400));
			GameObject clone = Instantiate(IconCoinTemplate, CoinCollectGroup.transform);
			clone.transform.localPosition = dropCoinPosition;
			clone.GetComponent<RectTransform>().localScale = Vector3.one;
			clone.SetActive(true);
			clone.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-20, 20), 0));
			clone.GetComponent<CoinCollect>().ShowCoinCollect();
		}
		// After 1 s each spawned coin is set to fly to the counter.
		yield return new WaitForSeconds(1);
		OGAudioMgr.Instance.StopSFX(GameMgr.Audios.ExplodeCoinsSFX);
		foreach (Transform child in CoinCollectGroup.transform)
		{
			child.GetComponent<CoinCollect>().IsShowFly = true;
		}
		yield return new WaitForSeconds(0.1f);

		OGAudioMgr.Instance.PlaySfx(GameMgr.Audios.CollectCoinsSFX);
		// CoinTextAnimation and the 0.6 s wait both last 25 x 0.024 = 0.6 s, so the count-up ends
		// just as the coroutine is stopped.
		StartCoroutine("CoinTextAnimation");
		LeanTween.scale(SceneMgr.GetScene<TotalCoinScene>().TotalCoinText.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(0.6f);

		StopCoroutine("CoinTextAnimation");
		// Replaces the animated number with the real total, because the count-up only approximates
		// it.
		GameMgr.RefreshTotalCoinText();
		foreach (Transform child in CoinCollectGroup.transform)
		{
			Destroy(child.gameObject);
		}

		// The used social or cross-sell button shrinks to half size; the daily bonus and video
		// buttons are left as they are.
		if (rewardName == "FacebookLogin")
			LeanTween.scale(FBLogInBtn.GetComponent<RectTransform>(), Vector3.one * 0.5f, time).setEase(LeanTweenType.easeInOutSine);
		else if (rewardName == "FacebookLikeUs")
			LeanTween.scale(FBLikeUsBtn.GetComponent<RectTransform>(), Vector3.one * 0.5f, time).setEase(LeanTweenType.easeInOutSine);
		else if (rewardName == "TwitterFollowUs")
			LeanTween.scale(TwitterFollowUsBtn.GetComponent<RectTransform>(), Vector3.one * 0.5f, time).setEase(LeanTweenType.easeInOutSine);
		else if (rewardName == "CrossSellTough2")
			LeanTween.scale(CrossSellTough2Btn.GetComponent<RectTransform>(), Vector3.one * 0.5f, time).setEase(LeanTweenType.easeInOutSine);
		else if (rewardName == "CrossSellHard2")
			LeanTween.scale(CrossSellHard2Btn.GetComponent<RectTransform>(), Vector3.one * 0.5f, time).setEase(LeanTweenType.easeInOutSine);
		else if (rewardName == "CrossSellMotorHero")
			LeanTween.scale(CrossSellMotorHeroBtn.GetComponent<RectTransform>(), Vector3.one * 0.5f, time).setEase(LeanTweenType.easeInOutSine);
		else if (rewardName == "CrossSellEggCar")
			LeanTween.scale(CrossSellEggCarBtn.GetComponent<RectTransform>(), Vector3.one * 0.5f, time).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(0.3f);
		LeanTween.scale(SceneMgr.GetScene<TotalCoinScene>().TotalCoinText.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutSine);
		// Rebuilds the popup, which hides the buttons just claimed and lays the rows out again.
		PrepareView();
		yield return new WaitForSeconds(0.2f);
		DisableFrontTouchPanel.SetActive(false);
		BackBtn.SetActive(true);
		// If the detect check passes it only logs an analytics event. Otherwise, on iOS builds
		// that are not paid, with config allowing it, every third daily claim (count 3, 6, 9...)
		// opens the paid-ad popup.
		if (NativeHelper.DetectApp("comrentelor0006", "comrentelortrickpaid") || NativeHelper.DetectApp("comrentelortrickpaid", "comrentelortrickpaid"))
			OG.AnalyticsDmz.PaidAdsSceneEvent("Installed");
		else if (rewardName == "DailyBonus" && !OGKey.IsPaidVersion && OGPlatform.IsIOS && Config.IsShowPaidAds && Datastore.GameDb.dailyBonusBtnClickCount % 3 == 0)
			GameMgr.PopupPaidAdScene();
		// Cleared so that no later animation reads a finished reward key.
		rewardName = string.Empty;
	}

	/// <summary>
	/// Counts the visible total up in 25 steps of dealNum. For example, a video with start 100
	/// shows 100, 102 ... 148.
	/// </summary>
	IEnumerator CoinTextAnimation()
	{
		// Strips thousands separators before parsing. Int32.Parse throws if the text is not then
		// plain digits.
		int startNum = Int32.Parse(SceneMgr.GetScene<TotalCoinScene>().TotalCoinText.text.Replace(",", string.Empty));
		int dealNum = 1;
		if (rewardName == "FacebookLogin" || rewardName == "FacebookLikeUs" || rewardName == "TwitterFollowUs")
			dealNum = 4;
		else if (rewardName == "DailyBonus")
			dealNum = 1;
		else if (rewardName == "Video")
			dealNum = 2;
		else if (rewardName == "CrossSellTough2" || rewardName == "CrossSellHard2" || rewardName == "CrossSellMotorHero" || rewardName == "CrossSellEggCar")
			dealNum = 6;
		// Each step also sets the text to 1.2x scale. The scale tween started alongside eases it
		// back to normal.
		for (int step = 0; step < 25; step++)
		{
			SceneMgr.GetScene<TotalCoinScene>().TotalCoinText.GetComponent<RectTransform>().localScale = Vector3.one * 1.2f;
			SceneMgr.GetScene<TotalCoinScene>().TotalCoinText.text = (startNum + (step * dealNum)).ToString();
			yield return new WaitForSeconds(0.024f);
		}
	}

	/// <summary>
	/// Auto-collects a daily bonus that is already due when the popup opens. It blocks touches,
	/// plays one badge flip and pulse cycle, then opens the reward panel.
	/// </summary>
	IEnumerator DelayToAutoCollectFreeCoins()
	{
		// Stays on until the player collects and AddCoinAnimation finishes.
		DisableFrontTouchPanel.SetActive(true);
		float time = 0.1f;
		yield return new WaitForSeconds(0.8f);
		LeanTween.moveY(DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>(), 50, time * 2f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, 0.1f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, 1, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);

		LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, 0.1f, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveY(DailyBonusBtn.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>(), 0, time * 2f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		LeanTween.scaleX(DailyBonusBtn.transform.GetChild(1).GetChild(1).gameObject, 1, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time * 3f);

		LeanTween.scale(DailyBonusBtn.GetComponent<RectTransform>(), Vector3.one * 1.05f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		LeanTween.scale(DailyBonusBtn.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);

		yield return new WaitForSeconds(0.3f);
		// Total delay before the reward panel is 0.8+0.1+0.1+0.1+0.3+0.1+0.1+0.3 = 1.9 s.
		ShowGetRewardView("DailyBonus");
	}
}

/*
 * Ties the game's startup, store purchases and restores, ad and rate-us hooks, and save-data
 * migration to the shared OG services. Init runs once at startup: it prepares the saved GameDb,
 * fills in missing store products, and subscribes handlers to store, ad, rate-us and debug-menu
 * events. Purchases and restores share the isIapBtnPointerDown guard, which the store callbacks
 * clear. Restores also use isAllRestore, isRestoring and the result dictionary so that
 * product-by-product results can be merged into one alert. Saved stage records are migrated by
 * schema version, then re-ordered and rebuilt against the current stage settings.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using System.Linq;
using com.rentelor;
using I2.Loc;

public class OGEngineDmz : Singleton<OGEngineDmz>
{
  // ********** for restore check, java side restored one by one, need to sum up
  private Dictionary<string, bool> restoreCompleteCheckList = new Dictionary<string, bool>();
  public int restoreCompleteCount = 0;
  /// <summary>
  /// On iOS, restoreCompleteCount is compared with this value to decide that every restore result
  /// has arrived.
  /// </summary>
  private int iosRestoreProductCount = 0;
  /// <summary>
  /// Guards against starting a second restore-all run; it is cleared when the summary alert is
  /// about to be shown.
  /// </summary>
  private bool isAllRestore = false;
  /// <summary>
  /// Handshake for RestoreAction: set before each product restore and cleared by the restore
  /// callback so the coroutine moves on.
  /// </summary>
  private bool isRestoring = false;

  /// <summary>
  /// Blocks repeated shop button taps until the store reports back; both IAP callbacks clear it.
  /// </summary>
  private bool isIapBtnPointerDown = false;

  #region init game

  /// <summary>
  /// Each call adds the event handlers again, so this should run only once.
  /// </summary>
  public void Init()
  {
    Application.targetFrameRate = OGKey.GameFps;

    // Must come before the alerts below, since it sets the alert flags for new users and migrated
    // users.
    InitGameDb();
    OG.Backdoor.onBackdoorAuthorizedDelegate += PopulateGameHackToBackdoor;

    // Adds a store entry for each IapProductID name not already in the list. Names containing
    // "_ad" are non-consumable. The price subtracts 3 from enum values above 3 and then subtracts
    // 0.01, so a value of 5 becomes 2 and then 1.99.
    foreach (OGKey.IapProductID product_id in Enum.GetValues(typeof(OGKey.IapProductID)).Cast<OGKey.IapProductID>().ToList())
    {
      if (OG.Iap.ProductDataList.Find(x => x.productId == Enum.GetName(typeof(OGKey.IapProductID), product_id)) == null)
      {
        OG.Iap.ProductDataList.Add(new OGIapProductData()
        {
          productId = Enum.GetName(typeof(OGKey.IapProductID), product_id),
          isConsumable = Enum.GetName(typeof(OGKey.IapProductID), product_id).Contains("_ad") ? false : true,
          priceString = "USD $" + (((int)product_id > 3 ? (int)product_id - 3 : (int)product_id) - 0.01f).ToString()
        });
      }
    }

    OG.Iap.UpdateCurrencyFromStore();
    OG.Iap.OnPurchaseProductComplete += new OGIapDelegate(OGIapOnPurchaseComplete);
    OG.Iap.OnRestoreProductComplete += new OGIapDelegate(OGIapOnRestorePurchaseComplete);

    OG.AdMgr.OnVideoShow += OnVideoShow;
    OG.AdMgr.OnVideoHide += OnVideoHide;

    OG.RateUs.onRateUsAlertClosedDelegate += onRateUsAlertClosedDelegate;

    // 放在取得 datastore 之後，準備好遊戲資料給 Firebase
    OG.AnalyticsDmz.PostAndUpdateDataToServer();

    // A false flag means the alert is still pending. It is set and saved right after showing, so
    // the alert appears once per migration.
    if (!OG.Datastore.GameDb.IsShowWhatsNewAlert)
    {
      ShowWhatsNewAlert();
      OG.Datastore.GameDb.IsShowWhatsNewAlert = true;
      OG.Datastore.GameDb.SaveDb();
    }
  }

  public void ShowWhatsNewAlert()
  {
    if (OGKey.IsPaidVersion)
    {
      Singleton<OGNativeHelper>.Instance.ShowAlert("Merry Christmas, Pro Genius!", "Enjoy the gifts we prepared especially for you!\n- 101 Fun Puzzles\n- All Clues & Solutions Available\n- 1,000 Free Coins\n- Christmas Theme & Soundtrack", "Awesome!", OnWhatsNewAlertDismissed);
    }
    else
    {
      Singleton<OGNativeHelper>.Instance.ShowAlert("App Updated to v" + OGKey.AppVersion, "1) 10 new stage (111 questions)\n2) New Game Rule (time limit)", "Awesome!", OnWhatsNewAlertDismissed);
    }
  }

  void OnWhatsNewAlertDismissed(int buttonIndex)
  {
    // The new-rules alert follows the what's-new alert only once, and the flag is set before the
    // alert is shown.
    if (!OG.Datastore.GameDb.hasShownNewRulesAlert)
    {
      OG.Datastore.GameDb.hasShownNewRulesAlert = true;
      HomeScene.ShowNewRulesToOldUserAlert();
      OG.Datastore.SaveGameDbToDisk();
    }
  }

  public void Show104Alert()
  {
    // Returns unless the geo lookup has loaded and reports the TW country code.
    if (OG.Geoip.m_db == null || OG.Geoip.m_db.country.iso_code != "TW") { return; }

    string title = "加入我們的台北團隊";
    string message = "你渴望做出風靡全球的Mobile Game嗎？\nRentelor Studio幫助你達成夢想！\n\n我們是台灣少有的原創手遊設計團隊，\n至今已設計出超過8款排名全世界第一名的手機遊戲！\n\n如果你對於設計大眾化的休閒類型遊戲有滿腔熱血，\n歡迎加入我們！";
    string cancelText = "不用了謝謝";
    string otherText = "前往104職缺";
    OnAlertDismissedDelegate onDismissedCallback = On104AlertDismissed;

    Singleton<OGNativeHelper>.Instance.ShowAlert(title, message, cancelText, otherText, onDismissedCallback);
  }

  private void On104AlertDismissed(int buttonIndex)
  {
    // Index 1 is the second (other) button; the coroutine is started by name, so renaming
    // GoTo104Web breaks this call.
    if (buttonIndex == 1)
    {
      StartCoroutine("GoTo104Web");
    }
  }

  IEnumerator GoTo104Web()
  {
    // Waits half a second after the alert is dismissed before leaving the app to open the URL.
    yield return new WaitForSeconds(0.5f);

    Application.OpenURL(OGKey.TaiwanHiringUrl);
  }
  #endregion

  #region shop scene
  public void ShopScene_OnBuyCoinButtonClick(string productName)
  {
    // Ignores taps until OGIapOnPurchaseComplete clears the flag.
    if (isIapBtnPointerDown) { return; }
    isIapBtnPointerDown = true;

    // Builds the store id from a suffix. The paid version appends "_paid". The free version
    // appends "_ad" until a coin purchase is recorded, so "trick_coins_100" becomes
    // "trick_coins_100_ad" for a first-time buyer.
    string productId = productName;

    if (OGKey.IsPaidVersion)
    {
      productId += "_paid";
    }
    else
    {
      productId += OG.Datastore.GameDb.hasBoughtCoin ? string.Empty : "_ad";
    }

    OG.Iap.PurchaseProduct(productId, OG.Datastore.GameDb.hasBoughtCoin);
  }

  public void ShopScene_OnRestoreButtonClick()
  {
    if (isIapBtnPointerDown) { return; }
    isIapBtnPointerDown = true;

    // The tap guard is already set here, so a repeated restore-all press leaves it set until a
    // store callback arrives.
    if (isAllRestore) { return; }
    isAllRestore = true;

    restoreCompleteCheckList.Clear();

    // iOS restores everything with one call and an empty id, and results come back through
    // OGIapOnRestorePurchaseComplete. Other platforms restore each product in turn.
    if (OGPlatform.IsIOS)
    {
      iosRestoreProductCount = 0;
      OG.Iap.RestoreProduct(string.Empty, false);
    }
    else
    {
      // Stopping first ensures that only one RestoreAction loop is running.
      StopCoroutine("RestoreAction");
      StartCoroutine("RestoreAction");
    }
  }

  IEnumerator RestoreAction()
  {
    foreach (OGKey.IapProductID product_id in Enum.GetValues(typeof(OGKey.IapProductID)).Cast<OGKey.IapProductID>().ToList())
    {
      isRestoring = true;
      // Restores one product, then waits for its callback to clear isRestoring before moving to
      // the next one. The flag passed is true unless the name contains "_ad".
      OG.Iap.RestoreProduct(Enum.GetName(typeof(OGKey.IapProductID), product_id), Enum.GetName(typeof(OGKey.IapProductID), product_id).Contains("_ad") ? false : true);
      yield return new WaitUntil(() => isRestoring == false);
    }
    isRestoring = false;
    isAllRestore = false;
    ShowAlert();
    yield return null;
  }

  private void ShowAlert()
  {
    // Shows the success message if any recorded restore succeeded; an empty dictionary gives the
    // failure message.
    bool isAtLeastOnceSuccessfullyRestored = false;
    foreach (bool isSuccess in restoreCompleteCheckList.Values)
    {
      if (isSuccess)
      {
        isAtLeastOnceSuccessfullyRestored = true;
        showRestorePurchaseAlert(true);
        break;
      }
    }

    if (isAtLeastOnceSuccessfullyRestored == false)
    {
      showRestorePurchaseAlert(false);
    }
  }
  #endregion

  #region iap
  private void OGIapOnPurchaseComplete(string productId, bool isSuccess)
  {
    // Cleared before the result check so the shop buttons work again even after a failed purchase.
    isIapBtnPointerDown = false;

    if (isSuccess == false) { return; }

    // Setting this stops the "_ad" suffix on later purchases and makes ShowBanner return early.
    OG.Datastore.GameDb.hasBoughtCoin = true;
    GM.GameMgr.EarnCoinsAndRefreshCoinText(productId);

    OG.AdMgr.DisableBannerAndInterstitial();
    OG.CrossSell.DisableFullAd();
  }

  private void OGIapOnRestorePurchaseComplete(string productId, bool isSuccess)
  {
    // save restore check
    if (!restoreCompleteCheckList.ContainsKey(productId))
    {
      restoreCompleteCheckList.Add(productId, isSuccess);
      restoreCompleteCount++;

      if (OGPlatform.IsIOS && iosRestoreProductCount == restoreCompleteCount)
      {
        isRestoring = false;
        isAllRestore = false;
        ShowAlert();
      }
    }

    isRestoring = false;
    isIapBtnPointerDown = false;

    if (isSuccess == false) { return; }

    // These three products grant coins only while no coin purchase is recorded. Because
    // hasBoughtCoin is set true below, the first one restored in a run grants coins and the later
    // ones grant nothing.
    if (productId == "trick_coins_100_ad" || productId == "trick_coins_300_ad" || productId == "trick_coins_900_ad")
    {
      if (!OG.Datastore.GameDb.hasBoughtCoin)
      {
        GM.GameMgr.EarnCoinsAndRefreshCoinText(productId);
      }
    }
    else
    {
      GM.GameMgr.EarnCoinsAndRefreshCoinText(productId);
    }

    OG.Datastore.GameDb.hasBoughtCoin = true;
    // Saved at once, since the purchase state controls ads and later coin grants.
    OG.Datastore.SaveGameDbToDiskImmediately();
    OG.AdMgr.DisableBannerAndInterstitial();
    OG.CrossSell.DisableFullAd();
  }

  private void showRestorePurchaseAlert(bool isSuccess)
  {
    string titleText = ScriptLocalization.Get("Alert_RestorePurchaseTitleText");
    string messageText = ScriptLocalization.Get("Alert_RestorePurchaseMessageText");

    if (isSuccess)
    {
      messageText = ScriptLocalization.Get("Alert_RestorePurchaseSuccessMessageText");
    }

    string okButtonText = ScriptLocalization.Get("Alert_OkButtonText");
    OG.NativeHelper.ShowAlert(titleText, messageText, okButtonText);
  }
  #endregion

  #region ad

  public void HomeScene_OnShow()
  {
    OG.CrossSell.ShowFullAdIfConditionsAndTimingOk();
  }

  public void SettingScene_OnShow()
  {
    OG.Backdoor.ShowKnob();
  }

  public void SettingScene_OnClose()
  {
    OG.Backdoor.HideKnob();
  }

  public void GameMgr_GameOverAfterSetScore()
  {
    OG.AdMgr.RefreshBannerIfNeeded();

    // If the rate-us prompt is shown, the method returns so no interstitial appears on the same
    // game over.
    if (GM.GameMgr.CurStageNum > OG.Remote.Config.ShowRateUsStageNum && OG.RateUs.ShowIncentRateUsIfConditionsAndTimingOk())
    {
      return;
    }

    // Free version only, and only past the remote-configured stage. The stage is recorded only
    // when an interstitial actually shows.
    if (!OGKey.IsPaidVersion && GM.GameMgr.CurStageNum > OG.Remote.Config.OGAdMgrInterstitialFirstShowStageNumber && OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk())
    {
      OG.Datastore.GameDb.lastShowFullAdStageNum = GM.GameMgr.CurStageNum;
    }
  }

  public void ShowBanner()
  {
    // Skips if a banner is already up or the player has bought coins.
    if (OG.AdMgr.IsShowingBannerAd || OG.Datastore.GameDb.hasBoughtCoin) { return; }

    if (OG.AdMgr.ShowBannerIfConditionsAndTimingOk())
    {
      Debug.Log("Show");
      // Saved only on the first banner shown, so later calls do not rewrite the save file.
      if (!OG.Datastore.GameDb.hasShownBannerTimeCountAnimation)
      {
        OG.Datastore.GameDb.hasShownBannerTimeCountAnimation = true;
        OG.Datastore.SaveGameDbToDisk();
      }
      GM.SceneMgr.GetScene<StageScene>().BannerBgImage.SetActive(true);
    }
  }

  #endregion

  #region GameDb patch

  private void InitGameDb()
  {
    // New users get the latest schema directly, so the migration loop never runs for them. Their
    // alert flags start as already shown.
    if (OG.Datastore.GameDb.isVirginDb)
    {
      InitValuesForNewUsers();

      // It's unnecessary to Patch It
      OG.Datastore.GameDb.gameDbSchemaVersion = GameDb.LatestGameDbSchemaVersion;
      OG.Datastore.GameDb.IsShowWhatsNewAlert = true; // true 表示已顯示
      OG.Datastore.GameDb.hasShownNewRulesAlert = true; // true 表示已顯示
      // new user history
      OG.Datastore.GameDb.userVersionHistory = OGKey.AndroidAppVersion + ",";
    }
    else
    {
      PatchValuesForOldUsers();
    }

    // The order matters here. CheckAndUpdateStageOrder writes the new order into the saved stages,
    // and RefreshStageData then copies that order into the rebuilt list.
    PopulateReadOnlyData();

    CheckAndUpdateStageOrder();

    RefreshStageData();

    // Cleared only after setup, so a run that stops early repeats the new-user path on the next
    // launch.
    OG.Datastore.GameDb.isVirginDb = false;
    OG.Datastore.SaveGameDbToDisk();
  }

  private void InitValuesForNewUsers()
  {
    // clear all old record
    OG.Datastore.GameDb.stages.Clear();

    // Uses <=, so TotalStageNum + 1 records are created, and StagesSetting must hold at least that
    // many entries.
    for (int i = 0; i <= GM.StageData.TotalStageNum; i++)
    {
      OG.Datastore.GameDb.stages.Add(new GameDb.Stage() { sku = GM.StageData.StagesSetting[i].sku, order = GM.StageData.StagesSetting[i].order });
    }

    if (OGKey.IsPaidVersion)
    {
      OG.Datastore.GameDb.totalCoinsEarned += 1000;
    }
  }

  private void CheckAndUpdateStageOrder()
  {
    // 更新關卡順序 避免使用者進度被改變
    foreach (GameDb.Stage savedStage in OG.Datastore.GameDb.stages)
    {
      StageData.StageSetting stageData = GM.StageData.StagesSetting.Find(x => x.sku == savedStage.sku);
      if (stageData == null) { continue; }

      // A solved stage is flagged as repeated when its order changed to a value at or past
      // highestStageNum, with -1 orders excluded. For example, saved order 3 moved to 12 with
      // highest 10 gets flagged. The new order is adopted in every case.
      if (stageData.order != -1
          && stageData.order != savedStage.order
          && savedStage.isSolved == true
          && stageData.order >= OG.Datastore.GameDb.highestStageNum)
      {
        savedStage.isStageRepeated = true;
      }

      savedStage.order = stageData.order;
    }
  }

  /// <summary>
  /// Rebuilds the list in StagesSetting order. Progress fields are kept for skus that are still
  /// present, new skus start fresh, and saved stages whose sku is gone are dropped. Only the listed
  /// fields carry over.
  /// </summary>
  private void RefreshStageData()
  {
    List<GameDb.Stage> newGameDbStages = new List<GameDb.Stage>();

    foreach (StageData.StageSetting stageData in GM.StageData.StagesSetting)
    {
      GameDb.Stage savedStage = OG.Datastore.GameDb.stages.Find(x => x.sku == stageData.sku);

      // 遊戲數值改過的，將舊存檔內容移轉到新檔案
      if (savedStage != null)
      {
        GameDb.Stage newStage = new GameDb.Stage()
        {
          sku = savedStage.sku,
          order = savedStage.order,
          numOfWrong = savedStage.numOfWrong,
          isSolved = savedStage.isSolved,
          hasUsedClue = savedStage.hasUsedClue,
          hasUsedSolution = savedStage.hasUsedSolution,
          accumTimeInSecond = savedStage.accumTimeInSecond,
          isStageRepeated = savedStage.isStageRepeated
        };

        newGameDbStages.Add(newStage);
      }
      else
      {
        GameDb.Stage newStage = new GameDb.Stage()
        {
          sku = stageData.sku,
          order = stageData.order
        };

        newGameDbStages.Add(newStage);
      }
    }

    OG.Datastore.GameDb.stages.Clear();
    OG.Datastore.GameDb.stages = newGameDbStages;
  }

  private void PatchValuesForOldUsers()
  {
    // 每一次讀檔的時候都檢查一下目前資料庫結構，根據目前資料庫結構來做資料移轉
    while (OG.Datastore.GameDb.gameDbSchemaVersion < GameDb.LatestGameDbSchemaVersion)
    {
      switch (OG.Datastore.GameDb.gameDbSchemaVersion)
      {
        case 1:
          // 1 -> 2 show alert
          OG.Datastore.GameDb.IsShowWhatsNewAlert = false;
          break;
        case 2:
          // schema 2 -> 3 讓其顯示 What's new alert
          OG.Datastore.GameDb.IsShowWhatsNewAlert = false;
          // For example, an iq of 120 gives 180.
          OG.Datastore.GameDb.numOfWorng = 300 - OG.Datastore.GameDb.iq;
          break;
        case 3:
          // 3 -> 4 show alert
          OG.Datastore.GameDb.IsShowWhatsNewAlert = false;
          break;
        case 4:
          // Marks the user as having had version 6.0, and resets both alert flags so they show
          // again.
          if (!OG.Datastore.GameDb.userVersionHistory.Contains("6.0")) { OG.Datastore.GameDb.userVersionHistory = "6.0," + OG.Datastore.GameDb.userVersionHistory; }
          // 4 -> 5
          OG.Datastore.GameDb.totalTimeLimitMinutes = OGGameKey.GeniusTimeLimitInMinute;
          OG.Datastore.GameDb.hasShownNewRulesAlert = false;
          OG.Datastore.GameDb.IsShowWhatsNewAlert = false;
          OG.Datastore.GameDb.startNewRulePassedTimeInSecond = OG.Datastore.GameDb.gameTimeInSecond;
          break;
        case 5:
          // 5 -> 6
          if (!OG.Datastore.GameDb.userVersionHistory.Contains("5.") || !OG.Datastore.GameDb.userVersionHistory.Contains("4.")
                  || !OG.Datastore.GameDb.userVersionHistory.Contains("3.") || !OG.Datastore.GameDb.userVersionHistory.Contains("2.")
                  || !OG.Datastore.GameDb.userVersionHistory.Contains("1.")
                  )
          {
            OG.Datastore.GameDb.IsShowWhatsNewAlert = true;
            OG.Datastore.GameDb.hasShownNewRulesAlert = true;
          }
          break;
        default:
          break;
      }

      // History entries end with a comma, so the Contains check stops the current version being
      // appended twice.
      if (!OG.Datastore.GameDb.userVersionHistory.Contains(OGKey.AndroidAppVersion + ","))
      {
        OG.Datastore.GameDb.userVersionHistory += OGKey.AndroidAppVersion + ",";
      }

      OG.Datastore.GameDb.gameDbSchemaVersion++;
    }
  }

  private void PopulateReadOnlyData()
  {
  }

  #endregion

  #region game hack

  /// <summary>
  /// Runs when the backdoor is authorized, and adds debug buttons for language, coins, purchases
  /// and alerts.
  /// </summary>
  public void PopulateGameHackToBackdoor()
  {
    OG.Backdoor.AddTitle("[ Language ]");

    // The button sets the language name used by I2 Localization, not the shown locale code.
    Singleton<OGBackdoor>.Instance.AddButton("en-US", () =>
    {
      LocalizationManager.CurrentLanguage = "English";
    });

    Singleton<OGBackdoor>.Instance.AddButton("en-GB", () =>
    {
      LocalizationManager.CurrentLanguage = "English (United Kingdom)";
    });

    Singleton<OGBackdoor>.Instance.AddButton("zh-TW", () =>
    {
      LocalizationManager.CurrentLanguage = "Chinese (Traditional)";
    });

    OG.Backdoor.AddTitle("[ Game Hack ]");

    Singleton<OGBackdoor>.Instance.AddButton("Enable Game Hack", () =>
    {
      GM.GameMgr.IsGameHackEnabled = !GM.GameMgr.IsGameHackEnabled;
      GM.SceneMgr.GetScene<StageScene>().BackdoorGameHackGroup.SetActive(GM.GameMgr.IsGameHackEnabled);
      OG.Backdoor.SetStatus(string.Format("{0} Game Hack", GM.SceneMgr.GetScene<StageScene>().BackdoorGameHackGroup.activeSelf ? "Enable" : "Disable"));
    });

    Singleton<OGBackdoor>.Instance.AddButton("Time's up (Ad)", () =>
    {
      FindObjectOfType<StageScene>().ShowTimesUpWatchAdToPlayAlert();
    });

    Singleton<OGBackdoor>.Instance.AddButton("Time's up (coin)", () =>
    {
      FindObjectOfType<StageScene>().ShowTimesUpSpendCoinToPlayAlert();
    });

    Singleton<OGBackdoor>.Instance.AddButton("Switch Old User", () =>
    {
      // Toggles the "6.0," history entry that IsOldUser checks, switching the old-user time-limit
      // rules on or off.
      if (GameHelper.IsOldUser(new string[] { "6.0", "5." })) { OG.Datastore.GameDb.userVersionHistory = OG.Datastore.GameDb.userVersionHistory.Replace("6.0,", string.Empty); }
      else { OG.Datastore.GameDb.userVersionHistory = "6.0," + OG.Datastore.GameDb.userVersionHistory; }
      OG.Backdoor.SetStatus(string.Format("Is Old User {0} ", GameHelper.IsOldUser(new string[] { "6.0", "5." }) ? "false" : "true"));
    });

    Singleton<OGBackdoor>.Instance.AddButton("New Game Rule", () =>
    {
      HomeScene.ShowNewRulesToOldUserAlert();
    });

    Singleton<OGBackdoor>.Instance.AddButton("Add Coins", () =>
    {
      OG.Datastore.GameDb.totalCoinsEarned += 10000;
      OG.Backdoor.SetStatus(string.Format("Total Coins =  {0}.", OG.Datastore.GameDb.TotalCoins));
    });

    Singleton<OGBackdoor>.Instance.AddButton("Reset Coins To Zero", () =>
    {
      // Makes earned equal spent, which the button treats as a zero balance.
      OG.Datastore.GameDb.totalCoinsEarned = OG.Datastore.GameDb.totalCoinsSpent;
      OG.Backdoor.SetStatus(string.Format("Total Coins =  {0}.", OG.Datastore.GameDb.TotalCoins));
    });

    OG.Backdoor.AddButton("Clearn Buy History(Debug for Android)", () =>
    {
      Debug.Log("[OGIap] _ResetProduct");
      OG.Iap.ResetConsumableProduct("trick_coins_100_ad", false);
      OG.Iap.ResetConsumableProduct("trick_coins_300_ad", false);
      OG.Iap.ResetConsumableProduct("trick_coins_900_ad", false);
    });

    Singleton<OGBackdoor>.Instance.AddButton("Open Gift & Banner(withCondition)", () =>
    {
      // Makes the daily bonus ready at once and asks for a banner under the normal conditions.
      GM.SceneMgr.GetScene<StageScene>().isBonusReady = true;
      OG.Datastore.GameDb.dailyBonusTimeInSecond = 0;
      OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
      OG.Datastore.SaveGameDbToDisk();
    });

    OG.Backdoor.AddTitle("[ Alert ]");
    OG.Backdoor.AddButton("Reset IsShow104Alert", () =>
    {
      OG.Datastore.GameDb.IsShow104Alert = false;
      OG.Datastore.GameDb.SaveDb();
      OG.Backdoor.SetStatus("IsShow104Alert Reset");

    });
    OG.Backdoor.AddButton("Reset IsShowWhatsNewAlert", () =>
    {
      OG.Datastore.GameDb.IsShowWhatsNewAlert = false;
      OG.Datastore.GameDb.SaveDb();
      OG.Backdoor.SetStatus("IsShow104Alert Reset");

    });
    OG.Backdoor.AddButton("Show Whats New Alert", () =>
    {
      ShowWhatsNewAlert();

    });
    OG.Backdoor.AddButton("Show 104 Alert", () =>
    {
      Show104Alert();
    });
  }
  #endregion

  #region resume bgm

  void OnVideoShow()
  {
    Singleton<OGAudioMgr>.Instance.EnabledBgm(false);
  }

  void OnVideoHide()
  {
    // A value of 0 means music is off, so the music stays paused after the video.
    if (OG.Datastore.GameDb.musicEnabled == 0) { return; }

    StartCoroutine(DelayToResumeMusic());
  }

  IEnumerator DelayToResumeMusic()
  {
    // Waits one second after the video closes before turning the background music back on.
    yield return new WaitForSeconds(1f);
    Singleton<OGAudioMgr>.Instance.EnabledBgm(true);
  }
  #endregion

  #region rate us delegate
  private void onRateUsAlertClosedDelegate(bool isYes, bool isIncent)
  {
    // Coins are granted only when the user accepts an incentivised prompt; the amount comes from
    // remote config.
    if (isIncent && isYes)
    {
      GM.GameMgr.EarnCoinsAndRefreshCoinText(OG.Remote.Config.OGRateUsIncentCoins);
    }
  }
  #endregion
}

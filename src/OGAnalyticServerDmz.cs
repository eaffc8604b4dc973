/*
 * Reports gameplay, scene, social and coin events to OG.GoogleAnalytics, building each event's
 * key, category, action and label from the current stage number, the caller's strings and saved
 * totals in OG.Datastore.GameDb. Most methods call BasicEventOnlyOnce with a key string that joins
 * category, action and label with underscores; the scene revive and coin events use BasicEvent,
 * which takes no key. Stage numbers are zero-padded to three digits, and coin amounts are capped
 * at 3000 before sending. Init subscribes a country-detection handler that removes itself on its
 * first call.
 */
using System;
public class OGAnalyticServerDmz : Singleton<OGAnalyticServerDmz>
{
    public void Init()
	{
		// The handler unsubscribes itself when it runs, so each Init call yields at most one
		// country callback per subscription.
		OG.Geoip.OnCountryDetect += UpdateCountryData;
    }
    
    public void LogScreen(string screenName)
    {                    
        OG.GoogleAnalytics.LogScreen(screenName, screenName);
    }

    public void LogEnterStageEvent(int stageNum)
    {
        // The key is built from the current stage, not the stageNum argument; with stage 12 it
        // reads "GameScene_EnterStage012_none". The value is the accumulated death count stored in
        // GameDb.
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_EnterStage" + GM.GameMgr.CurStageNum.ToString("000") + "_none", "GameScene", "EnterStage" + GM.GameMgr.CurStageNum.ToString("000"), "none", OG.Datastore.GameDb.numOfDie);                
    }

    public void LogPassStageEvent(int stageNum)
    {
        // This and the next line send values for the stage just passed, read from GM.StageData;
        // the calls after them send running totals from GameDb.
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_numOfMistake", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "numOfMistake", GM.StageData.Get().numOfWrong);
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_timeInSecond", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "timeInSecond", GM.StageData.Get().accumTimeInSecond);
        
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_accumNumOfMistake", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "accumNumOfMistake", OG.Datastore.GameDb.numOfWorng);
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_accumTimeInSecond", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "accumTimeInSecond", OG.Datastore.GameDb.gameTimeInSecond);
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_accumNumOfDie", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "accumNumOfDie", OG.Datastore.GameDb.numOfDie);

        // Counts the stages in GameDb.stages whose hasUsedClue flag is set; the next line does the
        // same for hasUsedSolution.
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_accumNumOfClue", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "accumNumOfClue", OG.Datastore.GameDb.stages.FindAll((GameDb.Stage x) => x.hasUsedClue).Count);
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_accumNumOfSolution", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "accumNumOfSolution", OG.Datastore.GameDb.stages.FindAll((GameDb.Stage x) => x.hasUsedSolution).Count);

        // Mathf.Min caps the value, so 4500 coins earned is sent as 3000.
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_totalCoinsEarned", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "totalCoinsEarned", UnityEngine.Mathf.Min(OG.Datastore.GameDb.totalCoinsEarned, 3000));
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_PassStage" + GM.GameMgr.CurStageNum.ToString("000") + "_totalCoinsSpent", "GameScene", "PassStage" + GM.GameMgr.CurStageNum.ToString("000"), "totalCoinsSpent", UnityEngine.Mathf.Min(OG.Datastore.GameDb.totalCoinsSpent, 3000));
    }

    public void LogStarvationEvent()
    {
        // The current coin balance is capped at 3000 in the same way.
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_StarvationStage" + GM.GameMgr.CurStageNum.ToString("000") + "_totalCoinBalance", "GameScene", "StarvationStage" + GM.GameMgr.CurStageNum.ToString("000"), "totalCoinBalance", UnityEngine.Mathf.Min(OG.Datastore.GameDb.TotalCoins, 3000));
    }

    public void LogRevealClueEvent()
    {
        // The value is always 0 here, so the event is told apart only by its key, action and
        // label.
        OG.GoogleAnalytics.BasicEventOnlyOnce("ClueScene_RevealStage" + GM.GameMgr.CurStageNum.ToString("000") + "_none", "ClueScene", "RevealStage" + GM.GameMgr.CurStageNum.ToString("000"), "none", 0);
    }

    public void LogRevealSolutionEvent()
    {
        OG.GoogleAnalytics.BasicEventOnlyOnce("SolutionScene_RevealStage" + GM.GameMgr.CurStageNum.ToString("000") + "_none", "SolutionScene", "RevealStage" + GM.GameMgr.CurStageNum.ToString("000"), "none", 0);
    }
            
    public void LogUserIQEvent()
    {
        // With an integer IQ of 95, division by 30 gives 3, so the label is "Bucket90" and the raw
        // IQ goes as the value.
        OG.GoogleAnalytics.BasicEventOnlyOnce("StageScene_SendIQ", "StageScene", "SendIQ", "Bucket" + (GM.GameMgr.curIq / 30) * 30, GM.GameMgr.curIq);
    }

    public void LogFailSceneReviveEvent(string action, string option)
    {
        // Action and option come straight from the caller, and no once-only key is built.
        OG.GoogleAnalytics.BasicEvent("FailScene", action, option, 0);
    }

    public void LogClickBonusRemindBoxEvent()
    {
        OG.GoogleAnalytics.BasicEventOnlyOnce("GameScene_ClickBox_none", "GameScene", "ClickBox", "none", 0);
    }

    public void PaidAdsSceneEvent(string action)
    {
        // The caller's action is spliced into the key; "Close" gives "PaidAdsScene_Close_none".
        OG.GoogleAnalytics.BasicEventOnlyOnce("PaidAdsScene_" + action + "_none", "PaidAdsScene", action, "none", 0);
    }

    #region FreeCoin, Home, NotificationAlert scene events

    public void LogFreeCoinSceneEvent(string btnName, string action)
    {
        // The key puts the action before the button name, while the label carries the button name
        // alone.
        OG.GoogleAnalytics.BasicEventOnlyOnce("FreeCoinScene_" + action + "_" + btnName, "FreeCoinScene", action, btnName, 0);
    }

    public void LogHomeSceneEvent(string btnName, string action)
    {
        OG.GoogleAnalytics.BasicEventOnlyOnce("HomeScene_" + action + "_" + btnName, "HomeScene", action, btnName, 0);
    }

    public void LogNotificationAlert_Event(string action)
    {
        // On Android the method returns before anything is sent.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            return;
        OG.GoogleAnalytics.BasicEventOnlyOnce("NotificationAlert_" + action + "_none", "NotificationAlert", action, "none", 0);
    }

    #endregion

    #region social - Facebook events

    public void LogFBLoginEvent(string loginFrom)
    {
        // The key is fixed, so loginFrom affects only the label and not the key.
        OG.GoogleAnalytics.BasicEventOnlyOnce("OGFacebook_Login", "OGFacebook", "Login", loginFrom, 0);
    }

    public void LogFBLogoutEvent(string loginFrom)
    {       
        OG.GoogleAnalytics.BasicEventOnlyOnce("OGFacebook_Logout", "OGFacebook", "Logout", loginFrom, 0);            
    }

    public void LogFBInviteEvent()
    {
        OG.GoogleAnalytics.BasicEventOnlyOnce("OGFacebook_Invite", "OGFacebook", "Invite", "none", 0);
    }

    #endregion

    #region AlternativeSolution events

    public void LogAlternativeSolutionBtnShowEvent(int stageNum)
    {
        // Unlike the stage events above, this uses the stageNum argument rather than
        // GM.GameMgr.CurStageNum.
        OG.GoogleAnalytics.BasicEventOnlyOnce("AlternativeSolutionScene_Shown_Stage"+ stageNum.ToString("000"), "AlternativeSolutionScene", "Shown", "Stage"+stageNum.ToString("000"), 0);
    }

    public void LogAlternativeSolutionBtnClickEvent(int stageNum)
    {
        OG.GoogleAnalytics.BasicEventOnlyOnce("AlternativeSolutionScene_Clicked_Stage" + stageNum.ToString("000"), "AlternativeSolutionScene", "Clicked", "Stage" + stageNum.ToString("000"), 0);
    }

    #endregion

    #region Coins Events 
    public void LogCoinEvent(string source, string action, int coin)
    {
        // Some source ids are renamed before sending; "trick_coins_300" becomes "IapTier2", so a
        // "buy" action yields "buy_IapTier2". Any other source passes through unchanged.
        if(source == "trick_coins_100")
        {
            source = "IapTier1";
        }
        else if(source == "trick_coins_300")
        {
            source = "IapTier2";
        }
        else if(source == "trick_coins_100")
        {
            source = "IapTier3";
        }
        else if(source == "trick_coins_900")
        {
            source = "LotteryStage";
        }

        // Each transaction sends four events that share category and action and differ in label
        // and value.
        OG.GoogleAnalytics.BasicEvent("CoinTransaction", action + "_" + source, "transactionCoin", coin);
        // The balance is computed as total earned minus total spent, then capped at 3000.
        OG.GoogleAnalytics.BasicEvent("CoinTransaction", action + "_" + source, "beforeCoinBalance", UnityEngine.Mathf.Min(OG.Datastore.GameDb.totalCoinsEarned - OG.Datastore.GameDb.totalCoinsSpent, 3000));
        OG.GoogleAnalytics.BasicEvent("CoinTransaction", action + "_" + source, "highestStageNum", OG.Datastore.GameDb.highestStageNum);       
        OG.GoogleAnalytics.BasicEvent("CoinTransaction", action + "_" + source, "appTimeInSeconds", OG.Stats.AppTimeInSeconds);
    }
    #endregion

    #region user meta events callback
    void UpdateUserData()
    {
    }
    #endregion

    #region country meta events callback
    void UpdateCountryData(bool isDetectSuccess, string iso_code = "", string geoname_id = "", GeoipData.Names names = null)
    {
        // Removing the handler here means later detection events no longer reach this object
        // unless Init runs again.
        OG.Geoip.OnCountryDetect -= UpdateCountryData;
    }
    #endregion    

    #region server decision mechanism part
    public void TagUserAsNotBot()
    {
    }

    public void TagUserIsUpdateVideo(string uploadFileName)
	{
	}
	
	public void PostAndUpdateDataToServer()
	{
    }
    #endregion server decision mechanism part
    
    #region properties
    /// <summary>
    /// Returns the fixed string "Android" whatever platform the app runs on.
    /// </summary>
    string platform
    {
        get
        {
            return "Android";
        }
    }
    #endregion properties
}

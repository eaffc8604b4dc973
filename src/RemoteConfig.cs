/*
 * Holds the settings a remote config can override, each preset with a local default so the game
 * can run before any download; ConfigSource starts as "local". Many lists are stored as
 * brace-wrapped, comma-separated strings such as "{600,900,1500}" rather than as arrays, so
 * readers must parse them. The read-only properties at the end return the Android variants of
 * platform-split fields, and the nested LikeBtn type describes the entries of likeBtns.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemoteConfig {

	public int ConfigVersion;
	public bool OGVideoEnable;
	public bool OGAnalyticsServerEnable;
	public int OGAnalyticsServerUpdateDataAfterNTimesChanges;
	public int OGAnalyticsServerSamplingSize;
	public bool IsShowPaidAds;
	public bool IsShowFreeCoinCrossSellBtn;
	public bool OGParseEnable;
	public List<StageData.StageSetting> _StageDataList;
	public List<StageData.StageSetting> _StageDataList_u4;
	public List<StageData.StageSetting> _StageDataList_u6;
	private List<StageData.StageSetting> _localStageDataList;
	public List<StageData.StageSetting> StageDataList;
	public string Sku = OGKey.Sku;
	public string ConfigSource = "local";
	public bool IOSInReview = true;
	public bool AndroidInReview = true;
	/// <summary>
	/// The defaults wrap the current app versions from OGKey in braces. With version 6.3 the
	/// Android list is "{6.3}", so the current build counts as in review until a remote value
	/// replaces the list.
	/// </summary>
	public string InReviewAppVersionsIOS = "{" + OGKey.IOSAppVersion + "}";
	public string InReviewAppVersionsAndroid = "{" + OGKey.AndroidAppVersion + "}";
	public int OGRemoteConfigRefreshRateInHours = 4;
	public string OGCrossSellShowTimingString = "{120,120,-1}";
	public int OGCrossSellDownloadConfigOnlyAfterXHours = 4;
	public string OGRateUsIOSShowTimingString = "{600,900,1500}";
	public string OGRateUsIOSInReviewShowTimingString = "{99999999,-1}";
	public string OGRateUsAndroidShowTimingString = "{600,900,1500}";
	public string OGRateUsAndroidInReviewShowTimingString = "{30,1800,-1}";
	public int OGRateUsMaxNumOfFeedbackPrompt = 1;
	public int OGRateUsIncentCoins = 150;
	public bool EnableIOSOGAdMgr = true;
	public bool EnableAndroidOGAdMgr = true;
	public string OGAdMgrIOSAdEnableString = "{OGAdAdmob,OGAdUnity}";
	public string OGAdMgrAndroidAdEnableString = "{OGAdAdmob,OGAdUnity}";
	public int OGAdMgrInterstitialFirstShowStageNumber = 3;
	public string OGAdMgrInterstitialShowTimingString = "{0,90,-1}";
	public int OGFacebookRequestMeGapInHours = 4;
	public int OGFacebookNumOfFriendsRequest = 2000;
	public int OGFacebookNumOfAppRequest = 100;
	public string OGUpgradeIOSLatestAppVersion = "1.0";
	public string OGUpgradeAndroidLatestAppVersion = "1.0";
	public string OGUpgradeIOSCompulsoryUpgradeAppVersion = "{}";
	public string OGUpgradeAndroidCompulsoryUpgradeAppVersion = "{}";
	public float OGVideoProbability = 1.0f;
	public float OGVideoCacheSizeInMbyte = 50.0f;
	public string OGAnalyticsServerAndroidEnableVersion = "{}";
	public string OGAnalyticsServerIOSEnableVersion = "{}";
	public int OneSignalConditionAfterPassingQuestionNumber = 18;
	public int OneSignalConditionAfterMinutesOfAppTime = 20;
	public int RewindStageNumAfter15Stage = 5;
	public int ShowRateUsStageNum = 15;
	public int ShowFullAdsTime = 300;
	public int PerStageShowInterstitial = 20;
	public int ShowQuickPassTrainingTextStageNum = 7;
	public int ShowBannerWaitingTimeInSecond = 60;
	public string TimingReminderStringInSecond = "{60,300,600,900,-1}";
	/// <summary>
	/// Copied from OGGameKey when an instance is constructed. A deprecated field below uses the
	/// same name with its own default of 60.
	/// </summary>
	public int TotalTimeLimitMinutes = OGGameKey.GeniusTimeLimitInMinute;
	public int SeeAdExtendTimeInMinutes = 20;

	/// <summary>
	/// A string field that holds only a banner label. It and the other SlashLine fields are public
	/// like the settings, so they appear wherever the public fields are listed; no shown member
	/// reads them.
	/// </summary>
	public string SlashLine3 = "----------------- Economy Fields Start -----------------";
	/// <summary>
	/// The default pack values of 100, 300 and 900 match the coin amounts in the OGKey.IapProductID
	/// names.
	/// </summary>
	public int IapCoinPack099CoinValue = 100;
	public int IapCoinPack199CoinValue = 300;
	public int IapCoinPack299CoinValue = 900;
	public int VideoCountPerDay = 20;
	public string DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}"; 
	public int DailyBonusCoinNormalValue = 20;
	public int FaceBookLoginCoinValue = 100;
	public int FacebookLikeUsCoinValue = 100;
	public int FacebookLikeUsStageCoinValue = 50;
	public int RegisterPushNotificationsCoinValue = 100;
	public int WatchVideoCoinValue = 50;
	public int PassStage001CoinValue = 100;
	public int TwitterFollowUsCoinValue = 50;
	public int Tough2InstalledCoinValue = 150;
	public int Hard2InstalledCoinValue = 150;
	public int MotorHeroInstalledCoinValue = 150;
	public int EggCarInstalledCoinValue = 150;
	public int RewardSmallPrizeCoinValue = 20;
	public int RewardMediumPrizeCoinValue = 50;
	public int RewardLargePrizeCoinValue = 100;
	public int RewardShowIntervalStage = 10;
	public int ProbabilityOfShowBonusAdsWhenMiss = 50;
	public int ProbabilityOfShowBonusAdsWhenDouble = 50;
	public string ClueCostCoinValueString = "{0,10,20,20,20,20,20,-1}";
	public string SolutionCostCoinValueString = "{20,20,30,40,50,60,70,80,90,-1}";
	public int ReviveCostCoinsValue = 30;

	public string SlashLine4 = "----------------- Economy Fields End -----------------";
	public string NotShowFreeCoinsGiftStages = "{40,42,48,68,69,76,96}";
	/// <summary>
	/// Initialized to an empty list, so readers can iterate without a null check even when no
	/// remote stage data arrives. The stage setting lists above have no initializer and start as
	/// null.
	/// </summary>
	public List<StageData.StageRemote> StageRemoteData = new List<StageData.StageRemote>();



	public string SlashLine1 = "=============== DEPRECATED Fields Start ===============";
	public string CurrentInReviewIOSAppVersion = OGKey.IOSAppVersion;
	public int OGRateUsIncentPromptMinimumHighscore = 20;
	public float OGRateUsIncentPromptMinimumHighScorePercent = .75f;
	public int OGAdMgrBannerAutoRefreshIntervalInSeconds = 45;
	public float OGParseSamplingProbability = 1.0f;
	public float OGAnalyticsServerSamplingProbability = 1.0f;
	public int OGAdMgrVideoAdIncentCoins = 20;
	public int DailyBonusCoinMaxValue = 100;
	public int DailyBonusCoinMidiumValue = 50;
	public int DailyBonusTimeBySecond = 299;
	public int FreeClueStageNumberLimit = 30;
	public int ClueCostCoinsValue = 20;
	public int DailyBonusCoinValueMaxCount = 1;
	public int DailyBonusCoinMidiumCount = 2;

	public int DiscountReviveCostCoinsValue = 30;
	public int DiscountSolutionStageNumberLimit = 20;

	public int ShowPopupStageNum = 10;
	public int PerStageShowAds = 15;

	public int FullIQPoint = 300;
	public int GeniusIQLimit = 140;
	public int GeniusTimeLimitInMinute = 60;

    public List<LikeBtn> likeBtns = new List<LikeBtn>();

	public string StageDataVersion = "";
	public string OGAdMgrInterstitialOrderString = "{OGAdAdmob}";
	public string OGAdMgrVideoOrderString = "{OGAdUnity}";
	public int RewindStageNumAfter30Stage = 3;
	public string SlashLine2 = "=============== DEPRECATED Fields End ===============";
	/// <summary>
	/// True when AndroidInReview is set or when the Android app version text occurs inside
	/// InReviewAppVersionsAndroid. With the defaults, "{6.3}".Contains("6.3") and AndroidInReview
	/// are both true, so both must change for this to become false. The iOS fields are not read.
	/// </summary>
	public bool InReview
	{
		get
		{
			return InReviewAppVersionsAndroid.Contains("" + OGKey.AndroidAppVersion) || AndroidInReview;
		}
	}
	
	
	/// <summary>
	/// Always returns the Android timing string, so on any platform the default is
	/// "{600,900,1500}". The in-review property below likewise returns the Android "{30,1800,-1}".
	/// </summary>
	public string OGRateUsShowTimingString
	{
		get
		{
			return OGRateUsAndroidShowTimingString;
		}
	}
	
	public string OGRateUsInReviewShowTimingString
	{
		get
		{
			return OGRateUsAndroidInReviewShowTimingString;
		}
	}

    /// <summary>
    /// Describes one entry of likeBtns. Its url starts as an empty string, so a new entry never has
    /// a null url.
    /// </summary>
    public class LikeBtn
    {
        public int btnType;
        public string url = "";
    }
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The player's saved game: coins, progress per stage, settings and the flags of alerts already
/// shown. OGDatastore keeps the one live instance in memory (also reachable as GameDb.instance)
/// and writes it to GameDb.xml under Application.persistentDataPath.
/// </summary>
public class GameDb
{
	/// <summary>
	/// OGEngineDmz.PatchValuesForOldUsers migrates a save step by step up to this version; new
	/// saves start at it.
	/// </summary>
	public const int LatestGameDbSchemaVersion = 6;

	/// <summary>
	/// The live GameDb. OGDatastore sets it each time it loads or creates one.
	/// </summary>
	public static GameDb instance;

	#region schema
	public int gameDbSchemaVersion = 0;
	// true until OGEngineDmz.InitGameDb has set a new player up
	public bool isVirginDb = true;
	// app versions this save has run on, e.g. "6.0,6.3,"
	public string userVersionHistory = "";
	#endregion

	#region alerts (true = shown)
	public bool IsShowWhatsNewAlert = false;
	public bool hasShownNewRulesAlert = false;
	public bool IsShow104Alert = false;
	public bool hasShownBannerTimeCountAnimation = false;
	public bool hasShownBuyClueWithCoinAlert = false;
	public bool hasShownBuySolutionWithCoinAlert = false;
	public bool hasShownNoCoinAlert = false;
	public bool hasShownFacebookLikeAlertInStage = false;
	public bool hasShownTestFriendsModeAlert = false;
	public bool hasShownStageRepeatedAlert = false;
	public bool hasShownSolutionTraining = false;
	public bool hasShownPrevSolutionTraining = false;
	#endregion

	#region coins
	public int totalCoinsEarned = 0;
	public int totalCoinsSpent = 0;
	public bool hasBoughtCoin = false;

	[XmlIgnore]
	public int TotalCoins { get { return totalCoinsEarned - totalCoinsSpent; } }
	#endregion

	#region progress
	public int highestStageNum = 0;
	public int lastShowFullAdStageNum = 0;
	public int numOfDie = 0;
	public int numOfClueRemain = 0;
	public int numOfSolutionRemain = 0;
	// legacy: numOfWorng = 300 - iq since schema 3
	public int iq = 0;
	public int numOfWorng = 0;
	public List<Stage> stages = new List<Stage>();
	#endregion

	#region time
	public float gameTimeInSecond = 0f;
	public float startNewRulePassedTimeInSecond = 0f;
	public int totalTimeLimitMinutes = 120;
	public int currentPassTimeIntervalsIndex = 0;
	// unix seconds of the last daily bonus
	public int dailyBonusTimeInSecond = 0;
	public int dailyBonusBtnClickCount = 0;
	public int videoDailyQuatus = 20;
	public DateTime lastWatchVideoDateTime = DateTime.MinValue;
	#endregion

	#region settings
	// 0 = off, 100 = on
	public int musicEnabled = 100;
	public int soundEnabled = 100;
	public string language = "";
	public bool enableShowFriends = false;
	public bool hasSelectEnglishLocale = false;
	#endregion

	#region rewards taken
	public bool hasFacebookLogInGetCoins = false;
	public bool hasFacebookLikeUsGetCoins = false;
	public bool hasTwitterFollowUsGetCoins = false;
	public bool hasTough2InstalledGetCoins = false;
	public bool hasHard2InstalledGetCoins = false;
	public bool hasMotorHeroInstalledGetCoins = false;
	public bool hasEggCarInstalledGetCoins = false;
	#endregion

	/// <summary>
	/// Writes this save to disk through the datastore's delayed save.
	/// </summary>
	public void SaveDb()
	{
		Singleton<OGDatastore>.Instance.SaveGameDbToDisk();
	}

	/// <summary>
	/// Progress of one stage, keyed by sku ("017") and looked up by order (-1: not played).
	/// </summary>
	public class Stage
	{
		public string sku = "";
		public int order = -1;
		public int numOfWrong = 0;
		public bool isSolved = false;
		public bool hasUsedClue = false;
		public bool hasUsedSolution = false;
		public float accumTimeInSecond = 0f;
		public bool isStageRepeated = false;
	}
}

using UnityEngine;
using I2.Loc;

/// <summary>
/// Runs the game once OGRoot has started the plug-ins: opens the screens through SceneMgr, and
/// holds the play state (current stage, lives, pause, play time) and the coin rules.
/// </summary>
public class GameMgr : MonoBehaviour
{
    private const int MaxLives = 5;

    /// <summary>
    /// IQ before any wrong answer; each wrong answer takes one point.
    /// </summary>
    private const int FullIq = 300;

    /// <summary>
    /// The sound effects the screens and stages play.
    /// </summary>
    public class AudioClips
    {
        public AudioClip BtnClickSFX;
        public AudioClip ClappingSFX;
        public AudioClip CollectCoinsSFX;
        public AudioClip ExplodeCoinsSFX;
        public AudioClip MenuBlackTickSfx;
        public AudioClip RewindSfX;
        public AudioClip RightSFX;
        public AudioClip RouletteSFX;
        public AudioClip RouletteStopSFX;
        public AudioClip WrongSFX;
    }

    public AudioClips Audios = new AudioClips();

    /// <summary>
    /// The economy variant in play. Nothing in the save or the remote config picks one, so it is
    /// the first.
    /// </summary>
    public TestingVariable testingVariable = new ABTesting().GetSet(0);

    /// <summary>
    /// Raised when the player comes back to the app.
    /// </summary>
    public event System.Action onApplicationPauseComplete;

    public bool IsBannerHiding = false;
    public bool IsBannerReadyToShow = false;
    public bool IsGameHackEnabled = false;
    public bool IsClueBtnClick = false;
    public bool IsSolutionBtnClick = false;
    public bool IsPrevSolutionClick = false;
    public bool isWatchingVideo = false;
    public bool isRevive = false;
    public bool IsStartAppTimeInit = false;
    public int GameStartTime = 0;
    public int AlternativeSolutionNum = 0;

    public int Lives = MaxLives;

    private int m_curStageNum = -1;
    private int m_pauseCount = 0;
    private bool m_isTimerRunning = false;
    private Blur m_mainCameraBlur;

    private SceneMgr SceneMgr { get { return GM.SceneMgr; } }
    private GameDb GameDb { get { return OG.Datastore.GameDb; } }
    private RemoteConfig Config { get { return OG.Remote.Config; } }

    #region main methods
    public void Init()
    {
        SceneMgr.Init();

        CurStageNum = GameDb.highestStageNum;
        Debug.Log(string.Format("[GameMgr] Init: saved stage {0} of {1}, {2} coins, app time {3} s", CurStageNum, GM.StageData.TotalStageNum, GameDb.TotalCoins, OG.Stats.AppTimeInSeconds));
        LoadLifeNum();
        SetDailyBonusTime();
        OGAudioMgr.Instance.EnabledBgm(GameDb.musicEnabled == 100);
        OGAudioMgr.Instance.EnabledSfx(GameDb.soundEnabled == 100);

        // Kept loaded when closed, as their prefabs set: Menu reads the stage screen after going to
        // itself, and its stage strip is built once, here.
        SceneMgr.GetScene<StageScene>().isKeepInScene = true;
        MenuScene menuScene = SceneMgr.GetScene<MenuScene>();
        menuScene.isKeepInScene = true;
        menuScene.GetMenuStageNumList();

        GoToHomeScene();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BaseScene topScene = TopScene;
            if (topScene != null)
            {
                topScene.OnBackBtnClick();
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus && onApplicationPauseComplete != null)
        {
            onApplicationPauseComplete();
        }
    }

    /// <summary>
    /// The screen on top: the last loaded one that is shown. Presence's talk bubble and the coin
    /// counter lie over the screens but take no back key.
    /// </summary>
    public BaseScene TopScene
    {
        get { return SceneMgr.FindLastScene(x => x.m_canvas.activeSelf && !(x is PresenceScene) && !(x is TotalCoinScene)); }
    }
    #endregion

    #region scenes
    /// <summary>
    /// Home over the stage screen, which holds the saved stage (again, after test-my-friends mode
    /// has moved to others), with the coin counter.
    /// </summary>
    public void GoToHomeScene()
    {
        CurStageNum = GameDb.highestStageNum;

        GoTo<StageScene>();
        StageScene stageScene = SceneMgr.GetScene<StageScene>();
        stageScene.CloseAllStage();
        stageScene.PrepareStageView();

        PopupTotalCoinScene();
        PopUp<HomeScene>();
    }

    /// <summary>
    /// The stage strip, which loads the next stage itself.
    /// </summary>
    public void GoToMenuScene()
    {
        SceneMgr.GetScene<StageScene>().CloseAllStage();
        GoTo<MenuScene>();
    }

    public void GoToIntroScene()
    {
        GoTo<IntroScene>();
    }

    public void GoToSettingScene()
    {
        GoTo<SettingScene>();
    }

    public void GoToShopScene()
    {
        GoTo<ShopScene>();
    }

    /// <summary>
    /// With the coin counter, where the collected coins fly.
    /// </summary>
    public void GoToFreeCoinScene()
    {
        GoTo<FreeCoinScene>();
        PopupTotalCoinScene();
        SceneMgr.GetScene<FreeCoinScene>().goBackToHome = true;
    }

    public void GoToFailScene()
    {
        GoTo<FailScene>();
    }

    /// <summary>
    /// Shows the stage screen and starts the stage it holds.
    /// </summary>
    public void Play()
    {
        GoTo<StageScene>();
        StartTimer();
        SceneMgr.GetScene<StageScene>().Play();
    }

    /// <summary>
    /// The pause drawer stops the play time; its back button starts it again.
    /// </summary>
    public void PopUpPauseScene()
    {
        EndTimer();
        PopUp<PauseScene>();
    }

    public void ClosePauseScene()
    {
        SceneMgr.CloseScene<PauseScene>();
    }

    public void PopUpClueScene()
    {
        PopUp<ClueScene>();
    }

    public void CloseClueScene()
    {
        SceneMgr.CloseScene<ClueScene>();
    }

    public void PopUpSolutionScene()
    {
        PopUp<SolutionScene>();
    }

    public void CloseSolutionScene()
    {
        SceneMgr.CloseScene<SolutionScene>();
    }

    public void PopUpPresenceScene()
    {
        PopUp<PresenceScene>();
    }

    public void ClosePresenceScene()
    {
        SceneMgr.CloseScene<PresenceScene>();
    }

    /// <summary>
    /// isShowNoCoins: opened for lack of coins, which the screen then tells.
    /// </summary>
    public void PopUpFreeCoinScene(bool isShowNoCoins)
    {
        PopUp<FreeCoinScene>();
        FreeCoinScene freeCoinScene = SceneMgr.GetScene<FreeCoinScene>();
        freeCoinScene.goBackToHome = false;
        if (isShowNoCoins)
        {
            freeCoinScene.ShowNoCoinsImage();
        }
    }

    public void CloseFreeCoinScene()
    {
        SceneMgr.CloseScene<FreeCoinScene>();
    }

    /// <summary>
    /// stageNum: the stage just passed, whose Facebook post the screen offers to like.
    /// </summary>
    public void PopUpLikeScene(int stageNum)
    {
        SceneMgr.GetScene<LikeScene>().stageNum = stageNum;
        PopUp<LikeScene>();
    }

    public void CloseLikeScene()
    {
        SceneMgr.CloseScene<LikeScene>();
    }

    public void PopupTotalCoinScene()
    {
        // A screen that shows the counter keeps it past a spend's close.
        StopCoroutine("CloseTotalCoinSceneAfterSpend");
        PopUp<TotalCoinScene>();
    }

    public void CloseTotalCoinScene()
    {
        SceneMgr.CloseScene<TotalCoinScene>();
    }

    public void PopupPaidAdScene()
    {
        PopUp<PaidVerAdsScene>();
    }

    public void ClosePaidAdScene()
    {
        SceneMgr.CloseScene<PaidVerAdsScene>();
    }

    private void GoTo<T>() where T : BaseScene
    {
        Debug.Log("[GameMgr] Go to " + typeof(T).Name);
        SceneMgr.GoToScene<T>(Camera.main);
    }

    private void PopUp<T>() where T : BaseScene
    {
        Debug.Log("[GameMgr] Pop up " + typeof(T).Name);
        SceneMgr.PopUpScene<T>(Camera.main);
    }
    #endregion

    #region play
    /// <summary>
    /// The stage in play, by its order in StageData; TotalStageNum + 1 once all are passed. Before
    /// Init it is the saved one, since OGGameKey reads it while the plug-ins start.
    /// </summary>
    public int CurStageNum
    {
        get
        {
            if (m_curStageNum < 0)
            {
                m_curStageNum = GameDb.highestStageNum;
            }
            return m_curStageNum;
        }
        set
        {
            m_curStageNum = value;
        }
    }

    /// <summary>
    /// Makes stageNum the current stage and saves it as the one to play on.
    /// </summary>
    public void SaveCurrStageNumToDevice(int stageNum)
    {
        CurStageNum = stageNum;
        GameDb.highestStageNum = stageNum;
        OG.Datastore.SaveGameDbToDisk();
    }

    /// <summary>
    /// Goes back stageNum stages, not into the first (tutorial) stage, and loads that stage.
    /// </summary>
    public void Rewind(int stageNum)
    {
        SaveCurrStageNumToDevice(Mathf.Max(CurStageNum - stageNum, Mathf.Min(CurStageNum, 1)));

        StageScene stageScene = SceneMgr.GetScene<StageScene>();
        stageScene.CloseAllStage();
        stageScene.PrepareStageView();
    }

    /// <summary>
    /// Gives the lives back; the stage screen shows it when it next plays. Fail's Yes revives with
    /// this call alone, so from Fail the stage goes on here; Menu's rewind plays after it.
    /// </summary>
    public void Revive()
    {
        isRevive = true;
        LoadLifeNum();

        if (TopScene is FailScene)
        {
            Play();
        }
    }

    public void LoadLifeNum()
    {
        Lives = MaxLives;
    }

    public void SetLoseLifeData()
    {
        Lives--;
        GM.StageData.Get().numOfWrong++;
        GameDb.numOfWorng++;
        OG.Datastore.SaveGameDbToDisk();
    }

    public int curIq
    {
        get { return FullIq - GameDb.numOfWorng; }
    }

    /// <summary>
    /// Pauses nest: each screen that pauses while shown resumes when hidden, and the game runs
    /// again only when all have.
    /// </summary>
    public void Pause()
    {
        m_pauseCount++;
    }

    public void Resume()
    {
        if (m_pauseCount > 0)
        {
            m_pauseCount--;
        }
    }

    public bool IsPausing()
    {
        return m_pauseCount > 0;
    }

    /// <summary>
    /// Start of the running stretch of play time.
    /// </summary>
    public float TimerStartTime { get; private set; }

    /// <summary>
    /// Play time runs from StartTimer to EndTimer. Test-my-friends mode plays solved stages and
    /// counts no time.
    /// </summary>
    public void StartTimer()
    {
        if (m_isTimerRunning || SceneMgr.GetScene<StageScene>().IsTestFriendsMode)
        {
            return;
        }
        m_isTimerRunning = true;
        TimerStartTime = Time.time;
    }

    /// <summary>
    /// Adds the running stretch to the game's and the current stage's play time.
    /// </summary>
    public void EndTimer()
    {
        if (!m_isTimerRunning)
        {
            return;
        }
        m_isTimerRunning = false;

        float passedTime = Time.time - TimerStartTime;
        GameDb.gameTimeInSecond += passedTime;
        GM.StageData.Get().accumTimeInSecond += passedTime;
        OG.Datastore.SaveGameDbToDisk();
    }

    /// <summary>
    /// The play time (seconds) at which the next time reminder shows.
    /// </summary>
    public int PassTimeIntervals()
    {
        int[] timings = ZenneRoUtil.ConvertStringtoIntArray(Config.TimingReminderStringInSecond);
        int index = GameDb.currentPassTimeIntervalsIndex;
        // -1 ends the list: no reminder after the last.
        if (index >= timings.Length || timings[index] < 0)
        {
            return int.MaxValue;
        }
        return timings[index];
    }

    public void EnableStageTouch()
    {
        SceneMgr.GetScene<StageScene>().DisableTouchPanel.SetActive(false);
    }

    public void DisableStageTouch()
    {
        SceneMgr.GetScene<StageScene>().DisableTouchPanel.SetActive(true);
    }

    /// <summary>
    /// The blur on the main camera, behind the screens that pop up over the game.
    /// </summary>
    public Blur MainCameraBlur
    {
        get
        {
            if (m_mainCameraBlur == null)
            {
                m_mainCameraBlur = Camera.main.GetComponent<Blur>();
            }
            return m_mainCameraBlur;
        }
    }

    /// <summary>
    /// At full strength, where HomeScene's run-down to the stage starts from.
    /// </summary>
    public void EnableBlur()
    {
        MainCameraBlur.blurSpread = 1.0f;
        MainCameraBlur.iterations = 6;
        MainCameraBlur.enabled = true;
    }

    public void DisableBlur()
    {
        MainCameraBlur.enabled = false;
    }

    public void UnloadResources()
    {
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region coins
    /// <summary>
    /// The price of a clue: its cost list has one entry per ten stages.
    /// </summary>
    public int ClueCostCoin()
    {
        return ListValue(testingVariable.ClueCostCoinValueString, CurStageNum / 10);
    }

    /// <summary>
    /// The price of a solution: its cost list has one entry per ten stages.
    /// </summary>
    public int SolutionCostCoin()
    {
        return ListValue(testingVariable.SolutionCostCoinValueString, CurStageNum / 10);
    }

    /// <summary>
    /// The reward for one of the free-coin offers, by the name FreeCoinScene gives it.
    /// </summary>
    public void EarnCoins(string rewardName)
    {
        int coins;
        switch (rewardName)
        {
            case "FacebookLogin": coins = Config.FaceBookLoginCoinValue; break;
            case "FacebookLikeUs": coins = Config.FacebookLikeUsCoinValue; break;
            case "FacebookLikeUsStage": coins = Config.FacebookLikeUsStageCoinValue; break;
            case "DailyBonus": coins = testingVariable.DailyBonusCoinNormalValue; break;
            case "Video": coins = testingVariable.WatchVideoCoinValue; break;
            case "TwitterFollowUs": coins = Config.TwitterFollowUsCoinValue; break;
            case "CrossSellTough2": coins = Config.Tough2InstalledCoinValue; break;
            case "CrossSellHard2": coins = Config.Hard2InstalledCoinValue; break;
            case "CrossSellMotorHero": coins = Config.MotorHeroInstalledCoinValue; break;
            case "CrossSellEggCar": coins = Config.EggCarInstalledCoinValue; break;
            default:
                Debug.LogError("[GameMgr] EarnCoins: unknown reward " + rewardName);
                return;
        }

        AddEarnedCoins(rewardName, coins);
    }

    public void EarnCoinsAndRefreshCoinText(int coins)
    {
        AddEarnedCoins("Reward", coins);
        RefreshTotalCoinText();
    }

    /// <summary>
    /// The coins of a store product (its id may end in "_ad" or "_paid") or of passing stage 001.
    /// </summary>
    public void EarnCoinsAndRefreshCoinText(string productId)
    {
        int coins;
        if (productId == "PassStage001")
        {
            coins = Config.PassStage001CoinValue;
        }
        else if (productId.StartsWith("trick_coins_100"))
        {
            coins = Config.IapCoinPack099CoinValue;
        }
        else if (productId.StartsWith("trick_coins_300"))
        {
            coins = Config.IapCoinPack199CoinValue;
        }
        else if (productId.StartsWith("trick_coins_900"))
        {
            coins = Config.IapCoinPack299CoinValue;
        }
        else
        {
            Debug.LogError("[GameMgr] EarnCoinsAndRefreshCoinText: unknown product " + productId);
            return;
        }

        AddEarnedCoins(productId, coins);
        RefreshTotalCoinText();
    }

    /// <summary>
    /// The Facebook login reward, given once. isRefreshCoinText: shows the new total at once (the
    /// free-coin screen counts it up itself).
    /// </summary>
    public void LoginEarnCoins(bool isRefreshCoinText = false)
    {
        if (GameDb.hasFacebookLogInGetCoins)
        {
            return;
        }
        GameDb.hasFacebookLogInGetCoins = true;

        EarnCoins("FacebookLogin");
        if (isRefreshCoinText)
        {
            RefreshTotalCoinText();
        }
    }

    /// <summary>
    /// Pays for a clue, a solution, a revive or more play time.
    /// </summary>
    public void SpentCoins(string reason)
    {
        int coins;
        switch (reason)
        {
            case "Clue": coins = ClueCostCoin(); break;
            case "Solution": coins = SolutionCostCoin(); break;
            case "Revive": coins = testingVariable.ReviveCostCoinsValue; break;
            case "ExtendTimeLimit": coins = OGGameKey.ExtendTimeLimitCostCoinValue; break;
            default:
                Debug.LogError("[GameMgr] SpentCoins: unknown reason " + reason);
                return;
        }

        OG.AnalyticsDmz.LogCoinEvent(reason, "Spend", coins);
        GameDb.totalCoinsSpent += coins;
        OG.Datastore.SaveGameDbToDisk();
    }

    private void AddEarnedCoins(string source, int coins)
    {
        OG.AnalyticsDmz.LogCoinEvent(source, "Earn", coins);
        GameDb.totalCoinsEarned += coins;
        OG.Datastore.SaveGameDbToDisk();
    }

    /// <summary>
    /// The coin counter counts coins down from the total before the spend (SpentCoins follows).
    /// A closed counter pops up for the count and closes 1.7 s later, as the time-limit spend
    /// shows it (StageScene.SpendCoinAnmation); one already shown is left to its screen.
    /// </summary>
    public void SpendCoinAnimation(int coins)
    {
        TotalCoinScene totalCoinScene = SceneMgr.GetScene<TotalCoinScene>();
        if (!totalCoinScene.m_canvas.activeSelf)
        {
            PopupTotalCoinScene();
            StartCoroutine("CloseTotalCoinSceneAfterSpend");
        }
        totalCoinScene.RefreshCoinText();
        totalCoinScene.ShowSpendCoinAnimation(coins);
    }

    private System.Collections.IEnumerator CloseTotalCoinSceneAfterSpend()
    {
        yield return new WaitForSeconds(1.7f);
        CloseTotalCoinScene();
    }

    public void RefreshTotalCoinText()
    {
        SceneMgr.GetScene<TotalCoinScene>().RefreshCoinText();
    }

    /// <summary>
    /// Seconds from one daily bonus to the next, set by SetDailyBonusTime.
    /// </summary>
    public int DailyBonusTime { get; private set; }

    /// <summary>
    /// The wait grows with each bonus collected, as the variant's timing list (minutes) says.
    /// </summary>
    public void SetDailyBonusTime()
    {
        DailyBonusTime = ListValue(testingVariable.DailyBonusCollectTimingStringInMinutes, GameDb.dailyBonusBtnClickCount) * 60;
    }

    /// <summary>
    /// Refills the rewarded videos once a day.
    /// </summary>
    public void ReloadVideoCount()
    {
        if (System.DateTime.Today > GameDb.lastWatchVideoDateTime)
        {
            GameDb.videoDailyQuatus = Config.VideoCountPerDay;
            GameDb.lastWatchVideoDateTime = System.DateTime.Today;
            OG.Datastore.SaveGameDbToDisk();
        }
    }

    /// <summary>
    /// Too few coins for what the player asked for (from: Clue, Solution, Fail, ExtendTime). The
    /// alert offers the free coins; the next time, the asking screen opens them itself.
    /// </summary>
    public void ShowNoCoinAlert(string from)
    {
        GameDb.hasShownNoCoinAlert = true;
        OG.Datastore.SaveGameDbToDisk();
        OG.AnalyticsDmz.LogStarvationEvent();

        OG.NativeHelper.ShowAlert(ScriptLocalization.Get("Alert_NoCoinTitleText"),
            ScriptLocalization.Get("Alert_NoCoinMessageText"),
            ScriptLocalization.Get("Alert_NoThanksButtonText"),
            ScriptLocalization.Get("Alert_FreeCoinsButtonText"),
            delegate (int btnIdx) {
                // Index 0 is No thanks.
                if (btnIdx == 0) return;
                PopUpFreeCoinScene(true);
            });
    }

    public void ShowNoVideoAlert()
    {
        OG.NativeHelper.ShowAlert(ScriptLocalization.Get("Alert_NoVideoTitleText"),
            ScriptLocalization.Get("Alert_NoVideoMessageText"),
            ScriptLocalization.Get("Alert_OkButtonText"));
    }

    /// <summary>
    /// An entry of a braced list such as "{0,10,20,-1}". Past the end, or at -1, the last entry
    /// before repeats.
    /// </summary>
    private static int ListValue(string list, int index)
    {
        int[] values = ZenneRoUtil.ConvertStringtoIntArray(list);
        index = Mathf.Min(index, values.Length - 1);
        while (index > 0 && values[index] < 0)
        {
            index--;
        }
        return values[index];
    }
    #endregion
}

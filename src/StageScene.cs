using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class StageScene : BaseScene
{
    public delegate void AnswerWrongCallback();

    public GameObject DisableTouchPanel;
    public GameObject TotalCoinScenePanel;

    [Header("Stages")]
    public GameObject StagePanel;
    public GameObject PreviousSolutionTrainingGroup;
    public GameObject PreviousSolutionTrainingPauseBtnImage;
    public GameObject StageRepeatedImage;

    [Header("Answer Mark UI")]
    public GameObject HandsGroup;
    public RectTransform LeftHandsGroup;
    public RectTransform RightHandsGroup;
    public GameObject WrongImage;
    public GameObject FingerImage;

    [Header("Header")]
    public GameObject HeaderGroup;
    public GameObject SubOneText;
    public GameObject LivesGroup;
    public GameObject IQText;
    public Text IQWordText;

    [Header("Footer (Clue & Solution)")]
    public GameObject FooterGroup;
    public GameObject ClueGroup;
    public GameObject CluePeelImageGroup;
    public GameObject CluePeelFrameImage;
    public GameObject SolutionGroup;
    public GameObject SolutionPeelImageGroup;
    public GameObject SolutionPeelFrameImage;
    public GameObject SolutionRemindImage;

    [Header("Quick Pass GameObj")]
    public GameObject QuickPassGroup;
    public GameObject QuickPassTimerImage;
    public GameObject QuickPassTouchPanel;
    public GameObject QuickPassText;

    [Header("Bonus Remind Group")]
    public GameObject BonusRemindGiftGroup;
    public GameObject BonusRemindGiftShadowImage;
    public GameObject BonusRemindGift2Image;
    public GameObject BonusRemindHandImage;
    public GameObject BonusRemindGiftDialogImage;

    [Header("Select Stage Group")]
    public GameObject SelectStageGroup;
    public GameObject SelectStageStageText;
    public GameObject SelectStageMessageImage;
    public GameObject SelectStageNextButton;

    [Header("Banner Group")]
    public GameObject RabbitAndDialogGroup;
    public GameObject RabbitAndRemoveBtnGroup;
    public GameObject BannerBgImage;

    [HideInInspector]
    public int CurrentAnimationPriority = 9; //優先順序   PeelOff1~Correct2~Clue/Solution3~Bonus4

    [HideInInspector]
    public bool isBonusReady = true;

    [Header("Backdoor GameHack")]
    public GameObject BackdoorGameHackGroup;
    public GameObject DevToolGroup;

    public GameObject HalloweenTagImage;

    [Header("Passed Time Group")]
    public GameObject PassedTimeTagImage;
    public GameObject GameStartCountDownGroup;

    public GameObject TimeText;
    public GameObject NextTimeText;
    bool IsShowPassedTimeTag = true;
    bool IsSecondsNow = true;

    bool IsOverTime = false;

    public GameObject TimePanel;

    Vector3 m_PointPosition;
    bool isQuickPassPanelClicked;
    bool isNoLongerTouch;
    bool isTestFriendsMode;
    AnswerWrongCallback answerWrongCallback;

    public void HideRabbit()
    {
        RabbitAndDialogGroup.SetActive(false);
        RabbitAndRemoveBtnGroup.SetActive(false);
    }

    int totalSeconds
    {
        get
        {
            return (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }

    [HideInInspector]
    public bool IsTestFriendsMode
    {
        get
        {
            return isTestFriendsMode;
        }
    }

    bool isCurStageShowPrize
    {
        get
        {
            int[] notShowPrizeStages = ZenneRoUtil.ConvertStringtoIntArray(OG.Remote.Config.NotShowFreeCoinsGiftStages);
            for (int i = 0; i < notShowPrizeStages.Length; i++)
            {
                if (CurStage != null && CurStage.StageNum == notShowPrizeStages[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

#region Override Methods

    protected override void OnViewEnable ()
    {
    }

    protected override void OnViewDisable ()
    {
    }
    #endregion

    IEnumerator UpdateChecker()
    {
        while (true)
        {
            if (isNoLongerTouch)
            {
                isNoLongerTouch = false;
                StopCoroutine("ImplyToPeelClueAnimation");
                StartCoroutine("ImplyToPeelClueAnimation");
            }

            if (!isTestFriendsMode && !GM.GameMgr.IsPausing() && totalSeconds > GameDb.instance.dailyBonusTimeInSecond + GM.GameMgr.DailyBonusTime && isBonusReady && GM.GameMgr.CurStageNum > 6 && isCurStageShowPrize && ShowAnimationsWithPriority(4))
            {
                isBonusReady = false;
                StopCoroutine("BonusRemindAnimation");
                StartCoroutine("BonusRemindAnimation");
            }

            if (GM.GameMgr.IsPausing() || !ShowAnimationsWithPriority(4))
            {
                isBonusReady = true;
                StopCoroutine("BonusRemindAnimation");
                BonusRemindGiftGroup.transform.parent.gameObject.SetActive(false);
                if (CurrentAnimationPriority == 4)
                {
                    ResetFooterAnimationPriority();
                }
            }

            //  時間！！
            if (!isTestFriendsMode && !GM.GameMgr.IsPausing() && GM.GameMgr.CurStageNum > 0 && !IsOverTime)
            {
                TimeSpan currentPassedTime = new TimeSpan(0, 0, (int)OG.Datastore.GameDb.gameTimeInSecond);
                if (currentPassedTime.TotalMinutes >= OG.Datastore.GameDb.totalTimeLimitMinutes && !GameHelper.IsOldUser("6.0", "5."))
                {
                    //玩超過時間
                    yield return null;
                    if (OG.AdMgr.HasVideo() && OG.Datastore.GameDb.videoDailyQuatus > 0)
                    {
                        ShowTimesUpWatchAdToPlayAlert();
                    }
                    else
                    {
                        ShowTimesUpSpendCoinToPlayAlert();
                    }
                }

                //第X 秒提醒
                if (!isTestFriendsMode && !GM.GameMgr.IsPausing() && currentPassedTime.TotalSeconds > GM.GameMgr.PassTimeIntervals() && !IsShowPassedTimeTag && !IsOverTime)
                {
                    IsShowPassedTimeTag = true;
                    StopCoroutine("ShowPassedTimeTagAnimation");
                    StartCoroutine("ShowPassedTimeTagAnimation", (float)currentPassedTime.TotalSeconds);
                }

                //判斷
                if ((int)Math.Round(currentPassedTime.TotalSeconds, MidpointRounding.ToEven) % 60 == 0 && IsSecondsNow && currentPassedTime.TotalSeconds > 100 && currentPassedTime.TotalMinutes < GameDb.instance.totalTimeLimitMinutes && !IsOverTime &&!IsShowPassedTimeTag)
                {
                    IsSecondsNow = false;
                    StartCoroutine("ChangeToNextMinAnimation", currentPassedTime);
                }
            }

            //  判斷可否顯示 Banner
            if (OG.Stats.AppTimeInSeconds > OG.Remote.Config.ShowBannerWaitingTimeInSecond)
            {
                GM.GameMgr.IsBannerReadyToShow = true;
            }
            else
            {
                GM.GameMgr.IsBannerReadyToShow = false;
            }

            yield return null;
        }
    }

    void OnAddTimeVideoComplete()
    {
        OG.AdMgr.OnVideoComplete -= OnAddTimeVideoComplete;
        OG.Datastore.GameDb.videoDailyQuatus--;
        OG.Datastore.GameDb.totalTimeLimitMinutes += OG.Remote.Config.SeeAdExtendTimeInMinutes;
        OG.Datastore.SaveGameDbToDiskImmediately();
    }

    IEnumerator ChangeToNextMinAnimation(TimeSpan time)
    {
        LeanTween.cancel(TimePanel.gameObject);
        LeanTween.cancel(TimeText.gameObject);
        LeanTween.cancel(NextTimeText.gameObject);

        TimePanel.GetComponent<Image>().color = OGGameUtil.HexToColor("FFB606FF");
        TimeText.transform.localPosition = new Vector3(0, 15.9f);
        NextTimeText.transform.localPosition = new Vector3(0, -190);
        TimeText.transform.localRotation = Quaternion.identity;
        NextTimeText.transform.localRotation = Quaternion.identity;

        TimeText.SetActive(true);
        NextTimeText.SetActive(false);

        if (time.TotalSeconds >= 119)
        {
            TimeText.GetComponent<Text>().text = string.Format("{0:D}", (int)time.TotalMinutes);//第幾分鐘
            NextTimeText.GetComponent<Text>().text = string.Format("{0:D}", (int)(time.TotalMinutes + 1));                                                                                                                      //往上換
            yield return new WaitForEndOfFrame();
            NextTimeText.SetActive(true);
            LeanTween.moveLocalY(TimeText, 190, 1f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocalY(NextTimeText, 15.9f, 1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(1.3f);
            LeanTween.rotateAround(NextTimeText, Vector3.forward, 10f, 0.05f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < 3; i++)
            {
                LeanTween.rotateAround(NextTimeText, Vector3.forward, -20f, 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.rotateAround(NextTimeText, Vector3.forward, 20f, 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
            }
            LeanTween.rotateAround(NextTimeText, Vector3.forward, -10f, 0.05f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(2f);
        }

        else if (time.TotalSeconds < 119 && time.TotalSeconds >= 59)
        {
            TimeText.GetComponent<Text>().text = string.Format("{0:D}", 0);//第幾分鐘
            NextTimeText.GetComponent<Text>().text = string.Format("{0:D}", 1);																										      //往上換
            yield return new WaitForEndOfFrame();
            NextTimeText.SetActive(true);
            LeanTween.moveLocalY(TimeText, 190, 1f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocalY(NextTimeText, 15.9f, 1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(1.3f);
            LeanTween.rotateAround(NextTimeText, Vector3.forward, 10f, 0.05f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < 3; i++)
            {
                LeanTween.rotateAround(NextTimeText, Vector3.forward, -20f, 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.rotateAround(NextTimeText, Vector3.forward, 20f, 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
            }
            LeanTween.rotateAround(NextTimeText, Vector3.forward, -10f, 0.05f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(2f);
        }
        else
        {
            TimeText.GetComponent<Text>().text = string.Format("{0:D}", (int)time.TotalMinutes);//第幾分鐘
            NextTimeText.GetComponent<Text>().text = string.Format("{0:D}", (int)time.TotalMinutes);
            yield return new WaitForSeconds(0.5f);
            LeanTween.rotateAround(TimeText, Vector3.forward, 10f, 0.05f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < 3; i++)
            {
                LeanTween.rotateAround(TimeText, Vector3.forward, -20f, 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.rotateAround(TimeText, Vector3.forward, 20f, 0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
            }
            LeanTween.rotateAround(TimeText, Vector3.forward, -10f, 0.05f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(0.1f);
        TimeText.transform.localRotation = Quaternion.identity;
        NextTimeText.transform.localRotation = Quaternion.identity;

        yield return new WaitForSeconds(1f);
        TimeText.GetComponent<Text>().text = NextTimeText.GetComponent<Text>().text;
        TimeText.transform.localPosition = new Vector3(0, 15.9f);
        TimeText.SetActive(true);
        NextTimeText.SetActive(false);

        yield return new WaitForSeconds(2f);
        TimePanel.GetComponent<Image>().color = OGGameUtil.HexToColor("D9D9D9FF");
        yield return new WaitForSeconds(3f);
        IsSecondsNow = true;
    }

    IEnumerator ShowPassedTimeTagAnimation(float passedTime)
    {
        PassedTimeTagImage.SetActive(true);
        PassedTimeTagImage.transform.localPosition = new Vector2(0, 1236);

        TimeSpan time = TimeSpan.FromSeconds(passedTime);
        PassedTimeTagImage.transform.Find("Passed Time Text").GetComponent<Text>().text = string.Format(I2.Loc.ScriptLocalization.Get("Stage_PassedTimeTagText"), ((int)time.TotalMinutes));

        LeanTween.moveLocalY(PassedTimeTagImage, 1118, 0.5f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.5f);
        LeanTween.rotateAround(PassedTimeTagImage.transform.Find("Alarm Clock Group").gameObject, Vector3.back, 15f, 0.05f).setEase(LeanTweenType.easeInOutSine).setLoopPingPong(10);
        yield return new WaitForSeconds(2.5f);
        LeanTween.moveLocalX(PassedTimeTagImage.transform.Find("Passed Time Text").gameObject, -1285, 0.1f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocalX(PassedTimeTagImage.transform.Find("Alarm Clock Group").gameObject, -1748, 0.1f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);

        int percentOfReminder = UnityEngine.Random.Range(0, 100);
        if (percentOfReminder <= 50)//50%機率顯示文案"快到了"
        {
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Excitation Text").gameObject.SetActive(true);
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Excitation 02 Text").gameObject.SetActive(false);
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Excitation Text").GetComponent<Text>().text = I2.Loc.ScriptLocalization.Get(string.Format("Stage_ReminderString{0:D2}Text", UnityEngine.Random.Range(1, 9)));
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Exclamation Mark Sign Image").gameObject.SetActive(true);

            PassedTimeTagImage.transform.Find("Exclamation Mark Group").gameObject.SetActive(true);
            LeanTween.moveLocalX(PassedTimeTagImage.transform.Find("Exclamation Mark Group").gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(1.5f);
        }
        else//50%機率顯示雙行提示文
        {
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Excitation Text").gameObject.SetActive(false);
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Excitation 02 Text").gameObject.SetActive(true);
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Excitation 02 Text").GetComponent<Text>().text = string.Format(I2.Loc.ScriptLocalization.Get(string.Format("Stage_ReminderTimeString{0:D2}Text", UnityEngine.Random.Range(1, 6))), OG.Datastore.GameDb.totalTimeLimitMinutes);
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").Find("Exclamation Mark Sign Image").gameObject.SetActive(false);

            PassedTimeTagImage.transform.Find("Exclamation Mark Group").gameObject.SetActive(true);
            LeanTween.moveLocalX(PassedTimeTagImage.transform.Find("Exclamation Mark Group").gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(2f);
        }

        //回到原始位置
        LeanTween.moveLocalY(PassedTimeTagImage, 1236, 0.1f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
        {
            PassedTimeTagImage.SetActive(false);
            PassedTimeTagImage.transform.Find("Alarm Clock Group").transform.localRotation = Quaternion.identity;
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").transform.localPosition = new Vector3(1491.5f, 0);
            PassedTimeTagImage.transform.Find("Exclamation Mark Group").gameObject.SetActive(false);

            PassedTimeTagImage.transform.Find("Passed Time Text").transform.localPosition = new Vector3(112, 0);
            PassedTimeTagImage.transform.Find("Alarm Clock Group").transform.localPosition = new Vector3(-351, 0);
            
        });
        
        yield return new WaitForSeconds(1f);

        TimeSpan currentPassedTime = TimeSpan.FromSeconds(OG.Datastore.GameDb.gameTimeInSecond + (Time.time - GM.GameMgr.TimerStartTime));
        StartCoroutine("ChangeToNextMinAnimation", currentPassedTime);
        OG.Datastore.GameDb.currentPassTimeIntervalsIndex++;

        IsShowPassedTimeTag = false;
    }

    //  加時。
    void ExtendTimeByCoin()
    {
        StopCoroutine("SpendCoinAnmation");
        StartCoroutine("SpendCoinAnmation", OGGameKey.ExtendTimeLimitCostCoinValue);

        GM.GameMgr.SpentCoins("ExtendTimeLimit");
        OG.Datastore.GameDb.totalTimeLimitMinutes += OG.Remote.Config.SeeAdExtendTimeInMinutes;
        OG.Datastore.SaveGameDbToDiskImmediately();
    }

    public void PrepareStageView()
    {
        DevToolGroup.SetActive(Application.isEditor && OGKey.IsDevMode);
        BackdoorGameHackGroup.SetActive(Application.isEditor || OGKey.IsDevMode || GM.GameMgr.IsGameHackEnabled);

        GM.GameMgr.LoadLifeNum();

        if (GM.GameMgr.CurStageNum < GM.StageData.TotalStageNum + 1)
        {
            InstantiateStage();
            CurStage.PrepareView();
            CurStage.m_view.SetActive(true);
            IQText.GetComponent<Text>().text = GM.GameMgr.curIq.ToString();
            TimeSpan gameTime = TimeSpan.FromSeconds(OG.Datastore.GameDb.gameTimeInSecond);
            TimeText.GetComponent<Text>().text = string.Format("{0:D}", (int)gameTime.TotalMinutes);
            TimeText.SetActive(true);
            NextTimeText.SetActive(false);

            if (!GM.GameMgr.isRevive)
            {
                RefreshStageTopUIView();
            }

            PrepareClueSolution();

            //  第 0 關不顯示Header/Footer
            if (GM.GameMgr.CurStageNum == 0)
            {
                HeaderGroup.SetActive(false);
                FooterGroup.SetActive(false);
            }
            else
            {
                HeaderGroup.SetActive(true);
                FooterGroup.SetActive(true);
            }
            SelectStageStageText.GetComponent<Text>().text = "Q" + GM.GameMgr.CurStageNum;

            IQWordText.color += Color.black;
            IQText.GetComponent<Text>().color -= Color.black;

            m_canvas.SetActive(true);

            IsOverTime = false;
        }
    }

	public void SetTestFriendsMode(bool enabled)
	{
		isTestFriendsMode = enabled;
		SelectStageGroup.SetActive(enabled);
		if (enabled)
		{
            StopCoroutine("ShowSelectStageMessageAnimation");
            StopCoroutine("ShowTestFriendsModeHintAnimation");
			LeanTween.cancel(SelectStageNextButton);
			GM.GameMgr.CurStageNum = 1;
			SelectStageMessageImage.SetActive(false);
			Image nextButtonImage = SelectStageNextButton.GetComponent<Image>();
			nextButtonImage.color += Color.black;
			SelectStageStageText.GetComponent<Text>().text = "Q" + GM.GameMgr.CurStageNum;
			CloseAllStage();
			PrepareStageView();
		}
	}

    public void Play()
    {
        PrepareClueSolution();
        ShowPreviousSolutionTrainingGroup();

		CurStage.StartStage();
        GM.GameMgr.EnableStageTouch();

        //  回復生命時要跑動畫
        if (GM.GameMgr.isRevive)
        {
            ShowReviveAnimation();
            GM.GameMgr.isRevive = false;
        }

        isNoLongerTouch = true;
        GM.GameMgr.UnloadResources();

        if (GM.StageData.Get().isStageRepeated)
        {
            ShowAndHideStageRepeatAnimation(true);
            GM.StageData.Get().isStageRepeated = false;
        }
        else
        {
            ShowAndHideStageRepeatAnimation(false);
        }

        if (isTestFriendsMode && !OG.Datastore.GameDb.hasShownTestFriendsModeAlert)
        {
            OG.Datastore.GameDb.hasShownTestFriendsModeAlert = true;
            OG.Datastore.SaveGameDbToDisk();
            StartCoroutine("ShowTestFriendsModeHintAnimation");
        }

        if (GM.GameMgr.CurStageNum > 0 && !OG.Datastore.GameDb.hasBoughtCoin)
        {
            if (OG.Datastore.GameDb.hasShownBannerTimeCountAnimation)
            {
                StopCoroutine("MoveUpFooterWhenIsShowingBanner");
                StartCoroutine("MoveUpFooterWhenIsShowingBanner");
            }
            else if (GM.GameMgr.IsBannerReadyToShow && !OG.Datastore.GameDb.hasShownBannerTimeCountAnimation && OG.AdMgr.HasBannerAd)
            {
                StartCoroutine("MoveUpFooterAndShowBannerAnimation");
            }
            else if(!GM.GameMgr.IsBannerReadyToShow )
            {
                FooterGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
            }
        }

        if (GM.GameMgr.CurStageNum == 1 && !GM.StageData.Get(GM.GameMgr.CurStageNum).isSolved && !isTestFriendsMode && !IsOverTime)
        {
            GameStartCountDownGroup.SetActive(true);
            StartCoroutine("GameStartCountDownAnimation");
        }

        if (OG.Datastore.GameDb.hasBoughtCoin)
        {
            FooterGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
            BannerBgImage.transform.parent.gameObject.SetActive(false);
        }

        StopCoroutine("UpdateChecker");
        StartCoroutine("UpdateChecker");
        OG.AnalyticsDmz.LogEnterStageEvent(GM.GameMgr.CurStageNum);
    }

    IEnumerator GameStartCountDownAnimation()
    {
        GameStartCountDownGroup.transform.Find("Left Time BG Image").gameObject.SetActive(true);
        GameStartCountDownGroup.transform.Find("Time Check Text").transform.localPosition = new Vector3(1489, 0);
        LeanTween.scale(GameStartCountDownGroup.transform.Find("Left Time BG Image").gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);
        GameStartCountDownGroup.transform.Find("Time Check Text").gameObject.SetActive(true);
        GameStartCountDownGroup.transform.Find("Time Check Text").GetComponent<Text>().text = "3";
        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.7f);
        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, -1489, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);
        GameStartCountDownGroup.transform.Find("Time Check Text").transform.localPosition = new Vector3(1489, 0);
        GameStartCountDownGroup.transform.Find("Time Check Text").GetComponent<Text>().text = "2";
        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.7f);
        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, -1489, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);
        GameStartCountDownGroup.transform.Find("Time Check Text").transform.localPosition = new Vector3(1489, 0);
        GameStartCountDownGroup.transform.Find("Time Check Text").GetComponent<Text>().text = "1";
        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.7f);
        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, -1489, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);
        GameStartCountDownGroup.transform.Find("Time Check Text").transform.localPosition = new Vector3(1489, 0);
        GameStartCountDownGroup.transform.Find("Time Check Text").GetComponent<Text>().text = I2.Loc.ScriptLocalization.Get("Stage_BeginTestText");
        GameStartCountDownGroup.transform.Find("Time Check Text").localScale = Vector3.one * 0.78f;

        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.7f);
        LeanTween.moveLocalX(GameStartCountDownGroup.transform.Find("Time Check Text").gameObject, -1489, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);

        GameStartCountDownGroup.transform.Find("Left Time BG Image").gameObject.SetActive(false);
        GameStartCountDownGroup.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        TimeSpan currentPassedTime = TimeSpan.FromSeconds(OG.Datastore.GameDb.gameTimeInSecond + (Time.time - GM.GameMgr.TimerStartTime));
        IsShowPassedTimeTag = false;
    }

	public void TEST()
	{
		StartCoroutine("MoveUpFooterAndShowBannerAnimation");
	}

    public void AnswerCorrect()
    {
        isNoLongerTouch = false;
        StopCoroutine("ImplyToPeelClueAnimation");

        Singleton<OGAudioMgr>.Instance.PlaySfx(GM.GameMgr.Audios.RightSFX);
        CurStage.EndStage();
        if (!isTestFriendsMode)
        {
            GM.GameMgr.EndTimer();
            OG.AnalyticsDmz.LogPassStageEvent(GM.GameMgr.CurStageNum);
            GM.GameMgr.SaveCurrStageNumToDevice(GM.GameMgr.CurStageNum + 1);
            OG.AnalyticsDmz.PostAndUpdateDataToServer();
        }
        else
        {
            GM.GameMgr.CurStageNum++;
        }

        StopCoroutine("AnswerCorrectAnimation");
        StartCoroutine("AnswerCorrectAnimation");
    }

    public void AnswerWrong(Vector2 ImgPos, AnswerWrongCallback answerWrongCallback = null)
    {
        this.answerWrongCallback = answerWrongCallback;

        isNoLongerTouch = false;
        StopCoroutine("ImplyToPeelClueAnimation");
        Singleton<OGAudioMgr>.Instance.PlaySfx(GM.GameMgr.Audios.WrongSFX);

        if (!isTestFriendsMode)
        {
            RefreshStageTopUIView();
            GM.GameMgr.SetLoseLifeData();

            if (GM.GameMgr.Lives < 1)
            {
                OG.Datastore.GameDb.numOfDie++;
            }
        }

        StopCoroutine("PeelClueTrainingAnimation");
        StopCoroutine("PeelSolutionTrainingAnimation");
        NotPeelOffClueOrSolution("Clue");
        NotPeelOffClueOrSolution("Solution");

        StopCoroutine("AnswerWrongAnimation");
        StartCoroutine("AnswerWrongAnimation", ImgPos);
    }

    public void ShowPeelClueOrSolution(bool isClue)
    {
        if (!ShowAnimationsWithPriority(3))
        {
            return;
        }

        if (isClue)
        {
            StartCoroutine("PeelClueTrainingAnimation");
        }
        else
        {
            StartCoroutine("PeelSolutionTrainingAnimation");
        }
    }
#region TopUI
    public void RefreshStageTopUIView()
    {
        LeanTween.cancel(SubOneText.gameObject);

        for (int i = 0; i < LivesGroup.transform.childCount; i++)
        {
            if (i < GM.GameMgr.Lives)
            {
                LivesGroup.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white;
            }
            else
            {
                LivesGroup.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white - Color.black;
            }
            LivesGroup.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localPosition = Vector3.zero;
        }

        SubOneText.GetComponent<RectTransform>().localPosition = new Vector3(-17, 0, 0);
        SubOneText.SetActive(false);
        SubOneText.GetComponent<Text>().color = new Color32(207, 42, 17, 255);
    }

    public void ShowReviveAnimation()
    {
        SubOneText.GetComponent<RectTransform>().localPosition = new Vector3(-17, 0, 0);
        SubOneText.SetActive(false);
        SubOneText.GetComponent<Text>().color = new Color32(207, 42, 17, 255);
        StartCoroutine("HeartReviveAnimation");
    }

    public void ShowIQTextAnimation()
    {
        StopCoroutine("IQTextAnimation");
        StartCoroutine("IQTextAnimation");
    }
#endregion

#region Footer
    public void PrepareClueSolution()
    {
        // Clue
        if (GM.StageData.Get().hasUsedClue || GM.GameMgr.CurStageNum != OG.Datastore.GameDb.highestStageNum)
        {
            ClueGroup.SetActive(false);
        }
        else
        {
            ClueGroup.SetActive(true);
            for (int i = 0; i < CluePeelFrameImage.transform.childCount; i++)
            {
                CluePeelFrameImage.transform.GetChild(i).gameObject.SetActive(true);
            }
            CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one * 0.7f;
            CluePeelFrameImage.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            CluePeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
            CluePeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>().localPosition = new Vector3(-395, 22, 0);
            CluePeelFrameImage.GetComponent<Image>().color = new Color32(44, 44, 44, 255);

            ClueGroup.transform.GetChild(0).gameObject.SetActive(true);
            ClueGroup.transform.GetChild(0).GetComponent<Image>().color = new Color32(68, 199, 248, 255);
            ClueGroup.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color32(44, 44, 44, 255);
        }

        // Solution
        if (GM.StageData.Get().hasUsedSolution || GM.GameMgr.CurStageNum != OG.Datastore.GameDb.highestStageNum)
        {
            SolutionGroup.SetActive(false);
        }
        else
        {
            SolutionGroup.SetActive(true);
            for (int i = 0; i < SolutionPeelFrameImage.transform.childCount; i++)
            {
                SolutionPeelFrameImage.transform.GetChild(i).gameObject.SetActive(true);
            }
            SolutionPeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one * 0.7f;
            SolutionPeelFrameImage.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            SolutionPeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
            SolutionPeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>().localPosition = new Vector3(-351, -18, 0);
            SolutionPeelFrameImage.GetComponent<Image>().color = new Color32(44, 44, 44, 255);

            SolutionGroup.transform.GetChild(0).gameObject.SetActive(true);
            SolutionGroup.transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 182, 7, 255);
            SolutionGroup.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color32(44, 44, 44, 255);

            SolutionRemindImage.SetActive(false);
        }
    }

    //  跳出上一題解答教學
    public void ShowPreviousSolutionTrainingGroup()
    {
        if (CurStage != null && !CurStage.IsGameOver && GM.GameMgr.CurStageNum >= 5 && int.Parse(GM.StageData.Get().sku) == CurStage.StageNum && !OG.Datastore.GameDb.hasShownPrevSolutionTraining)
        {
            StopCoroutine("PreviousSolutionTrainingOpenAnimation");
            StartCoroutine("PreviousSolutionTrainingOpenAnimation");

            OG.Datastore.GameDb.hasShownPrevSolutionTraining = true;
            OG.Datastore.SaveGameDbToDisk();
        }
    }

    public void ShowAndHideStageRepeatAnimation(bool isShow)
    {
        if (isShow)
        {
            StopCoroutine("StageRepeatAnimation");
            StartCoroutine("StageRepeatAnimation");
        }
        else
        {
            StageRepeatedImage.SetActive(false);
            StageRepeatedImage.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    //  優先順序
    //  => Peel Off Clue/Solution (1)
    //  => Answer Correct Quick Pass (2)
    //  => Clue/Solution Training Animation(3)
    //  => Bonus Remind Animation(4)
    public bool ShowAnimationsWithPriority(int priorityNum)
    {
        if (priorityNum > CurrentAnimationPriority)
        {
            return false;
        }
        else
        {
            CurrentAnimationPriority = priorityNum;
        }

        if (CurrentAnimationPriority < 4)
        {
            StopCoroutine("BonusRemindAnimation");
            BonusRemindGiftGroup.transform.parent.gameObject.SetActive(false);
        }

        if (CurrentAnimationPriority < 3)
        {
            StopCoroutine("PeelClueTrainingAnimation");
            StopCoroutine("PeelSolutionTrainingAnimation");
            StopCoroutine("ImplyToPeelClueAnimation");

            CluePeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
            SolutionPeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
            GM.GameMgr.ClosePresenceScene();
        }

        return true;
    }

    public void ResetFooterAnimationPriority()
    {
        CurrentAnimationPriority = 9;
    }

    public void OnPauseBtnClick()
    {
        GM.GameMgr.PopUpPauseScene();
        GM.GameMgr.ClosePresenceScene();
    }

    //  點Ｕ/Ｘ圖示
    public void OnCornerDrag(BaseEventData eventData)
    {
        PointerEventData pointerData = (PointerEventData)eventData;
        Vector2 delta = pointerData.delta;
        
        RectTransform imageInfo = pointerData.pointerDrag.GetComponent<RectTransform>();
        RectTransform peelImage;
        if (imageInfo.tag == "Clue")
        {
            peelImage = CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>();
            CluePeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            peelImage = SolutionPeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>();
            SolutionPeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
        }

        if (peelImage.localScale.x + delta.x / 20f <= 0.97 && peelImage.localScale.x + delta.x / 20f >= 0.7f)
        {
            peelImage.localScale = new Vector3(peelImage.localScale.x + delta.x / 50, peelImage.localScale.x + delta.x / 50, peelImage.localScale.x + delta.x / 50);
        }
        else if (imageInfo.localScale.x + delta.x / 20f > 3f)
        {
            peelImage.localScale = Vector3.one * 0.97f;
        }
    }

    //  判斷手指起始點
    public void OnCornerPointerDown(BaseEventData eventData)
    {
        PointerEventData pointerData = (PointerEventData)eventData;
        m_PointPosition = pointerData.position;
    }

    public void OnCornerPointerUp(BaseEventData eventData)
    {
        PointerEventData pointerData = (PointerEventData)eventData;

		if (GM.GameMgr.IsPausing())
		{
			NotPeelOffClueOrSolution(pointerData.pointerPress.gameObject.tag);
			return;
		}

        if (pointerData.delta.x > 0)
        {
            PeelOffClueOrSolution(pointerData.pointerPress.gameObject.tag);
        }
        else if (m_PointPosition.x + 150f < pointerData.position.x)
        {
            PeelOffClueOrSolution(pointerData.pointerPress.gameObject.tag);
        }
        else
        {
            NotPeelOffClueOrSolution(pointerData.pointerPress.gameObject.tag);
        }
    }

    public void PeelOffClueOrSolution(string tagString)
    {
        if (ShowAnimationsWithPriority(1))
        {
            StopCoroutine("PeelOffClueOrSolutionAnimation");
            StartCoroutine("PeelOffClueOrSolutionAnimation", tagString);
        }
    }

    public void NotPeelOffClueOrSolution(string tagString)
    {
        StopCoroutine("NotPeelOffClueOrSolutionAnimation");
        StartCoroutine("NotPeelOffClueOrSolutionAnimation", tagString);
    }

    //  quick pass panel点击
    public void OnQuickPassPanelClick()
    {
        isQuickPassPanelClicked = true;
    }

    public void OnSolutionRemindCloseBtnClick()
    {
        SolutionRemindImage.SetActive(false);
        GM.GameMgr.PopUpPresenceScene();
    }
#endregion

    public void OnPreviousSolutionTrainingOkBtnClick()
    {
        StopCoroutine("PreviousSolutionTrainingOpenAnimation");
        StopCoroutine("PreviousSolutionTrainingCloseAnimation");
        StartCoroutine("PreviousSolutionTrainingCloseAnimation");
    }

    public void OnBonusRemindBoxImagePointerDown()
    {
        OG.AnalyticsDmz.LogClickBonusRemindBoxEvent();
        isBonusReady = true;
        BonusRemindGift2Image.GetComponent<EventTrigger>().enabled = false;
        BonusRemindGiftDialogImage.GetComponent<EventTrigger>().enabled = false;
        BonusRemindGiftGroup.transform.parent.gameObject.SetActive(false);
        StopCoroutine("WaitForFrameToClickDailyBonusBtn");
        StartCoroutine("WaitForFrameToClickDailyBonusBtn");
    }

    public override void OnBackBtnClick()
    {
		if (PreviousSolutionTrainingGroup.activeSelf)
		{
			OnPreviousSolutionTrainingOkBtnClick();
			return;
		}

        if (GM.StageData.Get().sku == "001" && GM.StageData.Get().isSolved && GameObject.Find("CoinExplain Group") != null)
        {
            GM.SceneMgr.GetScene<StageScene>().AnswerCorrect();
        }

        if (!GM.GameMgr.IsPausing())
        {
			if (GM.GameMgr.CurStageNum == 0)
			{
				GM.GameMgr.GoToHomeScene();
			}
			else
			{
				OnPauseBtnClick();
			}
        }
    }

    public void InstantiateStage()
    {
        m_curStage = Instantiate(Resources.Load("Prefabs/Stages/Stage" + GM.StageData.Get().sku) as GameObject);
        m_curStage.transform.SetParent(StagePanel.transform, false);
    }

    //  關掉全部GameObj
    public void CloseAllStage()
    {
        GM.GameMgr.EndTimer();

        if (StagePanel.transform.childCount > 0)
        {
            foreach (Transform child in StagePanel.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    GameObject m_curStage = null;

    public BaseStage CurStage
    {
        get
        {
            if (m_curStage == null)
            {
                return null;
            }
            else
            {
                return m_curStage.GetComponentInChildren<BaseStage>();
            }
        }
    }

    public void OnSolutionVideoComplete()
    {
        PeelOffClueOrSolution("Solution");
    }

    public void ShowGameEndingAlert()
    {
        TimeSpan gameTime = TimeSpan.FromSeconds(OG.Datastore.GameDb.gameTimeInSecond);
        string title = I2.Loc.ScriptLocalization.Get("Alert_GameCompletedTitleText");
        string message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCompletedMessageText"), (int)gameTime.TotalMinutes);
        string okBtnText = I2.Loc.ScriptLocalization.Get("Alert_OkButtonText");
        string rateBtnText = I2.Loc.ScriptLocalization.Get("Alert_InReviewRateButtonText");

        //  Genius
        if (OG.Datastore.GameDb.gameTimeInSecond < OGGameKey.GeniusTimeLimitInMinute * 60)
        {
            title = I2.Loc.ScriptLocalization.Get("Alert_GameCompletedGeniusTitleText");
            message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCompletedGeniusMessageText"), (int)gameTime.TotalMinutes);
        }

        OnAlertDismissedDelegate onAlertDismissed = (int btnIdx) =>
        {
            if (btnIdx != 0)//  rate button
            {
                Application.OpenURL(OGKey.GooglePlayLinkForAndroidDevice);
            }

            GM.GameMgr.GoToHomeScene();
            GM.SceneMgr.GetScene<HomeScene>().ShowPlayAlertAfterFinishedGame();
            StopCoroutine("AnswerCorrectAnimation");
        };

        OG.NativeHelper.ShowAlert(title, message, okBtnText, rateBtnText, onAlertDismissed);
    }

	public void ShowTestFriendsEndingAlert()
	{
		string title = string.Format(I2.Loc.ScriptLocalization.Get("Alert_TestMyFriendEndTitleText"), OG.Datastore.GameDb.highestStageNum);
		string message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_TestMyFriendEndMessageText"), OG.Datastore.GameDb.highestStageNum);
		string okBtnText = I2.Loc.ScriptLocalization.Get("Alert_GoToHomeButtonText");

		OnAlertDismissedDelegate onAlertDismissed = (int btnIdx) =>
		{
			GM.GameMgr.GoToHomeScene();
			StopCoroutine("AnswerCorrectAnimation");
		};

		OG.NativeHelper.ShowAlert(title, message, okBtnText, onAlertDismissed);
	}

    public void ShowStageRepeatedAlertWithCondition()
    {
        if (OG.Datastore.GameDb.hasShownStageRepeatedAlert)
        {
            return;
        }

        string title = I2.Loc.ScriptLocalization.Get("Alert_StageReOrderedTitleText");
        string message = I2.Loc.ScriptLocalization.Get("Alert_StageReOrderedMessageText");
        string okBtnText = I2.Loc.ScriptLocalization.Get("Stage_PreviousSolutionTrainingPopupBgOKBtnText");

        OnAlertDismissedDelegate onAlertDismissed = (int btnidx) =>
        {
            OG.Datastore.GameDb.hasShownStageRepeatedAlert = true;
            OG.Datastore.SaveGameDbToDisk();
        };

        OG.NativeHelper.ShowAlert(title, message, okBtnText, onAlertDismissed);
    }

    public void ShowTimesUpSpendCoinToPlayAlert()
    {
        string message = string.Empty;
        string title = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimeTitleText"), OGGameKey.GeniusTimeLimitInMinute);

        IsOverTime = true;

        GM.GameMgr.PopupTotalCoinScene();
        TotalCoinScenePanel.SetActive(true);

        if (GM.GameMgr.CurStageNum > 80)
        {
            message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimesUpCoinMessage01Text"), OG.Remote.Config.SeeAdExtendTimeInMinutes);
        }
        else if (GM.GameMgr.CurStageNum <= 80 && GM.GameMgr.CurStageNum > 40)
        {
            message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimesUpCoinMessage02Text"), OG.Remote.Config.SeeAdExtendTimeInMinutes);
        }
        else
        {
            message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimesUpCoinMessage03Text"), OG.Remote.Config.SeeAdExtendTimeInMinutes);
        }

        OnAlertDismissedDelegate onAlertDismissed = (int btnIdx) =>
        {
            if (btnIdx == 0)//  NO
            {
                StopAllCoroutines();
                GM.GameMgr.GoToHomeScene();
                TotalCoinScenePanel.SetActive(false);
            }
            else//  USE 50 Coins
            {
                if (OG.Datastore.GameDb.TotalCoins >= OGGameKey.ExtendTimeLimitCostCoinValue)
                {
                    ExtendTimeByCoin();
                    IsOverTime = false;
                }
                else
                {
                    GM.GameMgr.ShowNoCoinAlert("ExtendTime");
					IsOverTime = false;
                }
            }
        };
        Singleton<OGNativeHelper>.Instance.ShowAlert(title, message, "NO", "USE 50 COINS", onAlertDismissed);
    }

    public void ShowTimesUpWatchAdToPlayAlert()
    {
        bool hasVideoAd = OG.AdMgr.HasVideo() && GameDb.instance.videoDailyQuatus > 0;
        //  沒廣告的話，改 詢問用戶是否要花champ幣
        if (!hasVideoAd)
        {
            ShowTimesUpSpendCoinToPlayAlert();
            return;
        }

        string message = string.Empty;
        string title = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimeTitleText"), OGGameKey.GeniusTimeLimitInMinute);

        IsOverTime = true;

        if (GM.GameMgr.CurStageNum > 80)
        {
            message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimeMessage01Text"), OG.Remote.Config.SeeAdExtendTimeInMinutes);
        }
        else if (GM.GameMgr.CurStageNum <= 80 && GM.GameMgr.CurStageNum > 40)
        {
            message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimeMessage02Text"), OG.Remote.Config.SeeAdExtendTimeInMinutes);
        }
        else
        {
            message = string.Format(I2.Loc.ScriptLocalization.Get("Alert_GameCanPlayTimeMessage03Text"), OG.Remote.Config.SeeAdExtendTimeInMinutes);
        }

        OnAlertDismissedDelegate onAlertDismissed = (int btnIdx) =>
        {
            if (btnIdx == 0)//  NO
            {
                StopAllCoroutines();
                GM.GameMgr.GoToHomeScene();
                TotalCoinScenePanel.SetActive(false);
            }
            else//  WATCH AD
            {
                OG.AdMgr.OnVideoComplete -= OnAddTimeVideoComplete;
                OG.AdMgr.OnVideoComplete += OnAddTimeVideoComplete;
                OG.AdMgr.ShowVideo();
            }
        };
        Singleton<OGNativeHelper>.Instance.ShowAlert(title, message, "NO", "WATCH VIDEO", onAlertDismissed);
    }

	IEnumerator AnswerCorrectAnimation()
	{
        GM.GameMgr.Pause();
        GM.GameMgr.DisableStageTouch();
        GM.GameMgr.ClosePresenceScene();
        float time = 0.3f;
		time = 0.07f;

        LeftHandsGroup.localPosition = new Vector2(-230, 0);
        RightHandsGroup.localPosition = new Vector2(230, 0);
        HandsGroup.SetActive(true);
        yield return new WaitForSeconds(0.3f);

        Singleton<OGAudioMgr>.Instance.PlaySfx(GM.GameMgr.Audios.ClappingSFX);
		for (int i = 0; i < 12; i++)
		{
            LeftHandsGroup.localPosition = new Vector2(-125, 0);
            RightHandsGroup.localPosition = new Vector2(125, 0);
			yield return new WaitForSeconds(time);
            LeftHandsGroup.localPosition = new Vector2(-230, 0);
            RightHandsGroup.localPosition = new Vector2(230, 0);
			yield return new WaitForSeconds(time);
		}
        LeftHandsGroup.localPosition = new Vector2(-125, 0);
        RightHandsGroup.localPosition = new Vector2(125, 0);
        Singleton<OGAudioMgr>.Instance.StopSFX(GM.GameMgr.Audios.ClappingSFX);
        yield return new WaitForSeconds(0.4f);

        HandsGroup.SetActive(false);
		yield return new WaitForSeconds(0.1f);

        if (OGKey.IsDevMode || GM.GameMgr.IsGameHackEnabled || (CurStage.IsShowPassAnimation && (isTestFriendsMode || !GM.StageData.Get(GM.GameMgr.CurStageNum - 1).isSolved)))
        {
            CurStage.ShowExplain();

            QuickPassGroup.gameObject.SetActive(true);
            QuickPassTimerImage.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.99f;
            QuickPassTouchPanel.gameObject.SetActive(true);
            if (GM.GameMgr.CurStageNum <= OG.Remote.Config.ShowQuickPassTrainingTextStageNum
                && ShowAnimationsWithPriority(2))
            {
                QuickPassText.gameObject.SetActive(true);
            }
            else
            {
                QuickPassText.gameObject.SetActive(false);
            }

            while (!isQuickPassPanelClicked && QuickPassTimerImage.transform.GetChild(0).GetComponent<Image>().fillAmount > 0)
            {
                QuickPassTimerImage.transform.GetChild(0).GetComponent<Image>().fillAmount = QuickPassTimerImage.transform.GetChild(0).GetComponent<Image>().fillAmount - 0.01f;
                yield return new WaitForSeconds(0.05f);
            }

            QuickPassGroup.gameObject.SetActive(false);
            QuickPassTimerImage.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
            QuickPassTouchPanel.gameObject.SetActive(false);
            isQuickPassPanelClicked = false;
        }

        GM.StageData.Set(GM.GameMgr.CurStageNum - 1).isSolved = true;

        yield return new WaitForSeconds(0.1f);

        StageData.StageRemote stage = OG.Remote.Config.StageRemoteData.Find(x => x.sku == GM.StageData.Get(GM.GameMgr.CurStageNum - 1).sku);

        if (!isTestFriendsMode && GM.GameMgr.CurStageNum == OG.Datastore.GameDb.highestStageNum && stage != null && !string.IsNullOrEmpty(stage.likeUrl))
        {
            GM.GameMgr.PopUpLikeScene(GM.GameMgr.CurStageNum - 1);
        }
        else if (GM.GameMgr.CurStageNum > GM.StageData.TotalStageNum)
        {
            OG.AnalyticsDmz.LogUserIQEvent();
            ShowGameEndingAlert();
        }
		else if (isTestFriendsMode && GM.GameMgr.CurStageNum > OG.Datastore.GameDb.highestStageNum - 1)
		{
			ShowTestFriendsEndingAlert();
		}
        else if (GM.GameMgr.CurStageNum <= 1 && !isTestFriendsMode)
        {
            GM.GameMgr.GoToIntroScene();
            HeaderGroup.SetActive(true);
            FooterGroup.SetActive(true);
        }
        else
        {
            GM.GameMgr.GoToMenuScene();
            GM.SceneMgr.GetScene<MenuScene>().MenuGoToNextStage();
        }

        if (CurrentAnimationPriority == 2)
        {
            ResetFooterAnimationPriority();
        }
        GM.GameMgr.Resume();
	}

    IEnumerator AnswerWrongAnimation(Vector2 ImgPos)
    {
        GM.GameMgr.DisableStageTouch();
        float time = 0.3f;
        FingerImage.SetActive(false);
        SubOneText.SetActive(false);
        WrongImage.SetActive(true);

        FingerImage.gameObject.SetActive(true);
        SubOneText.GetComponent<Text>().color = new Color32(207, 42, 17, 255);
        WrongImage.GetComponent<RectTransform>().localPosition = ImgPos;

        FingerImage.GetComponent<RectTransform>().localPosition = new Vector2(ImgPos.x < 0
                                                                                ? WrongImage.GetComponent<RectTransform>().localPosition.x + 300
                                                                                : WrongImage.GetComponent<RectTransform>().localPosition.x - 300,
                                                                              WrongImage.GetComponent<RectTransform>().localPosition.y - 400
                                                                             );
        
        CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one * 0.7f;
        CluePeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>().localPosition = new Vector3(250, 120, 0);
        WrongImage.SetActive(true);
        Singleton<OGAnimation>.Instance.Shake(StagePanel, 0.3f, 0.5f);
        time = 0.2f;
        LeanTween.rotateZ(FingerImage, -20, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.rotateZ(FingerImage, 20, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.rotateZ(FingerImage, -20, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.rotateZ(FingerImage, 20, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        WrongImage.SetActive(false);
        FingerImage.SetActive(false);

        SubOneText.SetActive(true);

        if (answerWrongCallback != null)
        {
            answerWrongCallback();
        }

        isNoLongerTouch = true;
        if (!isTestFriendsMode)
        {
            // 判斷玩家是否還有生命可玩
            if (GM.GameMgr.Lives > 0)
            {
                GM.GameMgr.EnableStageTouch();
            }

            IQText.GetComponent<Text>().text = GM.GameMgr.curIq.ToString();
            time = 0.5f;
            LeanTween.moveY(LivesGroup.transform.GetChild(GM.GameMgr.Lives).GetChild(0).GetComponent<RectTransform>(), -120, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveY(SubOneText.GetComponent<RectTransform>(), -120, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time*2);
            LeanTween.alpha(LivesGroup.transform.GetChild(GM.GameMgr.Lives).GetChild(0).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.textAlpha(SubOneText.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForEndOfFrame();

            if (GM.GameMgr.Lives < 1)
            {
                LeanTween.cancelAll();
                StopAllCoroutines();
                GM.GameMgr.GoToFailScene();
            }
        }
        else
        {
            GM.GameMgr.EnableStageTouch();
        }

        yield return new WaitForSeconds(1f);

        if (ShowAnimationsWithPriority(3))
        {
            if (!GM.StageData.Get().hasUsedClue)
            {
                ShowPeelClueOrSolution(true);
            }
            else if (GM.StageData.Get().hasUsedClue && !GM.StageData.Get().hasUsedSolution)
            {
                if (!OG.Datastore.GameDb.hasShownSolutionTraining)
                {
                    SolutionRemindImage.SetActive(true);
                    GM.GameMgr.ClosePresenceScene();
                }
                else
                {
                    ShowPeelClueOrSolution(false);
                }

            }
        }
    }

    //  X/U 時的動作
    IEnumerator PeelOffClueOrSolutionAnimation(string tagString)
    {
        GM.GameMgr.DisableStageTouch();
        GM.GameMgr.ClosePresenceScene();

        // Clue
        float time = 0.3f;
        if (tagString == "Clue")
        {
            LeanTween.scale(CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.97f, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            CluePeelFrameImage.transform.GetChild(0).gameObject.SetActive(false);
            CluePeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
            CluePeelFrameImage.transform.GetChild(2).gameObject.SetActive(false);

            LeanTween.alpha(CluePeelFrameImage.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(CluePeelImageGroup.transform.GetChild(1).GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.alpha(CluePeelImageGroup.transform.GetChild(1).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(CluePeelImageGroup.transform.GetChild(0).GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.alpha(CluePeelImageGroup.transform.GetChild(0).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time * 2);

            LeanTween.color(ClueGroup.transform.GetChild(0).GetComponent<RectTransform>(), new Color32(44, 44, 44, 255), time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.textColor(ClueGroup.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>(), new Color32(68, 199, 248, 255), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            GM.GameMgr.PopUpClueScene();
            yield return new WaitForSeconds(0.1f);

            ClueGroup.transform.GetChild(0).gameObject.SetActive(false);
            ClueGroup.SetActive(false);

        } //Solution
        else
        {
            LeanTween.scale(SolutionPeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.97f, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);

            SolutionPeelFrameImage.transform.GetChild(0).gameObject.SetActive(false);
            SolutionPeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
            SolutionPeelFrameImage.transform.GetChild(2).gameObject.SetActive(false);
            SolutionRemindImage.SetActive(false);

            LeanTween.alpha(SolutionPeelFrameImage.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(SolutionPeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(SolutionPeelImageGroup.transform.GetChild(1).GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.alpha(SolutionPeelImageGroup.transform.GetChild(1).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(SolutionPeelImageGroup.transform.GetChild(0).GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            LeanTween.alpha(SolutionPeelImageGroup.transform.GetChild(0).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time * 2);

            LeanTween.color(SolutionGroup.transform.GetChild(0).GetComponent<RectTransform>(), new Color32(44, 44, 44, 255), time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.textColor(SolutionGroup.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>(), new Color32(255, 182, 7, 255), time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);

            GM.GameMgr.PopUpSolutionScene();
            yield return new WaitForSeconds(0.1f);

            SolutionGroup.transform.GetChild(0).gameObject.SetActive(false);
            SolutionGroup.SetActive(false);
        }

        yield return new WaitForSeconds(time);
        GM.GameMgr.EnableStageTouch();
        GM.GameMgr.PopUpPresenceScene();
		GM.GameMgr.isWatchingVideo = false;
        ResetFooterAnimationPriority();
	}

    IEnumerator NotPeelOffClueOrSolutionAnimation(string tagString)
    {
        // Clue
        float time = 0.3f;
        if (tagString == "Clue")
        {
            LeanTween.scale(CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.7f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(CluePeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(250, 120, 0), time).setEase(LeanTweenType.easeInOutSine);
            CluePeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
        } //Solution
        else
        {
            LeanTween.scale(SolutionPeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.7f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(SolutionPeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>(),  new Vector3(290, 115, 0), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            SolutionPeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator PeelClueTrainingAnimation()
    {
        GM.GameMgr.ClosePresenceScene();
        float time = 0.5f;
        CluePeelFrameImage.transform.GetChild(1).gameObject.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            LeanTween.scale(CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.97f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(CluePeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(300, 170, 0), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.scale(CluePeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.7f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(CluePeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(250, 120, 0), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
        }

        CluePeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();

        GM.GameMgr.PopUpPresenceScene();
        //  判斷回復同優先順序動畫
        if (CurrentAnimationPriority == 3)
        {
            ResetFooterAnimationPriority();
        }
    }

    IEnumerator PeelSolutionTrainingAnimation()
    {
        GM.GameMgr.ClosePresenceScene();
        float time = 0.5f;

        SolutionPeelFrameImage.transform.GetChild(1).gameObject.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            LeanTween.scale(SolutionPeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.97f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(SolutionPeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(340, 165, 0), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.scale(SolutionPeelFrameImage.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 0.7f, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.move(SolutionPeelFrameImage.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(290, 115, 0), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
        }
        SolutionPeelFrameImage.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();

        GM.GameMgr.PopUpPresenceScene();
        if (CurrentAnimationPriority == 3)
        {
            ResetFooterAnimationPriority();
        }
    }

	IEnumerator IQTextAnimation()
	{
		float time = 0.4f;

        yield return new WaitForSeconds(1.5f);

        LeanTween.textAlpha(IQWordText.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        LeanTween.textAlpha(IQText.GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time + 1.7f);
	}

    IEnumerator HeartReviveAnimation()
    {
        float time = 0.4f;

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < LivesGroup.transform.childCount; i++)
        {
            LeanTween.scale(LivesGroup.transform.GetChild(i).GetComponent<RectTransform>(), Vector3.one * 1.2f, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.15f);

            LivesGroup.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localPosition = Vector3.zero;
            LivesGroup.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white;
        }

        for (int i = 0; i < LivesGroup.transform.childCount; i++)
        {
            LeanTween.scale(LivesGroup.transform.GetChild(i).GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.15f);
        }
    }

    IEnumerator PreviousSolutionTrainingOpenAnimation()
    {
        float time = 0.5f;
        PreviousSolutionTrainingPauseBtnImage.GetComponent<Image>().color = new Color32(55, 55, 55, 255);
        PreviousSolutionTrainingGroup.SetActive(true);
        PreviousSolutionTrainingGroup.transform.GetChild(1).GetComponent<RectTransform>().localPosition = new Vector2(0, 2000);
        LeanTween.moveY(PreviousSolutionTrainingGroup.transform.GetChild(1).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);
        time = 0.15f;

        while (true)
        {
            LeanTween.color(PreviousSolutionTrainingPauseBtnImage.GetComponent<RectTransform>(), new Color32(55, 55, 55, 255), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.color(PreviousSolutionTrainingPauseBtnImage.GetComponent<RectTransform>(), new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.color(PreviousSolutionTrainingPauseBtnImage.GetComponent<RectTransform>(), new Color32(55, 55, 55, 255), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.color(PreviousSolutionTrainingPauseBtnImage.GetComponent<RectTransform>(), new Color32(255, 255, 255, 255), time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(3f);
        }
    }

    IEnumerator PreviousSolutionTrainingCloseAnimation()
    {
        float time = 0.15f;
        LeanTween.moveY(PreviousSolutionTrainingGroup.transform.GetChild(1).GetComponent<RectTransform>(), 2000, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);
        PreviousSolutionTrainingGroup.SetActive(false);
    }

    //20s後提示
    IEnumerator ImplyToPeelClueAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(20f);

            if (!GM.StageData.Get().hasUsedClue)
            {
                ShowPeelClueOrSolution(true);
            }
            else
            {
                if (GM.StageData.Get().hasUsedClue && !GM.StageData.Get().hasUsedSolution)
                {
                    if (!OG.Datastore.GameDb.hasShownSolutionTraining)
                    {
                        SolutionRemindImage.SetActive(true);
                        GM.GameMgr.ClosePresenceScene();
                    }
                    else
                    {
                        ShowPeelClueOrSolution(false);
                    }

                }
            }
        }
    }

    IEnumerator BonusRemindAnimation()
    {
        float time = 0.5f;
        float shakeTime = 0.1f;

        int giftX = -235;
        int handX = -145;

        // animation params
        int rotateDegree = 10;
        int dialogRotateDegree = 5;

        //reset params
        BonusRemindGiftDialogImage.GetComponent<RectTransform>().localScale = Vector3.zero;
        BonusRemindGiftDialogImage.GetComponent<RectTransform>().localRotation = Quaternion.identity;
        BonusRemindGiftDialogImage.GetComponent<RectTransform>().pivot = new Vector2(1, 0.4f);
        BonusRemindGiftDialogImage.GetComponent<RectTransform>().localPosition = new Vector2(-75f, 29f);
        BonusRemindHandImage.GetComponent<RectTransform>().localPosition = new Vector2(100, 30);
        BonusRemindGift2Image.GetComponent<RectTransform>().localPosition = new Vector2(0, -10);
        BonusRemindGift2Image.GetComponent<RectTransform>().localRotation = Quaternion.identity;
        BonusRemindGiftGroup.GetComponent<RectTransform>().localPosition = Vector2.zero;
        BonusRemindGiftGroup.transform.parent.gameObject.SetActive(true);
        BonusRemindHandImage.SetActive(true);

        yield return new WaitForEndOfFrame();

        //gift moving left
        LeanTween.moveX(BonusRemindGiftGroup.GetComponent<RectTransform>(), giftX + 100, time).setEase(LeanTweenType.easeInOutSine);
        //hand moving left
        LeanTween.moveX(BonusRemindHandImage.GetComponent<RectTransform>(), handX + 100, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time + 0.2f);

        BonusRemindGift2Image.GetComponent<EventTrigger>().enabled = true;//  prevent auto click
        BonusRemindGiftDialogImage.GetComponent<EventTrigger>().enabled = true;//  prevent auto click

        yield return new WaitForSeconds(time);


        //gift moving right
        LeanTween.moveX(BonusRemindGiftGroup.GetComponent<RectTransform>(), giftX, time).setEase(LeanTweenType.easeInOutSine);
        //hand moving right
        LeanTween.moveX(BonusRemindHandImage.GetComponent<RectTransform>(), handX, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time + 0.2f);

        //hand index finger animation
        LeanTween.moveX(BonusRemindHandImage.GetComponent<RectTransform>(), handX + 50, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.moveX(BonusRemindHandImage.GetComponent<RectTransform>(), handX, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        LeanTween.moveX(BonusRemindGiftGroup.GetComponent<RectTransform>(), giftX - 100, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveX(BonusRemindHandImage.GetComponent<RectTransform>(), handX - 100, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        //dialog text popup
        LeanTween.scale(BonusRemindGiftDialogImage.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveX(BonusRemindHandImage.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(time);

        LeanTween.delayedCall(4f, () =>
        {
            BonusRemindGiftDialogImage.GetComponent<RectTransform>().localScale = Vector3.zero;
        });

        BonusRemindGiftDialogImage.GetComponent<RectTransform>().pivot = Vector2.one * 0.5f;
        BonusRemindGiftDialogImage.GetComponent<RectTransform>().localPosition = new Vector2(-332f, 38f);
        BonusRemindHandImage.SetActive(false);

        time = 0.3f;

        while (true)
        {
            //animation start
            LeanTween.moveY(BonusRemindGift2Image.GetComponent<RectTransform>(), 70, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveY(BonusRemindGiftDialogImage.GetComponent<RectTransform>(), 110, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.scale(BonusRemindGiftShadowImage.GetComponent<RectTransform>(), Vector3.one * 0.8f, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, -rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, -dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, -rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, -dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, -rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, -dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            LeanTween.moveY(BonusRemindGift2Image.GetComponent<RectTransform>(), -10, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveY(BonusRemindGiftDialogImage.GetComponent<RectTransform>(), 30, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.scale(BonusRemindGiftShadowImage.GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);
            LeanTween.rotateZ(BonusRemindGift2Image, -rotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateZ(BonusRemindGiftDialogImage, -dialogRotateDegree, shakeTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(shakeTime);

            BonusRemindGift2Image.GetComponent<RectTransform>().localRotation = Quaternion.identity;
            BonusRemindGiftDialogImage.GetComponent<RectTransform>().localRotation = Quaternion.identity;

            yield return new WaitForSeconds(4);
        }
    }

    IEnumerator StageRepeatAnimation()
    {
        float time = 0.6f;

        Color tempColor;
        tempColor = StageRepeatedImage.GetComponent<Image>().color;
        StageRepeatedImage.GetComponent<Image>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
        tempColor = StageRepeatedImage.transform.GetChild(0).GetComponent<Text>().color;
        StageRepeatedImage.transform.GetChild(0).GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);

        StageRepeatedImage.SetActive(true);
        StageRepeatedImage.transform.GetChild(0).gameObject.SetActive(true);
        LeanTween.alpha(StageRepeatedImage.GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time / 2);

        LeanTween.textAlpha(StageRepeatedImage.transform.GetChild(0).GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        ShowStageRepeatedAlertWithCondition();

        if (!GM.GameMgr.IsPausing())
        {
            yield return new WaitForSeconds(3f);
        }

        time = 0.2f;
        LeanTween.textAlpha(StageRepeatedImage.transform.GetChild(0).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time / 2);

        LeanTween.alpha(StageRepeatedImage.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
    }

    IEnumerator ShowSelectStageMessageAnimation()
    {
        SelectStageMessageImage.SetActive(true);

        if (OG.Datastore.GameDb.highestStageNum < GM.StageData.TotalStageNum)
        {
            SelectStageMessageImage.GetComponentInChildren<Text>().text = string.Format(I2.Loc.ScriptLocalization.Get("Stage_SelectStageMessageText"), OG.Datastore.GameDb.highestStageNum);
        }
        else
        {
            SelectStageMessageImage.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.Get("Stage_SelectStageMessageLastText");
        }

        float time = 0.2f;
        foreach (Image im in SelectStageMessageImage.GetComponentsInChildren<Image>())
        {
            im.color -= Color.black;
            LeanTween.alpha(im.GetComponent<RectTransform>(), 1, time);
        }

        foreach (Text text in SelectStageMessageImage.GetComponentsInChildren<Text>())
        {
            text.color -= Color.black;
            LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1, time);
        }

        yield return new WaitForSeconds(4f);

        foreach (Image im in SelectStageMessageImage.GetComponentsInChildren<Image>())
        {
            LeanTween.alpha(im.GetComponent<RectTransform>(), 0, time);
        }

        foreach (Text text in SelectStageMessageImage.GetComponentsInChildren<Text>())
        {
            LeanTween.textAlpha(text.GetComponent<RectTransform>(), 0, time);
        }

        yield return new WaitForSeconds(time);
        SelectStageMessageImage.SetActive(false);
    }

    IEnumerator ShowTestFriendsModeHintAnimation()
    {
        yield return new WaitForSeconds(1.5f);

        SelectStageMessageImage.SetActive(true);
        SelectStageMessageImage.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.Get("Stage_SelectStageMessageNextText");

        float time = 0.2f;
        foreach (Image im in SelectStageMessageImage.GetComponentsInChildren<Image>())
        {
            im.color -= Color.black;
            LeanTween.alpha(im.GetComponent<RectTransform>(), 1, time);
        }

        foreach (Text text in SelectStageMessageImage.GetComponentsInChildren<Text>())
        {
            text.color -= Color.black;
            LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1, time);
        }

        for (int i = 0; i < 4; i++)
        {
            LeanTween.alpha(SelectStageNextButton.GetComponent<RectTransform>(), 0, 0.5f);
            yield return new WaitForSeconds(0.5f);
            LeanTween.alpha(SelectStageNextButton.GetComponent<RectTransform>(), 1, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }

        foreach (Image im in SelectStageMessageImage.GetComponentsInChildren<Image>())
        {
            LeanTween.alpha(im.GetComponent<RectTransform>(), 0, time);
        }

        foreach (Text text in SelectStageMessageImage.GetComponentsInChildren<Text>())
        {
            LeanTween.textAlpha(text.GetComponent<RectTransform>(), 0, time);
        }

        yield return new WaitForSeconds(time);
        SelectStageMessageImage.SetActive(false);
    }

	IEnumerator MoveUpFooterAndShowBannerAnimation()
	{
		float time = 0.4f;

		//  Footer Animation
		BannerBgImage.SetActive(true);
		LeanTween.value(FooterGroup, FooterGroup.GetComponent<RectTransform>().anchoredPosition.y, 133, time).setEase(LeanTweenType.easeInOutSine).setOnUpdate((float value) => 
																						  {
																							  FooterGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, value);
																						  });
		yield return new WaitForSeconds(time);
		OG.Datastore.GameDb.hasShownBannerTimeCountAnimation = true;
		OG.Datastore.SaveGameDbToDisk();

        if (!OG.AdMgr.IsShowingBannerAd)
        {
            #region RabbitDialogAnimation
            time = 0.3f;
            RabbitAndDialogGroup.transform.GetChild(1).gameObject.SetActive(false);
            RabbitAndDialogGroup.SetActive(true);
            for (int i = 0; i < RabbitAndDialogGroup.transform.childCount; i++)
            {
                if (i == 0)
                {
                    RabbitAndDialogGroup.transform.GetChild(i).GetComponent<RectTransform>().localScale = Vector3.zero;
                }

                if (i == 1)
                {
                    RabbitAndDialogGroup.transform.GetChild(i).GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, -20));
                }
            }

            LeanTween.scale(RabbitAndDialogGroup.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one * 1.2f, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.scale(RabbitAndDialogGroup.transform.GetChild(0).GetComponent<RectTransform>(), Vector3.one, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time + 0.2f);

            RabbitAndDialogGroup.transform.GetChild(1).gameObject.SetActive(true);
            LeanTween.rotateZ(RabbitAndDialogGroup.transform.GetChild(1).gameObject, 10, time).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(time);
            LeanTween.rotateZ(RabbitAndDialogGroup.transform.GetChild(1).gameObject, 0, time).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(time + 0.2f);

            yield return new WaitForSeconds(4f);
            OG.EngineDmz.ShowBanner();

            HideRabbit();
            yield return new WaitForEndOfFrame();
            #endregion
        }
	}

    IEnumerator MoveUpFooterWhenIsShowingBanner()
    {
        float time = 0.4f;

        //  Footer Animation
        BannerBgImage.SetActive(true);
        LeanTween.value(FooterGroup, FooterGroup.GetComponent<RectTransform>().anchoredPosition.y, 133, time).setEase(LeanTweenType.easeInOutSine).setOnUpdate((float value) =>
                                                                                                                          {
                                                                                                                              FooterGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, value);
                                                                                                                          });
        yield return new WaitForSeconds(time);
        OG.Datastore.GameDb.hasShownBannerTimeCountAnimation = true;
        OG.Datastore.SaveGameDbToDisk();

        OG.EngineDmz.ShowBanner();
    }


    IEnumerator WaitForFrameToClickDailyBonusBtn()
    {
        GM.GameMgr.PopUpFreeCoinScene(false);
        yield return new WaitForEndOfFrame();
    }

    IEnumerator PopupHalloweenTagImage()
    {
        if (GM.StageData.Get().sku == "114" || GM.StageData.Get().sku == "112" || GM.StageData.Get().sku == "117" || GM.StageData.Get().sku == "111" || GM.StageData.Get().sku == "116" || GM.StageData.Get().sku == "110" || GM.StageData.Get().sku == "108" || GM.StageData.Get().sku == "105")
        {
            HalloweenTagImage.SetActive(true);
            HalloweenTagImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
            LeanTween.moveY(HalloweenTagImage.GetComponent<RectTransform>(), -100, 0.25f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(3f);

            LeanTween.moveY(HalloweenTagImage.GetComponent<RectTransform>(), 100, 0.25f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.25f);

            HalloweenTagImage.SetActive(false);
        }
    }

    IEnumerator SpendCoinAnmation(int coins)
    {
        GM.GameMgr.SpendCoinAnimation(coins);
        yield return new WaitForSeconds(1.7f);

        GM.GameMgr.CloseTotalCoinScene();
        TotalCoinScenePanel.SetActive(false);
    }

    /// <summary>
    /// Select Stage Group
    /// </summary>
    public void NextStage()
    {
		if (GM.GameMgr.CurStageNum + 1 < OG.Datastore.GameDb.highestStageNum)
		{
			CloseAllStage();
			GM.GameMgr.CurStageNum++;
			PrepareStageView();
			Play();
		}
		else
		{
			LeanTween.cancel(SelectStageNextButton);
			Image nextButtonImage = SelectStageNextButton.GetComponent<Image>();
			nextButtonImage.color += Color.black;

			StopCoroutine("ShowTestFriendsModeHintAnimation");
			StopCoroutine("ShowSelectStageMessageAnimation");
			StartCoroutine("ShowSelectStageMessageAnimation");
		}
    }

    public void PreviousStage()
    {
        if (GM.GameMgr.CurStageNum - 1 >= 1)
        {
            CloseAllStage();
            GM.GameMgr.CurStageNum--;
            PrepareStageView();
            Play();
        }
    }

    public void OnCloseTestFriendsMode()
    {
        GM.GameMgr.GoToHomeScene();
    }

    /// <summary>
    /// backdoor Group
    /// </summary>
    public void BackdoorNextStage()
    {
        CloseAllStage();
        if (GM.GameMgr.CurStageNum > GM.StageData.TotalStageNum - 1)
        {
            GM.GameMgr.SaveCurrStageNumToDevice(0);
        }
        else
        {
            GM.GameMgr.SaveCurrStageNumToDevice(GM.GameMgr.CurStageNum + 1);
        }
        PrepareStageView();
        Play();
    }


    public void BackdoorPreviousStage()
    {
        CloseAllStage();
        if (GM.GameMgr.CurStageNum < 1)
        {
            GM.GameMgr.SaveCurrStageNumToDevice(GM.StageData.TotalStageNum);
        }
        else
        {
            GM.GameMgr.SaveCurrStageNumToDevice(GM.GameMgr.CurStageNum - 1);
        }
        PrepareStageView();
        Play();
    }

    public void DevToolGroupEnable()
    {
        if (OGKey.IsDevMode)
        {
            DevToolGroup.SetActive(!DevToolGroup.activeSelf);
        }
    }

}

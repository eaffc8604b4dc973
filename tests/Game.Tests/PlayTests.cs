/*
 * Plays stages as a player would, by tapping a stage's handlers and pressing back, and checks
 * lives and the wrong-answer and death counts, Fail's rewind, a time limit extended with coins,
 * and how back routes between stage, pause and Home. Waits run on game time so entrances and
 * transitions end before the top screen is checked.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules around the stages: lives, Fail and its rewind, the time limit, the pause drawer.
    /// </summary>
    public class PlayTests
    {
        [Fact]
        public void WrongAnswerCostsALifeAndCountsInGameDb()
        {
            Stage036 stage = StagePlay.Start<Stage036>(4);
            TapMoai(stage);
            // One wrong tap leaves 4 lives, so the five taps below take the last one.
            Assert.Equal(4, GM.GameMgr.Lives);
            Assert.Equal(1, OG.Datastore.GameDb.numOfWorng);
            // A wrong answer is counted twice: in the save's total and in stage 4's own data.
            Assert.Equal(1, GM.StageData.Get(4).numOfWrong);
            Assert.IsType<StageScene>(Harness.TopScene);
        }

        [Fact]
        public void LosingTheLastLifeOpensFailWhoseNoRewindsThreeStages()
        {
            Stage036 stage = StagePlay.Start<Stage036>(4);
            for (int i = 0; i < 5; i++) TapMoai(stage);
            Assert.IsType<FailScene>(Harness.TopScene);
            Assert.Equal(1, OG.Datastore.GameDb.numOfDie);

            // No rewinds from stage 4 to stage 1, three back; highestStageNum drops to 1 with it
            // and lives return to 5, and ten seconds let the way back end.
            Harness.Scene<FailScene>().OnNoBtnClick();
            Harness.RunSeconds(10f);
            Assert.Equal(1, GM.GameMgr.CurStageNum);
            Assert.Equal(1, OG.Datastore.GameDb.highestStageNum);
            Assert.Equal(5, GM.GameMgr.Lives);
            Assert.IsType<Stage088>(Harness.Scene<StageScene>().CurStage);
            Assert.IsType<StageScene>(Harness.TopScene);
        }

        [Fact]
        public void TimeLimitIsExtendedWithCoins()
        {
            int limit = 0;
            Harness.BootOnSave(gameDb =>
            {
                // The limit is read from the save so the expected values do not rest on a default.
                limit = gameDb.totalTimeLimitMinutes;
                gameDb.highestStageNum = 4;
                // Game time set to exactly the limit makes the next Play meet the time limit.
                gameDb.gameTimeInSecond = limit * 60;
                gameDb.totalCoinsEarned = 200;
                // No rewarded video left today, so the alert asks for coins.
                gameDb.videoDailyQuatus = 0;
                gameDb.lastWatchVideoDateTime = DateTime.Today;
            });
            // The alert's second button is the answer the asserts below show spends coins.
            OGNativeHelper.NextAlertButton = 1;
            Harness.PlayFromHome();

            // The extension takes its minutes from the remote config even when paid with coins.
            Assert.Equal(limit + OG.Remote.Config.SeeAdExtendTimeInMinutes, OG.Datastore.GameDb.totalTimeLimitMinutes);
            Assert.Equal(200 - OGGameKey.ExtendTimeLimitCostCoinValue, OG.Datastore.GameDb.TotalCoins);
            // After extending, play goes on at the stage after highestStageNum 4.
            Assert.IsType<Stage036>(Harness.Scene<StageScene>().CurStage);
            Assert.IsType<StageScene>(Harness.TopScene);
        }

        [Fact]
        public void BackOpensPauseAndBackAgainResumesTheStage()
        {
            BaseStage stage = StagePlay.Start<Stage088>(1);
            PressBackOnStage();
            Assert.IsType<PauseScene>(Harness.TopScene);
            Assert.True(GM.GameMgr.IsPausing());

            Harness.PressBack();
            Harness.RunSeconds(0.5f);
            Assert.IsType<StageScene>(Harness.TopScene);
            Assert.False(GM.GameMgr.IsPausing());
            // Resuming keeps the same stage object rather than starting the stage again.
            Assert.Same(stage, Harness.Scene<StageScene>().CurStage);
        }

        [Fact]
        public void PauseHomeGoesHomeAndPlayReturnsToTheStage()
        {
            StagePlay.Start<Stage088>(1);
            PressBackOnStage();
            Assert.IsType<PauseScene>(Harness.TopScene);
            // Pause's entrance is let run before its Home button is used.
            Harness.RunSeconds(0.5f);
            Harness.Scene<PauseScene>().OnHomeBtnClick();
            Harness.RunFrames(1);
            Assert.IsType<HomeScene>(Harness.TopScene);

            Harness.PlayFromHome();
            Assert.IsType<Stage088>(Harness.Scene<StageScene>().CurStage);
            Assert.IsType<StageScene>(Harness.TopScene);
        }

        [Fact]
        public void BackOnTheFirstStageGoesHome()
        {
            // On stage index 0 back goes to Home rather than opening Pause.
            StagePlay.Start<Stage017>(0);
            PressBackOnStage();
            Assert.IsType<HomeScene>(Harness.TopScene);
        }

        /// <summary>
        /// The previous-solution lesson starts hidden in the prefab; while shown, back closes it.
        /// </summary>
        private static void PressBackOnStage()
        {
            Harness.Scene<StageScene>().PreviousSolutionTrainingGroup.SetActive(false);
            Harness.PressBack();
        }

        private static void TapMoai(Stage036 stage)
        {
            // The tap falls on the moai image; the pointer data carries no target object.
            stage.OnPointerDownMoaiImage(Harness.Pointer(new Vector2(320, 700)));
            Harness.RunSeconds(2f);
        }
    }
}

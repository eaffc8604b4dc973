/*
 * xUnit tests that boot the game through Harness, advance run time, then check which scene is on
 * top, which scenes are shown, and GM.GameMgr's stage number and pause state. Each test calls
 * Harness.Boot() first.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootOpensHomeOverTheSavedStage()
        {
            Harness.Boot();
            Harness.RunSeconds(1f);

            Assert.IsType<HomeScene>(Harness.TopScene);
            Assert.True(Harness.IsShown<TotalCoinScene>());
            Assert.True(Harness.IsShown<StageScene>());
            // Before Play, stage number 0 is expected and the game paused, even though StageScene
            // is shown under HomeScene.
            Assert.Equal(0, GM.GameMgr.CurStageNum);
            Assert.True(GM.GameMgr.IsPausing());
        }

        [Fact]
        public void PlayOnHomeShowsTheStageScreenWithTheCurrentStage()
        {
            Harness.Boot();
            Harness.PlayFromHome();

            Assert.IsType<StageScene>(Harness.TopScene);
            Assert.False(Harness.IsShown<HomeScene>());
            BaseStage stage = Harness.Scene<StageScene>().CurStage;
            Assert.IsType<Stage017>(stage);
            // The stage's number must equal the stored sku parsed as an int; int.Parse throws if
            // sku is not numeric.
            Assert.Equal(int.Parse(GM.StageData.Get().sku), stage.StageNum);
            Assert.False(GM.GameMgr.IsPausing());
        }

        [Fact]
        public void BackKeyReachesThePoppedUpScene()
        {
            Harness.Boot();
            Harness.PlayFromHome();
            Harness.Scene<StageScene>().OnPauseBtnClick();
            Harness.RunSeconds(0.5f);
            Assert.IsType<PauseScene>(Harness.TopScene);

            // PauseScene.OnBackBtnClick slides the drawer out and closes it.
            Harness.PressBack();
            // The half-second of run time before the asserts lets the slide-out finish.
            Harness.RunSeconds(0.5f);

            Assert.False(Harness.IsShown<PauseScene>());
            Assert.IsType<StageScene>(Harness.TopScene);
            Assert.False(GM.GameMgr.IsPausing());
        }
    }
}

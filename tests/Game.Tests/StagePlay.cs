using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A player whose save stands at a stage: boots, presses Play on Home, and passes it.
    /// </summary>
    public static class StagePlay
    {
        /// <summary>
        /// A new player's save moved to the stage at play order `order`, a second start on that
        /// save, and Play on Home. Returns the stage the stage screen loaded.
        /// </summary>
        public static T Start<T>(int order) where T : BaseStage
        {
            Harness.BootOnSave(db => db.highestStageNum = order);
            Harness.PlayFromHome();
            return Assert.IsType<T>(Harness.Scene<StageScene>().CurStage);
        }

        /// <summary>
        /// After the right input: the stage's own delay up to its answer, the Menu's reward
        /// roulette stopped where the next order brings it, and once the pass animation and the
        /// Menu's strip have run, the stage is saved solved and the stage screen plays the next stage.
        /// </summary>
        public static void AssertPassed(int order)
        {
            BaseStage stage = Harness.Scene<StageScene>().CurStage;
            Assert.Equal(int.Parse(GM.StageData.Get(order).sku), stage.StageNum);
            Harness.RunUntil(() => stage.IsGameOver);
            if ((order + 1) % OG.Remote.Config.RewardShowIntervalStage == 0) StopRewardRoulette();
            Harness.RunSeconds(12f);
            Assert.True(GM.StageData.Get(order).isSolved);
            Assert.Equal(order + 1, GM.GameMgr.CurStageNum);
            BaseStage next = Harness.Scene<StageScene>().CurStage;
            Assert.NotNull(next);
            Assert.Equal(int.Parse(GM.StageData.Get(order + 1).sku), next.StageNum);
            Assert.IsType<StageScene>(Harness.TopScene);
        }

        /// <summary>
        /// Past every RewardShowIntervalStage-th stage the Menu spins a reward roulette and waits
        /// for Stop. Stop is pressed in the frame the bar first wraps back to x = 125, at full
        /// speed, when Stop starts to take presses; the bar moves one step more before it reads
        /// Stop and ends on the medium prize, whose path has no random ad branch.
        /// </summary>
        private static void StopRewardRoulette()
        {
            MenuScene menu = Harness.Scene<MenuScene>();
            Transform bar = menu.RewardGroup.transform.Find("Present Bar Image/Group 01");
            float last = bar.localPosition.x;
            Harness.RunUntil(() =>
            {
                bool wrapped = bar.localPosition.x > last + 500;
                last = bar.localPosition.x;
                return wrapped;
            }, 30f);
            menu.OnClickToStop(menu.RewardGroup.transform.Find("Stop Button").GetComponent<Image>());
        }
    }
}

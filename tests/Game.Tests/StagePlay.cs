using UnityEngine;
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
            Harness.Boot();
            OG.Datastore.GameDb.highestStageNum = order;
            OG.Datastore.SaveGameDbToDiskImmediately();
            Harness.Boot(Harness.DataDir);
            Harness.PlayFromHome();
            return Assert.IsType<T>(Harness.Scene<StageScene>().CurStage);
        }

        /// <summary>
        /// After the right answer: the stage is saved solved, and once the pass animation and the
        /// Menu's strip have run, the stage screen plays the next stage.
        /// </summary>
        public static void AssertPassed(int order)
        {
            Harness.RunSeconds(12f);
            Assert.True(GM.StageData.Get(order).isSolved);
            Assert.Equal(order + 1, GM.GameMgr.CurStageNum);
            BaseStage next = Harness.Scene<StageScene>().CurStage;
            Assert.NotNull(next);
            Assert.Equal(int.Parse(GM.StageData.Get(order + 1).sku), next.StageNum);
            Assert.IsType<StageScene>(Harness.TopScene);
        }
    }
}

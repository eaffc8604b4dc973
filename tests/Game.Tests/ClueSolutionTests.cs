using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Clue and solution reveals from the Pause drawer, on stage 004 (play order 12: a clue costs
    /// 10 coins, a solution 20), and the Like screen after a stage with a like address.
    /// </summary>
    public class ClueSolutionTests
    {
        private const int Order = 12;

        /// <summary>
        /// A player whose save stands at play order 12 with these coins and tickets plays the
        /// stage and opens the Pause drawer. Alerts are answered with their second button (Sure).
        /// </summary>
        private static void PauseStage(int coins, int clueTickets = 0)
        {
            Harness.BootOnSave(db =>
            {
                db.highestStageNum = Order;
                db.totalCoinsEarned = coins;
                db.numOfClueRemain = clueTickets;
            });
            Harness.PlayFromHome();
            Assert.IsType<Stage004>(Harness.Scene<StageScene>().CurStage);

            Harness.Scene<StageScene>().OnPauseBtnClick();
            Harness.RunSeconds(0.5f);
            OGNativeHelper.NextAlertButton = 1;
        }

        private static ClueScene OpenClue()
        {
            Harness.Scene<PauseScene>().OnClueBtnClick();
            Harness.RunSeconds(1f);
            Assert.IsType<ClueScene>(Harness.TopScene);
            return Harness.Scene<ClueScene>();
        }

        private static SolutionScene OpenSolution(bool previous = false)
        {
            if (previous) Harness.Scene<PauseScene>().OnPrevSolutionBtnClick();
            else Harness.Scene<PauseScene>().OnSolutionBtnClick();
            Harness.RunSeconds(1f);
            Assert.IsType<SolutionScene>(Harness.TopScene);
            return Harness.Scene<SolutionScene>();
        }

        private static SolutionStagePanel ShownPanel(SolutionScene scene)
        {
            return scene.SolutionStagePanel.GetComponentInChildren<SolutionStagePanel>();
        }

        [Fact]
        public void ClueRevealedWithATicketBeforeCoins()
        {
            PauseStage(coins: 100, clueTickets: 1);
            ClueScene clue = OpenClue();
            Assert.True(clue.LockClueGroup.activeSelf);

            clue.OnRevealBtnDown();
            Harness.RunSeconds(3f);

            Assert.Equal(0, OG.Datastore.GameDb.numOfClueRemain);
            Assert.Equal(100, OG.Datastore.GameDb.TotalCoins);
            Assert.True(GM.StageData.Get(Order).hasUsedClue);
            Assert.False(clue.LockClueGroup.activeSelf);
            Assert.True(clue.ClueText.activeSelf);

            clue.OnOKButtonDown();
            Harness.RunFrames(2);
            Assert.IsType<PauseScene>(Harness.TopScene);
        }

        [Fact]
        public void ClueRevealedWithCoinsWhenNoTicketIsLeft()
        {
            PauseStage(coins: 100);
            ClueScene clue = OpenClue();
            Assert.False(Harness.IsShown<TotalCoinScene>());

            // The closed coin counter pops up, counts 100 down to 90, and closes again.
            clue.OnRevealBtnDown();
            Harness.RunUntil(() => Harness.IsShown<TotalCoinScene>());
            Text coinText = Harness.Scene<TotalCoinScene>().TotalCoinText;
            Assert.Equal("100", coinText.text);
            Harness.RunSeconds(0.7f);
            Assert.InRange(int.Parse(coinText.text), 91, 99);
            Harness.RunSeconds(0.8f);
            Assert.Equal("90", coinText.text);
            Assert.True(Harness.IsShown<TotalCoinScene>());
            Harness.RunSeconds(1.5f);
            Assert.False(Harness.IsShown<TotalCoinScene>());

            Assert.Equal(90, OG.Datastore.GameDb.TotalCoins);
            Assert.True(GM.StageData.Get(Order).hasUsedClue);
            Assert.True(OG.Datastore.GameDb.hasShownBuyClueWithCoinAlert);
            Assert.False(clue.LockClueGroup.activeSelf);
        }

        [Fact]
        public void SolutionRevealedWithCoinsPlaysThePanelOfItsSku()
        {
            PauseStage(coins: 100);
            SolutionScene solution = OpenSolution();
            SolutionPanel004 panel = Assert.IsType<SolutionPanel004>(ShownPanel(solution));
            Assert.True(solution.LockSolutionGroup.activeSelf);

            solution.OnRevealBtnDown();
            Harness.RunSeconds(4f);

            Assert.Equal(80, OG.Datastore.GameDb.TotalCoins);
            Assert.True(GM.StageData.Get(Order).hasUsedSolution);
            Assert.False(solution.LockSolutionGroup.activeSelf);
            // The panel's animation: the hand opens and the cat and dog slide apart.
            Assert.True(panel.m_handOpenImage.gameObject.activeSelf);
            Assert.Equal(-300f, panel.m_catImage.transform.localPosition.x, 1);
        }

        [Fact]
        public void PreviousStageSolutionShowsFreeAndWillNotPageOntoTheLockedOne()
        {
            PauseStage(coins: 0);
            SolutionScene solution = OpenSolution(previous: true);

            // Order 11 is stage 083: below the highest stage, so open at no cost.
            Assert.IsType<SolutionPanel083>(ShownPanel(solution));
            Assert.False(solution.LockSolutionGroup.activeSelf);
            Assert.Equal(1f, solution.SolutionText.GetComponent<Text>().color.a, 2);

            // Next would reach this stage's own solution, not yet bought: it stays on 083.
            solution.OnNextStageSolutionBtnDown();
            Harness.RunSeconds(0.5f);
            Assert.IsType<SolutionPanel083>(ShownPanel(solution));
            Assert.False(GM.StageData.Get(Order).hasUsedSolution);
        }

        [Fact]
        public void TooFewCoinsForTheSolutionLeadToFreeCoins()
        {
            PauseStage(coins: 5);
            SolutionScene solution = OpenSolution();

            // The no-coin alert, answered with its Free Coins button.
            solution.OnRevealBtnDown();
            Harness.RunSeconds(1f);

            Assert.IsType<FreeCoinScene>(Harness.TopScene);
            Assert.True(OG.Datastore.GameDb.hasShownNoCoinAlert);
            Assert.Equal(5, OG.Datastore.GameDb.TotalCoins);
            Assert.False(GM.StageData.Get(Order).hasUsedSolution);
            Assert.True(solution.LockSolutionGroup.activeSelf);
        }

        [Fact]
        public void LikingAPassedStageWithALikeAddressEarnsItsCoins()
        {
            Harness.BootOnSave(db => db.highestStageNum = 1);
            // As a downloaded remote config would give it.
            OG.Remote.Config.StageRemoteData.Add(new StageData.StageRemote { sku = "088", likeUrl = "https://www.facebook.com/example/088" });
            Harness.PlayFromHome();
            Stage088 stage = Assert.IsType<Stage088>(Harness.Scene<StageScene>().CurStage);
            for (int i = 0; i < 3; i++) stage.OnButtonPointerUp(Harness.Pointer(new Vector2(320, 568)));
            Harness.RunSeconds(4f);

            LikeScene like = Assert.IsType<LikeScene>(Harness.TopScene);
            Assert.Equal(1, like.stageNum);
            Assert.True(like.m_likeButton.activeSelf);

            // Like opens the page (tapped twice); coming back to the app thanks and pays once.
            like.OnLikeButtonDown();
            like.OnLikeButtonDown();
            Harness.RunSeconds(0.5f);
            EngineLoop.SendApplicationPause(true);
            EngineLoop.SendApplicationPause(false);
            Harness.RunSeconds(0.5f);

            Assert.Equal(OG.Remote.Config.FacebookLikeUsStageCoinValue, OG.Datastore.GameDb.TotalCoins);
            Assert.True(OG.Remote.Config.FacebookLikeUsStageCoinValue > 0);
            Assert.IsType<MenuScene>(Harness.TopScene);
            Harness.RunSeconds(12f);
            Assert.IsType<Stage081>(Harness.Scene<StageScene>().CurStage);
        }
    }
}

/*
 * Drives the game's process-wide services through Harness boots: the datastore saving GameDb after
 * its delay and a later boot on the same data folder reading it back, an older save migrated to
 * the latest schema, and store purchase and restore answered not paid. OG's services, OGAudioMgr
 * and environment variables outlive a Boot, so tests that change them undo it, and those that
 * subscribe to OG.Iap events unsubscribe in finally.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OGServiceTests
    {
        [Fact]
        public void GameDbSavedByOneStartIsReadBackByTheNext()
        {
            Harness.Boot();
            GameDb db = OG.Datastore.GameDb;
            Assert.False(db.isVirginDb);
            Assert.Equal(GameDb.LatestGameDbSchemaVersion, db.gameDbSchemaVersion);
            Assert.Equal(GM.StageData.StagesSetting.Count, db.stages.Count);

            // The player turns the music off in Settings; the game saves after its delay.
            Harness.Scene<SettingScene>().OnMusicButtonPointerDown();
            // A stage flag is set straight on the save so the reload checks stage data as well as
            // a setting.
            db.stages[0].isSolved = true;
            // Waiting the save delay plus half a second lets the delayed save run before the file
            // is looked for.
            Harness.RunSeconds(OGKey.SaveGameDBToDiskDelayBySecond + 0.5f);
            Assert.True(File.Exists(Path.Combine(Harness.DataDir, "OGDatastore", "GameDb.xml")));

            // A new start of the app, whose audio starts on.
            OGAudioMgr.Instance.EnabledAll(true);
            Harness.Boot(Harness.DataDir);

            // The reload builds a new GameDb object rather than keeping the one the first boot
            // used.
            Assert.NotSame(db, OG.Datastore.GameDb);
            Assert.Same(OG.Datastore.GameDb, GameDb.instance);
            Assert.Equal(0, OG.Datastore.GameDb.musicEnabled);
            Assert.False(OGAudioMgr.Instance.isBgmEnabled());
            Assert.True(OG.Datastore.GameDb.stages[0].isSolved);
            Assert.Equal(db.stages.Count, OG.Datastore.GameDb.stages.Count);
        }

        [Fact]
        public void AnOlderSavedGameDbIsMigratedToTheLatestSchema()
        {
            // A save written by version 5.2 of the app, at schema 2 (before numOfWorng).
            Harness.BootOnSave(old =>
            {
                old.gameDbSchemaVersion = 2;
                old.userVersionHistory = "5.2,";
                old.iq = 120;
                old.numOfWorng = 0;
                old.gameTimeInSecond = 3000f;
            });

            GameDb db = OG.Datastore.GameDb;
            Assert.Equal(GameDb.LatestGameDbSchemaVersion, db.gameDbSchemaVersion);
            // From the saved 0 the migration sets 180 wrong answers.
            Assert.Equal(180, db.numOfWorng);
            // The migration copies the saved game time of 3000 s into the new-rules timer.
            Assert.Equal(3000f, db.startNewRulePassedTimeInSecond);
            // Expected history: "6.0," before the saved "5.2,", and the running app version added
            // at the end.
            Assert.Equal("6.0,5.2," + OGKey.AndroidAppVersion + ",", db.userVersionHistory);
            // 5 -> 6: a history without 4., 3., ... counts both alerts as shown.
            Assert.True(db.IsShowWhatsNewAlert);
            Assert.True(db.hasShownNewRulesAlert);
        }

        [Fact]
        public void CoinPurchaseInTheShopAnsweredNotPaidChangesNothing()
        {
            Harness.Boot();
            int coins = OG.Datastore.GameDb.TotalCoins;
            int answers = 0;
            // Each answer must be for the 100-coin product and failed; counting them shows both
            // taps reached the store.
            OGIapDelegate onAnswer = (productId, isSuccess) => { Assert.Equal("trick_coins_100_ad", productId); Assert.False(isSuccess); answers++; };
            OG.Iap.OnPurchaseProductComplete += onAnswer;
            try
            {
                ShopScene shop = Harness.Scene<ShopScene>();
                shop.OnCoin100BtnClick();
                Harness.RunSeconds(0.5f);
                // The answer released the button, so a second tap reaches the store again.
                shop.OnCoin100BtnClick();
                Harness.RunSeconds(0.5f);
            }
            finally
            {
                // OG.Iap lives on past this test, so the handler is removed even when an assert
                // fails.
                OG.Iap.OnPurchaseProductComplete -= onAnswer;
            }

            Assert.Equal(2, answers);
            Assert.Equal(coins, OG.Datastore.GameDb.TotalCoins);
            Assert.False(OG.Datastore.GameDb.hasBoughtCoin);
        }

        [Fact]
        public void RestoreOnAnIPhoneAsksOnceForAllProductsAndIsAnsweredNotPaid()
        {
            // The platform is set before Boot so that boot takes the iPhone path; finally clears
            // it for later tests.
            System.Environment.SetEnvironmentVariable("GAME_PLATFORM", "IPhonePlayer");
            var answers = new System.Collections.Generic.List<string>();
            OGIapDelegate onAnswer = (productId, isSuccess) => { Assert.False(isSuccess); answers.Add(productId); };
            try
            {
                Harness.Boot();
                int coins = OG.Datastore.GameDb.TotalCoins;
                OG.Iap.OnRestoreProductComplete += onAnswer;
                Harness.Scene<SettingScene>().OnRestorePurchaseBtnClick();
                Harness.RunSeconds(3f);

                // One request for everything (Android asks product by product).
                Assert.Equal(new[] { "" }, answers);
                Assert.Equal(coins, OG.Datastore.GameDb.TotalCoins);
                Assert.False(OG.Datastore.GameDb.hasBoughtCoin);
            }
            finally
            {
                OG.Iap.OnRestoreProductComplete -= onAnswer;
                System.Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
            }
        }
    }
}

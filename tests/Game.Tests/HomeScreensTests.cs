using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The screens Home opens: Settings, Free Coins, and the first-run language choice. (Music off
    /// across a restart and a shop purchase answered not paid are in OGServiceTests.)
    /// </summary>
    public class HomeScreensTests
    {
        [Fact]
        public void LanguageButtonInSettingsChangesI2sLanguage()
        {
            Harness.Boot();
            SettingScene settings = Open<SettingScene>(home => home.OnSettingBtnClick());

            settings.OnlanguageButtonDown();

            Assert.Equal("English (United Kingdom)", LocalizationManager.CurrentLanguage);
            Assert.Equal("en-GB", LocalizationManager.CurrentLanguageCode);
            Assert.Equal("English (United Kingdom)", OG.Datastore.GameDb.language);
            Assert.Equal("English - UK", settings.m_languageBtn.GetComponentInChildren<Text>().text);
        }

        [Fact]
        public void DailyBonusIsCollectedWhenDueAndNotBefore()
        {
            Harness.Boot();
            GameDb db = OG.Datastore.GameDb;
            int coins = db.TotalCoins;
            int bonus = GM.GameMgr.testingVariable.DailyBonusCoinNormalValue;

            // A new player's first bonus is due at once: opening Free Coins collects it.
            FreeCoinScene freeCoins = Open<FreeCoinScene>(home => home.OnFreeCoinBtnClick());
            Harness.RunSeconds(2f);
            CollectReward(freeCoins);
            Assert.Equal(coins + bonus, db.TotalCoins);
            Assert.Equal(1, db.dailyBonusBtnClickCount);
            Assert.True(Harness.IsShown<TotalCoinScene>());
            Assert.Equal((coins + bonus).ToString(), Harness.Scene<TotalCoinScene>().TotalCoinText.text);

            // The next is not due yet: the button only shakes.
            PressDailyBonus(freeCoins);
            Assert.False(freeCoins.GetRewardGroup.activeSelf);
            Assert.Equal(coins + bonus, db.TotalCoins);

            // Once the wait has passed (the game reads the wall clock, so the save's time of the
            // last bonus is moved back by the wait), the button pays again.
            db.dailyBonusTimeInSecond -= GM.GameMgr.DailyBonusTime;
            Harness.RunFrames(1);
            PressDailyBonus(freeCoins);
            Assert.True(freeCoins.GetRewardGroup.activeSelf);
            CollectReward(freeCoins);
            Assert.Equal(coins + 2 * bonus, db.TotalCoins);
            Assert.Equal(2, db.dailyBonusBtnClickCount);
        }

        [Fact]
        public void WatchingAVideoInFreeCoinsPaysCoins()
        {
            // A save whose first daily bonus was just collected: the video row shows from then on.
            Harness.BootOnSave(saved =>
            {
                saved.dailyBonusBtnClickCount = 1;
                saved.dailyBonusTimeInSecond = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
            });
            GameDb db = OG.Datastore.GameDb;
            int coins = db.TotalCoins;

            FreeCoinScene freeCoins = Open<FreeCoinScene>(home => home.OnFreeCoinBtnClick());
            Assert.True(freeCoins.WatchVideoBtn.activeSelf);
            int videos = db.videoDailyQuatus;

            freeCoins.OnWatchVideoBtnClick();
            Harness.RunSeconds(2f);
            Assert.True(freeCoins.GetRewardGroup.activeSelf);
            CollectReward(freeCoins);

            Assert.Equal(coins + GM.GameMgr.testingVariable.WatchVideoCoinValue, db.TotalCoins);
            Assert.Equal(videos - 1, db.videoDailyQuatus);
        }

        [Fact]
        public void FirstRunLanguageChoiceTakesUkEnglish()
        {
            // In Home's prefab the dialog is hidden until Home shows it.
            Resources.Load<GameObject>("Prefabs/Scenes/HomeScene").GetComponentInChildren<HomeScene>(true).SelectLanguageGroup.gameObject.SetActive(false);
            Harness.Boot();
            Harness.RunSeconds(2.5f);
            HomeScene home = Assert.IsType<HomeScene>(Harness.TopScene);
            Assert.True(home.SelectLanguageGroup.gameObject.activeSelf);

            home.On_UK_SelectButtonClick();
            Harness.RunSeconds(1.5f);

            Assert.False(home.SelectLanguageGroup.gameObject.activeSelf);
            Assert.Equal("English (United Kingdom)", LocalizationManager.CurrentLanguage);
            Assert.True(OG.Datastore.GameDb.hasSelectEnglishLocale);

            // The choice is saved: the next start, reading the folder as a new process would
            // (after a start on another device's folder), keeps it and does not ask again.
            Harness.RunSeconds(OGKey.SaveGameDBToDiskDelayBySecond + 0.5f);
            string saved = Harness.DataDir;
            Harness.Boot();
            Assert.Equal("English", LocalizationManager.CurrentLanguage);
            Harness.Boot(saved);
            Assert.Equal("English (United Kingdom)", LocalizationManager.CurrentLanguage);
            Assert.Equal("English (United Kingdom)", OG.Datastore.GameDb.language);
            SettingScene settings = Open<SettingScene>(next =>
            {
                Assert.False(next.SelectLanguageGroup.gameObject.activeSelf);
                next.OnSettingBtnClick();
            });
            Assert.Equal("English - UK", settings.m_languageBtn.GetComponentInChildren<Text>().text);
        }

        [Fact]
        public void EveryThirdDailyBonusOnAnIPhoneOffersThePaidVersion()
        {
            Environment.SetEnvironmentVariable("GAME_PLATFORM", "IPhonePlayer");
            try
            {
                using (var server = GameServer.Start(GameServer.RemoteConfigXml(4, "  <IsShowPaidAds>true</IsShowPaidAds>")))
                {
                    Harness.BootOnSave(saved => saved.dailyBonusBtnClickCount = 2);
                    GameServer.RunUntil(() => OG.Remote.Config.IsShowPaidAds);
                    GameDb db = OG.Datastore.GameDb;

                    // The third collection opens the offer, whose buttons wait for its entrance.
                    FreeCoinScene freeCoins = Open<FreeCoinScene>(home => home.OnFreeCoinBtnClick());
                    Harness.RunSeconds(2f);
                    CollectReward(freeCoins);
                    PaidVerAdsScene offer = Assert.IsType<PaidVerAdsScene>(Harness.TopScene);
                    offer.OnCloseBtnDown();
                    Assert.IsType<PaidVerAdsScene>(Harness.TopScene);
                    Harness.RunUntil(() => offer.m_closeImage.activeSelf);
                    offer.OnCloseBtnDown();
                    Assert.IsType<FreeCoinScene>(Harness.TopScene);

                    // The fourth and fifth do not; the sixth does, and Play Now opens the store.
                    for (int i = 4; i <= 6; i++)
                    {
                        Assert.IsType<FreeCoinScene>(Harness.TopScene);
                        db.dailyBonusTimeInSecond -= GM.GameMgr.DailyBonusTime;
                        PressDailyBonus(freeCoins);
                        CollectReward(freeCoins);
                    }
                    offer = Assert.IsType<PaidVerAdsScene>(Harness.TopScene);
                    Harness.RunUntil(() => offer.m_closeImage.activeSelf);
                    GameServer.ActUntilLogged(offer.OnPlayNowBtnDown, "OpenURL: https://itunes.apple.com/app/");
                    Assert.IsType<FreeCoinScene>(Harness.TopScene);
                }
            }
            finally { Environment.SetEnvironmentVariable("GAME_PLATFORM", null); }
        }

        /// <summary>
        /// Home's entrance, a button on Home, and the screen it opens.
        /// </summary>
        static T Open<T>(Action<HomeScene> press) where T : BaseScene
        {
            Harness.RunSeconds(2.5f);
            press(Assert.IsType<HomeScene>(Harness.TopScene));
            Harness.RunSeconds(1f);
            return Assert.IsType<T>(Harness.TopScene);
        }

        static void PressDailyBonus(FreeCoinScene freeCoins)
        {
            freeCoins.OnDailyBonusBtnClick(Harness.Pointer(Vector2.zero, freeCoins.DailyBonusBtn));
            Harness.RunSeconds(1f);
        }

        /// <summary>
        /// The reward popup's button, and the coin burst to its end.
        /// </summary>
        static void CollectReward(FreeCoinScene freeCoins)
        {
            Assert.True(freeCoins.GetRewardGroup.activeSelf);
            freeCoins.OnGetRewardBtnClick();
            Harness.RunSeconds(4f);
            Assert.False(freeCoins.GetRewardGroup.activeSelf);
        }
    }
}

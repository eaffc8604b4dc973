using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using OGServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Where the game's server stand-in listens in this test run. OGKey reads OGSERVER_URL once,
    /// when the class is first touched, and every test runs in this one process; so before any
    /// test runs (at module load) a free port is picked and OGSERVER_URL set to it. Each server
    /// test starts its own stand-in on that port and stops it at its end; the other tests find no
    /// server there, and the game takes its error path, as with no network.
    /// </summary>
    public static class GameServer
    {
        public static int Port { get; private set; }

        [ModuleInitializer]
        internal static void PointTheGameAtIt()
        {
            Port = OGServer.FreePort();
            Environment.SetEnvironmentVariable("OGSERVER_URL", "http://127.0.0.1:" + Port + "/api/v4");
        }

        public static OGServer Start(string remoteConfigXml = null)
        {
            var server = new OGServer();
            if (remoteConfigXml != null) server.SetConfig("cc_" + OGKey.OGRemoteKey, remoteConfigXml);
            server.Start(Port);
            Assert.Equal("http://127.0.0.1:" + Port + "/api/v4", OGKey.OGServerApiPath);
            return server;
        }

        /// <summary>
        /// Runs frames until done() holds. The game's requests complete in real time while the
        /// frames run on the virtual clock, so this waits in real time (at most realSeconds).
        /// </summary>
        public static void RunUntil(Func<bool> done, double realSeconds = 20)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < realSeconds, "timed out waiting for the game");
                Harness.RunFrames(1);
                Thread.Yield();
            }
        }

        /// <summary>A remote config as the server would hold it (RemoteConfig's XML; fields left out keep their defaults).</summary>
        public static string RemoteConfigXml(int version, string fields)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<RemoteConfig>\n  <ConfigVersion>" + version +
                   "</ConfigVersion>\n  <ConfigSource>live</ConfigSource>\n" + fields + "\n</RemoteConfig>\n";
        }

        /// <summary>
        /// Acts, then runs frames until the game's log (Debug goes to standard output) shows text,
        /// and one more second. Returns that log.
        /// </summary>
        public static string ActUntilLogged(Action act, string text)
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                act();
                RunUntil(() => log.ToString().Contains(text));
                Harness.RunSeconds(1f);
            }
            finally { Console.SetOut(console); }
            console.Write(log.ToString());
            return log.ToString();
        }
    }

    public class ServerTests
    {
        // The promo button shows only out of review; the review flags come from the remote config.
        const string OutOfReview = "  <AndroidInReview>false</AndroidInReview>\n  <InReviewAppVersionsAndroid>{}</InReviewAppVersionsAndroid>";

        [Fact]
        public void PromoCodeInSettingsRedeemsOnceAndIsRefusedTheSecondTime()
        {
            using (OGServer server = GameServer.Start(GameServer.RemoteConfigXml(2, OutOfReview)))
            {
                server.AddCode(PromoCode.Parse("WELCOME100 100 Coin 2099-12-31 1"));
                Harness.Boot();
                GameServer.RunUntil(() => !OG.Remote.Config.InReview);

                Harness.RunSeconds(2.5f);
                Harness.Scene<HomeScene>().OnSettingBtnClick();
                Harness.RunSeconds(1f);
                SettingScene settings = Assert.IsType<SettingScene>(Harness.TopScene);
                Assert.True(settings.PromotionCodeBtn.activeSelf);
                int coins = OG.Datastore.GameDb.TotalCoins;

                // The player taps Promo Code and types the code.
                OGNativeHelper.NextKeyboardText = "welcome100";
                GameServer.ActUntilLogged(settings.OnPromotionCodeButtonPointerDown, "Alert_PromoteRedemptionSuccessfulText");
                Assert.Equal(coins + 100, OG.Datastore.GameDb.TotalCoins);
                Assert.Equal(1, server.Redemptions("WELCOME100"));
                Assert.Equal(1, PlayerPrefs.GetInt("WELCOME100"));

                // The same code again: the game knows it used it (PlayerPrefs) and does not ask.
                GameServer.ActUntilLogged(settings.OnPromotionCodeButtonPointerDown, "Alert_PromoteRedeemedTitleText");
                Assert.Equal(coins + 100, OG.Datastore.GameDb.TotalCoins);
                Assert.Equal(1, server.Requests.Count(r => r.EndsWith("/promotion/redeem")));

                // Another device (a new save, so no PlayerPrefs mark) types it: the server refuses
                // it, its one redemption being used up.
                Harness.Boot();
                GameServer.RunUntil(() => !OG.Remote.Config.InReview);
                settings = Harness.Scene<SettingScene>();
                coins = OG.Datastore.GameDb.TotalCoins;
                OGNativeHelper.NextKeyboardText = "welcome100";
                GameServer.ActUntilLogged(settings.OnPromotionCodeButtonPointerDown, "Alert_PromoteNoLongerRedeemableText");
                Assert.Equal(coins, OG.Datastore.GameDb.TotalCoins);
                Assert.Equal(2, server.Requests.Count(r => r.EndsWith("/promotion/redeem")));
                Assert.Equal(1, server.Redemptions("WELCOME100"));
            }
        }

        [Fact]
        public void ServedConfigSetsTheCoinsForPassingStage001()
        {
            using (OGServer server = GameServer.Start(GameServer.RemoteConfigXml(3, "  <PassStage001CoinValue>321</PassStage001CoinValue>")))
            {
                Harness.Boot();
                GameServer.RunUntil(() => OG.Remote.Config.PassStage001CoinValue == 321);
                Assert.Contains(server.Requests, r => r.EndsWith("/config"));

                // Next start: the config comes from the game's cache; the save stands at stage 001.
                OG.Datastore.GameDb.highestStageNum = 10;
                OG.Datastore.SaveGameDbToDiskImmediately();
                Harness.Boot(Harness.DataDir);
                Assert.Equal(321, OG.Remote.Config.PassStage001CoinValue);
                Harness.PlayFromHome();
                Stage001 stage = Assert.IsType<Stage001>(Harness.Scene<StageScene>().CurStage);
                int coins = OG.Datastore.GameDb.TotalCoins;

                // Scratching the lottery card: sixty drags clear its covers.
                for (int i = 0; i < 60; i++) stage.OnDrag(Harness.Pointer(new Vector2(320, 568)));
                Harness.RunFrames(1);

                Assert.Equal(coins + 321, OG.Datastore.GameDb.TotalCoins);
            }
        }

        [Fact]
        public void RateUsFeedbackArrivesAtTheServer()
        {
            using (OGServer server = GameServer.Start())
            {
                Harness.Boot();
                Harness.RunSeconds(1f);

                // The rate-us prompt (as after a game over): "Later", then "Yes" to help improve,
                // then the feedback typed in the keyboard.
                OGNativeHelper.NextAlertButton = 0;
                OGNativeHelper.NextKeyboardText = "Stage 12 is too hard & 100% unfair";
                Assert.True(OG.RateUs.ShowIncentRateUsIfConditionsOk());
                OGNativeHelper.NextAlertButton = 1;
                GameServer.RunUntil(() => server.ReceivedFeedback.Count > 0);

                Feedback feedback = Assert.Single(server.ReceivedFeedback);
                Assert.Equal(OGKey.Sku, feedback.Sku);
                Assert.Equal("Stage 12 is too hard & 100% unfair", feedback.Comment);
            }
        }
    }
}

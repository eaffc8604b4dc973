/*
 * Starts loading a rewarded video ad on the shared RewardBasedVideoAd instance with an empty
 * request, choosing one of four fixed ad unit ids by the method called and the platform. Neither
 * method waits for the load or reports how it ends.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace com.rentelor
{
    public class OGAdAdmobTest
    {
        private static readonly string UnityAndroidTestAdmobVideoId = "ca-app-pub-0000000000000000/0000000001";
        private static readonly string UnityIOSTestAdmobVideoId = "ca-app-pub-0000000000000000/0000000002";

        private static readonly string ChartboostAndroidTestAdmobVideoId = "ca-app-pub-0000000000000000/0000000003";
        private static readonly string ChartboostIOSTestAdmobVideoId = "ca-app-pub-0000000000000000/0000000004";
        
        public OGAdAdmobTest()
        {

        }
        /// <summary>
        /// Any platform that is not Android, including the editor, falls through to the iOS id.
        /// </summary>
        public static void LoadUnityVideo()
        {
            // Create an empty ad request.
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(),
                 Application.platform == RuntimePlatform.Android ? UnityAndroidTestAdmobVideoId : UnityIOSTestAdmobVideoId);
        }
        /// <summary>
        /// Same platform choice as LoadUnityVideo, using the other pair of ids.
        /// </summary>
        public static void LoadChartboostVideo()
        {
            // Create an empty ad request.
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(),
                 Application.platform == RuntimePlatform.Android ? ChartboostAndroidTestAdmobVideoId : ChartboostIOSTestAdmobVideoId);
        }

    }
}

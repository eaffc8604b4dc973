// Stand-in for the Google Mobile Ads Unity SDK (rewarded video loading only), written for this project; AdFailedToLoadEventArgs lives in src.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class RewardBasedVideoAd
    {
        static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
        RewardBasedVideoAd() { }
        public static RewardBasedVideoAd Instance { get { return instance; } }

        // No callbacks are registered by src; the request is accepted.
        public void LoadAd(AdRequest request, string adUnitId) { }
    }
}

/*
 * Declares the ad manager the game calls for banners, rectangles, interstitials and rewarded
 * videos: an Init taking a remote enable string and both ad positions, show, hide and refresh
 * calls (some reporting whether an ad was shown), and delegate properties callers set to hear of
 * clicks, shows, hides and video completion.
 */
using System.Collections;
using com.rentelor.OGAdAdmob;

/// <summary>
/// Banner, rectangle, interstitial and rewarded video ads from the enabled networks.
/// </summary>
public interface IOGAdMgr {

	bool LogEnabled { get; set; }

	void Init(string remoteEnableString, AdPosition bannerAdPosition, AdPosition rectangleAdPosition);

	bool HasBannerAd { get; }
	bool IsShowingBannerAd { get; }
	bool ShowBannerIfConditionsAndTimingOk();
	void HideBanner();
	void RefreshBannerIfNeeded();
	/// <summary>
	/// The auto-refresh coroutines take their interval in whole seconds.
	/// </summary>
	IEnumerator AutoRefreshBannerCoroutine(int intervalInSeconds);

	bool IsShowingRectangle { get; }
	void ShowRectangleIfConditionsAndTimingOk();
	void HideRectangle();
	void RefreshRectangleIfNeeded();
	IEnumerator AutoRefreshRectangleCoroutine(int intervalInSeconds);

	bool ShowInterstitialIfConditionsAndTimingOk();

	bool HasVideo();
	void ShowVideo();
	void LoadVideo();

	// permanently removes banners and interstitials, after a purchase
	void DisableBannerAndInterstitial();

	OGAdMgrDelegate OnBannerClick { get; set; }
	OGAdMgrDelegate OnInterstitialShow { get; set; }
	OGAdMgrDelegate OnInterstitialHide { get; set; }
	OGAdMgrDelegate OnVideoShow { get; set; }
	OGAdMgrDelegate OnVideoHide { get; set; }
	OGAdMgrDelegate OnVideoComplete { get; set; }
}

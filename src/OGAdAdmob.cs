using System.Collections;
using UnityEngine;

/// <summary>
/// STAND-IN for the AdMob network (its Android plug-in, com.rentelor.ads.admob). No network is
/// reached; the network always fills. Each load succeeds on the next frame with a blank ad and is
/// reported as the plug-in would, through OGAdMgr's callback (__AdmobAdDelegate). A shown
/// interstitial opens and is closed after AdShowTimeInSeconds; a shown rewarded video opens, plays
/// AdShowTimeInSeconds to its end, rewards (OnVideoAdCompleteWithReward) and closes.
/// </summary>
public class OGAdAdmob : OGAdBase
{
	/// <summary>How long a blank interstitial or video stays on screen, in game seconds.</summary>
	public const float AdShowTimeInSeconds = 1f;

	private bool m_hasInterstitial = false;
	private bool m_hasVideo = false;
	private bool m_isLoadingInterstitial = false;
	private bool m_isLoadingVideo = false;

	public string BannerId { get { return OGPlatform.IsIOS ? OGKey.AdmobIOSBannerId : OGKey.AdmobAndroidBannerId; } }
	public string RectangleId { get { return OGPlatform.IsIOS ? OGKey.AdmobIOSRectangleId : OGKey.AdmobAndroidRectangleId; } }
	public string InterstitialId { get { return OGPlatform.IsIOS ? OGKey.AdmobIOSInterstitialId : OGKey.AdmobAndroidInterstitialId; } }
	public string VideoId { get { return OGPlatform.IsIOS ? OGKey.AdmobIOSVideoId : OGKey.AdmobAndroidVideoId; } }

	// Set by OGAdMgr when the loaded callback arrives.
	public bool HasBanner { get; set; }
	public bool HasRectangle { get; set; }

	public bool HasInterstitial { get { return m_hasInterstitial; } }
	public override bool HasVideo { get { return m_hasVideo; } }

	public override void Init()
	{
		if (m_isInit) return;
		m_isInit = true;
	}

	#region banner and rectangle

	public void LoadBanner()
	{
		StartCoroutine(Callback("OnBannerAdLoaded", "admob"));
	}

	public void ShowBanner()
	{
	}

	public void HideBanner()
	{
	}

	public void LoadRectangle()
	{
		StartCoroutine(Callback("OnRectangleAdLoaded", "admob"));
	}

	public void ShowRectangle()
	{
	}

	public void HideRectangle()
	{
	}

	#endregion

	#region interstitial

	public void LoadInterstitial()
	{
		if (m_hasInterstitial || m_isLoadingInterstitial) return;
		m_isLoadingInterstitial = true;
		StartCoroutine(LoadInterstitialCoroutine());
	}

	private IEnumerator LoadInterstitialCoroutine()
	{
		yield return null;
		m_isLoadingInterstitial = false;
		m_hasInterstitial = true;
		OG.AdMgr.__AdmobAdDelegate("OnInterstitialAdLoaded", "admob");
	}

	public void ShowInterstitial()
	{
		if (!m_hasInterstitial) return;
		m_hasInterstitial = false;
		StartCoroutine(ShowInterstitialCoroutine());
	}

	private IEnumerator ShowInterstitialCoroutine()
	{
		yield return null;
		OG.AdMgr.__AdmobAdDelegate("OnInterstitialAdOpened");
		yield return new WaitForSeconds(AdShowTimeInSeconds);
		OG.AdMgr.__AdmobAdDelegate("OnInterstitialAdClosed");
	}

	public void OnFailedToReceiveInterstitial(int reloadIntervalInSeconds)
	{
		StartCoroutine(Reload(reloadIntervalInSeconds, false));
	}

	#endregion

	#region video

	public void LoadVideo()
	{
		if (m_hasVideo || m_isLoadingVideo) return;
		m_isLoadingVideo = true;
		StartCoroutine(LoadVideoCoroutine());
	}

	private IEnumerator LoadVideoCoroutine()
	{
		yield return null;
		m_isLoadingVideo = false;
		m_hasVideo = true;
		OG.AdMgr.__AdmobAdDelegate("OnVideoAdLoaded", "admob");
	}

	public override void ShowVideo()
	{
		if (!m_hasVideo) return;
		m_hasVideo = false;
		StartCoroutine(ShowVideoCoroutine());
	}

	private IEnumerator ShowVideoCoroutine()
	{
		yield return null;
		OG.AdMgr.__AdmobAdDelegate("OnVideoAdOpened");
		yield return new WaitForSeconds(AdShowTimeInSeconds);
		OG.AdMgr.__AdmobAdDelegate("OnVideoAdCompleteWithReward", "1");
		OG.AdMgr.__AdmobAdDelegate("OnVideoAdClosed");
	}

	public void OnFailedToReceiveVideo(int reloadIntervalInSeconds)
	{
		StartCoroutine(Reload(reloadIntervalInSeconds, true));
	}

	#endregion

	private IEnumerator Reload(int delayInSeconds, bool isVideo)
	{
		yield return new WaitForSeconds(delayInSeconds);
		if (isVideo) LoadVideo();
		else LoadInterstitial();
	}

	private IEnumerator Callback(string methodName, string detail)
	{
		yield return null;
		OG.AdMgr.__AdmobAdDelegate(methodName, detail);
	}
}

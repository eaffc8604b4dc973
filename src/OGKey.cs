/*
 * Holds the build-wide constants for one game title: store identifiers, version numbers, service
 * keys, ad unit ids, feature switches and fixed dialog text. Most values are static readonly and
 * are fixed when the type initializer first runs. The ad manager switches are the exception: they
 * read OG.Remote.Config on every access, so they follow whatever remote config is loaded. The
 * Title section near the end builds links, the bundle id and deep link schemes from Sku,
 * AndroidPackageName and IOSAppId, so those source fields must stay declared above the fields that
 * use them.
 */
using UnityEngine;
using I2.Loc;

public class OGKey
{
	/// <summary>
	/// Read from the remote config on every call rather than cached, so a refreshed config takes
	/// effect at once.
	/// </summary>
	public static bool EnableIOSOGAdMgr
	{
		get
		{
			return OG.Remote.Config.EnableIOSOGAdMgr;
		}
	}

	public static bool EnableAndroidOGAdMgr
	{
		get
		{
			return OG.Remote.Config.EnableAndroidOGAdMgr;
		}
	}

	/// <summary>
	/// Returns only the Android switch and never consults EnableIOSOGAdMgr, so on any platform this
	/// value follows EnableAndroidOGAdMgr.
	/// </summary>
	public static bool EnableOGAdMgr
	{
		get
		{
			return EnableAndroidOGAdMgr;
		}
	}

	public static readonly bool IsDevMode = false;
	public static readonly bool IsPaidVersion = false;

	public static readonly int GameFps = 60;
	
	public static readonly bool EnableAllTech = true;
	public static readonly bool EnableTechLogs = false;
	public static readonly bool EnableGameLogs = false;
	
	
	/*=====> General Game Setting <====*/
	public static readonly string Sku = "trick";
	public static readonly string AppShortNameOnDevice = "Tricky";
	public static readonly string AppStoreTitle = "Tricky Test 2";
	public static readonly string ProjectVersionCode = "u13";
	
	
	/*=====> IOS <====*/
	public static readonly string IOSAppVersion = "6.3";
	public static readonly int IOSBuildNumber = 32;
	public static readonly string IOSAppId = "YOUR_IOS_APP_ID";
	public static readonly int IOSDeepLinkSchemeIndex = 5;
	public static readonly bool ITSAppUsesNonExemptEncryption = false;
	
	/*=====> Android <====*/
	public static readonly string AndroidAppVersion = "6.3";
	public static readonly int AndroidBuildNumber = 31;
	/// <summary>
	/// Derived from Sku: "com.rentelor." + "trick" gives "com.rentelor.trick". BundleId, both
	/// Google Play links, OGRemoteKey and DeepLinkScheme all follow Sku, so renaming it changes
	/// them together.
	/// </summary>
	public static readonly string AndroidPackageName = "com.rentelor." + Sku;

	
	/*=====> Resource <====*/
	public static readonly string SystemFontResourcePath = "Font/SystemFont";
	public static readonly float SystemFontScaleMultipler = 1;
	
	/*=====> Backdoor <====*/
	public static readonly bool OpenBackdoorOnStartup = false;
	
	/*=====> Orientation <====*/
	public static bool isPortrait =  true; // true = portrait / false = landscape
	
    /*=====> API ServerServer <====*/
    public static readonly string OGServerApiPath = System.Environment.GetEnvironmentVariable("OGSERVER_URL") ?? "https://ogserver-prod.example/api/v4";
    /// <summary>
    /// Unlike OGServerApiPath, this key is a fixed literal. OGServerApiPath reads OGSERVER_URL once
    /// at type initialization and falls back to its literal URL only when the variable is unset, so
    /// an empty variable yields an empty path.
    /// </summary>
    public static readonly string OGServerApiKey = "YOUR_OGSERVER_API_KEY";

	
	/*=====> DB <====*/
	public static readonly float SaveGameDBToDiskDelayBySecond = 3;
	
	
	/*=====> OGRateUs Config <====*/
	public static readonly bool EnableOGRateUs = true;
	/// <summary>
	/// Looked up through I2 Localization once, during type initialization, and then stored, as
	/// OGNativeShareMessage is below. Switching language later does not change either value.
	/// </summary>
	public static readonly string FeedbackPrefillMessage = I2.Loc.ScriptLocalization.Get("OGRateUs_FeedbackPrefillMessageText");
	
	
	/*=====> OGCrossSell Config <====*/
	public static readonly bool EnableOGCrossSell = true;
	
	
	/*=====> OGFacebook Config <====*/
	public static readonly bool EnableOGFacebook = true;
	public static readonly string FacebookAppID = "YOUR_FACEBOOK_APP_ID";
	/// <summary>
	/// Same text as the value DeepLinkScheme builds, but written as a literal, so it does not
	/// follow a change to Sku.
	/// </summary>
	public static readonly string FacebookAppNamespace = "comrentelortrick";
	
	
	/*=====> OGAdMgr Config <====*/	
	
	public static readonly string AdmobIOSBannerId = "YOUR_ADMOB_IOS_BANNER_ID";
	public static readonly string AdmobIOSRectangleId = "";
	public static readonly string AdmobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
	public static readonly string AdmobIOSVideoId = "YOUR_ADMOB_IOS_VIDEO_ID";
	
	public static readonly string AdmobAndroidBannerId = "YOUR_ADMOB_ANDROID_BANNER_ID";
	public static readonly string AdmobAndroidRectangleId = "";
	public static readonly string AdmobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
	public static readonly string AdmobAndroidVideoId = "YOUR_ADMOB_ANDROID_VIDEO_ID";
	public static readonly string ChartboostAndroidAppId = "YOUR_CHARTBOOST_ANDROID_APP_ID";
	public static readonly string ChartboostAndroidSignature = "YOUR_CHARTBOOST_ANDROID_SIGNATURE";
	public static readonly string OGAdUnityAndroidVideoId = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
	
	public static readonly int InterstitialFailReloadTimeIntervalInSecs = 40;
	public static readonly int VideoFailReloadTimeIntervalInSecs = 40;
	
	/*=====> OGIap Config <====*/
	
	// In-App Billing
	public static readonly bool EnableOGIap = true; //Enable OGIap

	/// <summary>
	/// Ids start at 1, so default(IapProductID), which is 0, matches no named member. Each coin
	/// amount has a plain and an _ad variant, and the _ad id is always the plain id plus 3; for
	/// example, trick_coins_300 = 2 and trick_coins_300_ad = 5.
	/// </summary>
	public enum IapProductID
	{
		trick_coins_100 = 1,
		trick_coins_300 = 2,
		trick_coins_900 = 3,
		trick_coins_100_ad = 4,
		trick_coins_300_ad = 5,
		trick_coins_900_ad = 6,
	}

	//Android
	public static readonly string OGIapAndroidInAppBillingBase64EncodedRSAPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	
	/*=====> OGVideo Config <====*/
	public static readonly bool EnableOGVideo = false;
	
	
	/*=====> OGAnalyticsServer Config <====*/
	public static readonly bool EnableOGAnalyticsServer = false;
	public static readonly string OGAnalyticsServerUrl = "https://oganalytics-production.example/api/upload/";
	public static readonly string OGAnalyticsServerPath = "trick";
	
	
	/*=====> OGGoogleAnalytics Config <====*/
	public static readonly bool EnableOGGoogleAnalytics = true;
	public static readonly string OGGoogleAnalyticsIOSTrackingId = "YOUR_GA_TRACKING_ID";
	public static readonly string OGGoogleAnalyticsAndroidTrackingId = "YOUR_GA_TRACKING_ID";
	
	
	/*=====> OGNativeShare Config <====*/
	public static readonly string OGNativeShareMessage = I2.Loc.ScriptLocalization.Get("OGNativeShare_ShareMessageText");
	public static readonly string OGNativeShareUrl = "http://share.example/trick";
	
	
	/*=====> OGGeoip Config <====*/
	public static readonly string OGGeoipUrl = "https://geoip.maxmind.com/geoip/v2.1/country/me";
	public static readonly string OGGeoipUserId = "YOUR_GEOIP_USER_ID";
	public static readonly string OGGeoipLicenseKey = "YOUR_GEOIP_LICENSE_KEY";
	
	
	/*=====> OGUpgrade Config <====*/
	public static readonly string OptionUpgradeTitle = "New Version Available";
	public static readonly string OptionUpgradeMessage = "A new version is available for download now. Update now for better game experience!";
	public static readonly string OptionUpgradePositiveButton = "Go to Store";
	public static readonly string OptionUpgradeNegativeButton = "No";
	public static readonly string CompulsoryUpgradeTitle = "New Version Available";
	public static readonly string CompulsoryUpgradeMessage = "A new version is available for download now. Update now for better game experience!";
	public static readonly string CompulsoryUpgradePositiveButton = "Go to Store";
	
	
	/*=====> Title <====*/
	public static readonly string OGRemoteKey = OGKey.Sku;
	public static readonly string OGCrossSellPriorityKey = OGKey.Sku;
	/// <summary>
	/// Static readonly fields initialize in textual order. BundleId must stay below
	/// AndroidPackageName, and the Google Play links must stay below BundleId. If a source moved
	/// below its user, it would still be null when read, and the concatenation would produce a link
	/// with an empty id.
	/// </summary>
	public static readonly string BundleId = OGKey.AndroidPackageName;
	public static readonly string DeepLinkScheme = "comrentelor"+ OGKey.Sku;
	/// <summary>
	/// Built from the fixed prefix plus the result of ZenneRoUtil.PadZero called with
	/// IOSDeepLinkSchemeIndex (5) and 4, so unlike DeepLinkScheme it does not depend on Sku.
	/// </summary>
	public static readonly string DeepLinkSchemeIOS9Index = "comrentelor" + ZenneRoUtil.PadZero(IOSDeepLinkSchemeIndex, 4);
	/// <summary>
	/// The generic version and build fields take the Android numbers, so with the values above
	/// AppVersion is 6.3 and BuildNumber is 31, not the iOS 32.
	/// </summary>
	public static readonly string AppVersion = OGKey.AndroidAppVersion;
	public static readonly int BuildNumber = OGKey.AndroidBuildNumber; //android build numbering system.
	public static readonly string ItunesLinkForWeb = "https://itunes.apple.com/us/app/id"+IOSAppId+"?mt=8";
	public static readonly string ItunesLinkForIOSDevice = "itms-apps://itunes.apple.com/us/app/id"+IOSAppId+"?mt=8";
	public static readonly string GooglePlayLinkForWeb = "https://play.google.com/store/apps/details?id=" + BundleId;
	public static readonly string GooglePlayLinkForAndroidDevice = "market://details?id=" + BundleId;
	public static readonly string TaiwanHiringUrl = "http://hiring.example/trick";

	/*=====> POST PROCESS <====*/
	public static readonly string OGPostprocessFrameworks = "AdSupport.framework,StoreKit.framework,CoreTelephony.framework";
	public static readonly string OGPostprocessLibs = "";
	
}

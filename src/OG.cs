/*
 * Gathers the game's service managers behind one static class, so callers write OG.Remote or
 * OG.Iap instead of Singleton<T>.Instance. Each field is filled from Singleton<T>.Instance when
 * OG's type initializer runs, in declaration order, so every manager is fetched as soon as any OG
 * member is first used.
 */
using UnityEngine;
using System.Security.Cryptography;

public static class OG {
	/// <summary>
	/// These fields are public and not readonly, so code can replace a manager after
	/// initialization.
	/// </summary>
	public static OGDatastore Datastore = Singleton<OGDatastore>.Instance;
	public static OGRemote Remote = Singleton<OGRemote>.Instance;
	public static OGStats Stats = Singleton<OGStats>.Instance;
	public static OGNativeHelper NativeHelper = Singleton<OGNativeHelper>.Instance;
	public static OGBackdoor Backdoor = Singleton<OGBackdoor>.Instance;
	public static OGGoogleAnalytics GoogleAnalytics = Singleton<OGGoogleAnalytics>.Instance;
	public static OGCrossSell CrossSell = Singleton<OGCrossSell>.Instance;
	public static OGRateUs RateUs = Singleton<OGRateUs>.Instance;

	//IAP
	public static OGIap Iap = Singleton<OGIap>.Instance;
	public static OGAdMgr AdMgr = Singleton<OGAdMgr>.Instance;
	public static OGUpgrade Upgrade = Singleton<OGUpgrade>.Instance;
	public static OGFacebook Facebook = Singleton<OGFacebook>.Instance;
	public static OGGeoip Geoip = Singleton<OGGeoip>.Instance;
	public static OGGoogleStorage GoogleStorage = Singleton<OGGoogleStorage>.Instance;
	public static OGYozio Yozio = Singleton<OGYozio>.Instance;

	//Analytics
	public static OGAnalyticsServer Analytics = Singleton<OGAnalyticsServer>.Instance;
	public static OGAnalyticServerDmz AnalyticsDmz = Singleton<OGAnalyticServerDmz>.Instance;

	public static OGPromotion Promotion = Singleton<OGPromotion>.Instance;

	public static OGEngine Engine = Singleton<OGEngine>.Instance;
	public static OGEngineDmz EngineDmz = Singleton<OGEngineDmz>.Instance;
}

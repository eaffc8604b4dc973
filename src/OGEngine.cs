/*
 * Starts the game's service plugins in a set order and ties their popup events to banner-ad
 * handling. InitPlugins first loads the key settings and sets the listed plugins' logging from
 * them. It then starts the core plugins, starts the rest only when OGKey.EnableAllTech is set, and
 * may open the backdoor panel at the end. Popups from the backdoor, cross-sell, rate-us and ad
 * plugins call OnShowPopup and OnClosePopup, which share GM.GameMgr's banner flags to hide the
 * banner during a popup and bring it back afterwards. Unity's pause message and backdoor
 * authorisation are passed on to the plugins that handle them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OGEngine : Singleton<OGEngine>
{
    /// <summary>
    /// Static readonly fields initialise in declaration order, so this line must stay above
    /// EngineVersionString, which reads it while being built.
    /// </summary>
    public static readonly string EngineVersion = "8.1.0";
    public static readonly string EngineVersionString = "OGEngine-v" + EngineVersion;

    /// <summary>
    /// InstantiateEnginePrefab looks up this name to find, or create, the parent of the prefabs it
    /// makes.
    /// </summary>
    public const string OGTechnologiesGameObjectName = "OGTechnologies";

    #region main methods
    public void InitPlugins()
    {
        OGKeyUtil.Init();   // must init keyutil to require access to any key before _EnableAllLogs

        this._EnableAllLogs(OGKey.EnableTechLogs);

        // init plugins
        this._OGDatastoreInit();
        // Remote is started before the cross-sell, rate-us and ad plugins because their init code
        // reads OG.Remote.Config.
        this._OGRemoteInit();
        // Stats is started before GoogleAnalytics, which subscribes to its per-minute event.
        this._OGStatsInit();
        this._OGNativeHelperInit();
        this._OGBackdoorInit();
        this._OGGoogleStorageInit();
        this._OGAnalyticsServerInit();

        // The plugins in this block start only when this key is set. PopulateBackdoorButtons and
        // OnApplicationPause use the same key to decide whether to touch them.
        if (OGKey.EnableAllTech)
        {
            this._OGGoogleAnalyticsInit();
            this._OGCrossSellInit();
            this._OGRateUsInit();
            this._OGIapInit();
            this._OGAdMgrInit();
            this._OGUpgradeInit();
            this._OGFacebookInit();
            this._OGGeoipInit();
            this._OGYozioInit();
            this._OGCloudDataInit();
        }

        if (OGKey.OpenBackdoorOnStartup)
        {
            OG.Backdoor._OpenBackdoorWithoutAuthenication();
        }
    }

    #region enable disable logs
    /// <summary>
    /// Runs before any plugin Init, so each of these plugins already has its log setting while it
    /// initialises.
    /// </summary>
    private void _EnableAllLogs(bool enableLogs)
    {
        OG.Datastore.LogEnabled = enableLogs;
        OG.Remote.LogEnabled = enableLogs;
        OG.Stats.LogEnabled = enableLogs;
        OG.NativeHelper.LogEnabled = enableLogs;
        OG.Backdoor.LogEnabled = enableLogs;

        OG.GoogleAnalytics.LogEnabled = enableLogs;
        OG.CrossSell.LogEnabled = enableLogs;
        OG.RateUs.LogEnabled = enableLogs;
        OG.Iap.LogEnabled = enableLogs;
        OG.AdMgr.LogEnabled = enableLogs;
        OG.Upgrade.LogEnabled = enableLogs;
        OG.Facebook.LogEnabled = enableLogs;

        OG.GoogleStorage.LogEnabled = enableLogs;

        OG.Yozio.LogEnabled = enableLogs;
        OG.Analytics.LogEnabled = enableLogs;
    }
    #endregion

    #region tech init
    /// <summary>
    /// Each init wrapper like this one catches and logs its exception, so a failing plugin does not
    /// stop the ones after it.
    /// </summary>
    private void _OGDatastoreInit()
    {
        try { OG.Datastore.Init(); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }

    private void _OGStatsInit()
    {
        try { OG.Stats.Init(); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }

    private void _OGNativeHelperInit()
    {
        try { Singleton<OGNativeHelper>.Instance.Init(); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }

    private void _OGRemoteInit()
    {
        try { OG.Remote.Init(OGKey.OGRemoteKey, OGKey.OGServerApiPath); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }

    private void _OGBackdoorInit()
    {
        try
        {
            // When the backdoor is authorised, PopulateBackdoorButtons fills it. Its show and hide
            // events share the banner handling used by ads and popups.
            OG.Backdoor.Init(BackdoorKnobPosition.TopRight);
            OG.Backdoor.SetKnobTextColor(Color.black);
            OG.Backdoor.onBackdoorAuthorizedDelegate += this.PopulateBackdoorButtons;
            OG.Backdoor.onBackdoorShowDelegate += this.OGBackdoor_OnBackdoorShow;
            OG.Backdoor.onBackdoorHideDelegate += this.OGBackdoor_OnBackdoorHide;

            OG.Remote.onRemoteConfigRefreshedDelegate += this.OGBackdoor_OnRemoteConfigRefreshed;
        }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region OGAnalytics Init
    private void _OGGoogleAnalyticsInit()
    {
        try
        {
            OG.GoogleAnalytics.Init();
            OG.Stats.onEveryMinuteDelegate += this.OGGoogleAnalytics_OnEveryMinute;
        }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }

    /// <summary>
    /// Receives the app's running time in minutes and sends an analytics event only at the listed
    /// milestones. At minute 15 the event key is "AfterMin" plus 15 padded by PadZero to width 5.
    /// At minute 16, or any minute after 1200, nothing is sent.
    /// </summary>
    public void OGGoogleAnalytics_OnEveryMinute(int appTimeInMinute)
    {
        List<int> customTimingTo1000Min = new List<int>(){1, 3, 5, 10, 15, 20, 25, 30, 60, 120, 180, 240, 300, 600, 1200};
        if(customTimingTo1000Min.Contains(appTimeInMinute))
        {
            string key = "AfterMin" + ZenneRoUtil.PadZero(appTimeInMinute, 5);
            OG.GoogleAnalytics.BasicEvent("OGAnalytics", key, "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);
        }
    }
    #endregion

    #region cross sell init
    private void _OGCrossSellInit()
    {
        try
        {
            // In dev mode the download interval is 0 hours; otherwise the remote config sets it.
            OG.CrossSell.Init(OGKey.Sku,
                              OGKey.OGCrossSellPriorityKey,
                              OGKey.OGServerApiPath,
                              "live",
                              OGKey.IsDevMode? 0 : OG.Remote.Config.OGCrossSellDownloadConfigOnlyAfterXHours);

            OG.CrossSell.onAdPopupDelegate += this.OnCrossSellAdPopup;
            OG.CrossSell.onCrossButtonClickedDelegate += this.OnCrossSellCrossButtonClicked;
            OG.CrossSell.onTickButtonClickedDelegate += this.OnCrossSellTickButtonClicked;
            OG.CrossSell.onAppInstalledDelegate += this.OnCrossSellAppInstalled;
        }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region rate us
    private void _OGRateUsInit()
    {
        try
        {
            OG.RateUs.Init(OGKey.Sku, OGKey.IOSAppId, OGKey.AndroidPackageName, OGKey.OGServerApiPath, OG.Remote.Config.OGRateUsMaxNumOfFeedbackPrompt);
            OG.RateUs.onRateUsAlertClosedDelegate += this.OnRateUsAlertClosed;
            OG.RateUs.onRateUsAlertShownDelegate += this.OnRateUsAlertShown;
            OG.RateUs.onRateUsTutorialClosedDelegate += this.OnRateUsTutorialClosed;
        }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region iap
    private void _OGIapInit()
    {
        try { OG.Iap.Init(OGKey.OGIapAndroidInAppBillingBase64EncodedRSAPublicKey); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region ads
    private void _OGAdMgrInit()
    {
        try
        {
            String androidAdEnabledString = null;
            androidAdEnabledString = OG.Remote.Config.OGAdMgrAndroidAdEnableString;

            // Handlers are attached before the banner and rectangle refresh below, so events those
            // refreshes raise reach this class.
            OG.AdMgr.Init(androidAdEnabledString, com.rentelor.OGAdAdmob.AdPosition.Bottom, com.rentelor.OGAdAdmob.AdPosition.Center);

            OG.AdMgr.OnBannerClick += this.OGAdMgr_OnBannerClicked;
            OG.AdMgr.OnInterstitialShow += this.OGAdMgr_OnInterstitialShow;
            OG.AdMgr.OnInterstitialHide += this.OGAdMgr_OnInterstitialHide;
            OG.AdMgr.OnVideoShow += this.OGAdMgr_OnVideoShow;
            OG.AdMgr.OnVideoHide += this.OGAdMgr_OnVideoHide;

            OG.AdMgr.RefreshBannerIfNeeded();
            OG.AdMgr.RefreshRectangleIfNeeded();
        }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region ad upgrade
    private void _OGUpgradeInit()
    {
        try { OG.Upgrade.Init(); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region facebook
    private void _OGFacebookInit()
    {
        String appId = null;
        String appNamespace = null;
        appId = OGKey.FacebookAppID;
        appNamespace = OGKey.FacebookAppNamespace;
        OG.Facebook.Init(appId, appNamespace);
    }
    #endregion

    #region geoip
    private void _OGGeoipInit()
    {
        try
        {
            OG.Geoip.Init(OGKey.OGGeoipUrl, OGKey.OGGeoipUserId, OGKey.OGGeoipLicenseKey);
            // Country detection is started as soon as the plugin has its URL and credentials.
            OG.Geoip.DetectCountry();
        }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region google storage
    private void _OGGoogleStorageInit()
    {
        try { Singleton<OGGoogleStorage>.Instance.Init(); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region yozio
    private void _OGYozioInit()
    {
        try { OG.Yozio.Init(); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region cloud data
    private void _OGCloudDataInit()
    {
        try { Singleton<OGCloudData>.Instance.Init(OGKey.Sku, OGKey.OGServerApiPath, OGKey.OGServerApiKey); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #region analytics
    private void _OGAnalyticsServerInit()
    {
        try { OG.Analytics.Init(); }
        catch (Exception e) { Debug.LogError("Exception caught: " + e); }
    }
    #endregion

    #endregion

    #region popup handling
    /// <summary>
    /// Marks the banner as hidden by a popup and hides it. Show events from the backdoor,
    /// cross-sell, rate-us, interstitial and video all route here.
    /// </summary>
    public void OnShowPopup()
    {
        GM.GameMgr.IsBannerHiding = true;
        OG.AdMgr.HideBanner();
    }

    /// <summary>
    /// Shows the banner again only if it is ready and was hidden by a popup, then clears the flag.
    /// After an interstitial shows and hides, the banner returns once, and a second close event
    /// with no show in between does nothing.
    /// </summary>
    public void OnClosePopup ()
    {
        if(GM.GameMgr.IsBannerReadyToShow && GM.GameMgr.IsBannerHiding)
        {
            OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
            GM.GameMgr.IsBannerHiding = false;
        }
    }
    #endregion
    #region tech event hook
    /// <summary>
    /// The backdoor's displayed config source and version change only when the refresh brought a
    /// new version.
    /// </summary>
    private void OGBackdoor_OnRemoteConfigRefreshed(bool isNewVersion)
    {
        if (isNewVersion)
            OG.Backdoor.SetRemoteConfigVersion(OG.Remote.Config.ConfigSource, OG.Remote.Config.ConfigVersion);
    }

    private void OGBackdoor_OnBackdoorShow()
    {
        this.OnShowPopup();
    }
    private void OGBackdoor_OnBackdoorHide()
    {
        this.OnClosePopup();
    }

    private void OnCrossSellAdPopup()
    {
        this.OnShowPopup();
    }

    private void OnCrossSellCrossButtonClicked()
    {
        this.OnClosePopup();
    }

    private void OnCrossSellTickButtonClicked()
    {
        this.OnClosePopup();
    }
    
    private void OnCrossSellAppInstalled(List<CsApp> newInstalledCsApps)
    {
    }

    private void OnRateUsAlertShown()
    {
        this.OnShowPopup();
    }

    /// <summary>
    /// Only a "no" answer restores the banner; after a "yes" it stays hidden.
    /// </summary>
    private void OnRateUsAlertClosed(bool isYes, bool isIncent)
    {
        if(isYes == false)
            this.OnClosePopup();
    }

    private void OnRateUsTutorialClosed()
    {
        this.OnClosePopup();
    }

    private void OGAdMgr_OnBannerClicked()
    {
    }

    private void OGAdMgr_OnInterstitialShow()
    {
        this.OnShowPopup();
    }

    private void OGAdMgr_OnInterstitialHide()
    {
        this.OnClosePopup();
    }

    private void OGAdMgr_OnVideoShow()
    {
        this.OnShowPopup();
    }

    private void OGAdMgr_OnVideoHide()
    {
        this.OnClosePopup();
    }

    /// <summary>
    /// Runs once the backdoor is authorised. It adds the engine's own title and button, then each
    /// plugin's panel, with the optional plugins under the same EnableAllTech key used at startup.
    /// </summary>
    private void PopulateBackdoorButtons()
    {
        OG.Backdoor._RegisterBackdoor();
        OG.Backdoor.AddTitle("[ OGStarterKit ]");
        OG.Backdoor.AddButton("Print OGConstant", OGKeyUtil._PrintOGConstant);

        OG.Datastore._RegisterBackdoor();
        OG.Remote._RegisterBackdoor();
        OG.NativeHelper._RegisterBackdoor();

        if (OGKey.EnableAllTech)
        {
            OG.GoogleAnalytics._RegisterBackdoor();
            OG.CrossSell._RegisterBackdoor();
            OG.RateUs._RegisterBackdoor();
            OG.Iap._RegisterBackdoor();
            OG.AdMgr._RegisterBackdoor();
            OG.Upgrade._RegisterBackdoor();

            OG.Facebook._RegisterBackdoor();
            OG.Geoip._RegisterBackdoor();
            OG.GoogleStorage._RegisterBackdoor();

            Singleton<OGPromotion>.Instance._RegisterBackdoor();
            Singleton<OGCloudData>.Instance._RegisterBackdoor();

            OG.Analytics._RegisterBackdoor();
        }

        // padding on bottom
        for (int i = 0; i < 10; ++i)
        {
           OG.Backdoor.AddSpacing();
        }
    }
    #endregion
    #region api works


    /// <summary>
    /// Unity calls this on pause and resume, and it passes the state on to the core plugins, plus
    /// three optional ones when EnableAllTech is set.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        OG.Datastore._OnApplicationPause(pauseStatus);
        OG.Stats._OnApplicationPause(pauseStatus);
        OG.NativeHelper._OnApplicationPause(pauseStatus);
        OG.Remote._OnApplicationPause(pauseStatus);
        
        
        if (OGKey.EnableAllTech)
        {
            OG.CrossSell._OnApplicationPause(pauseStatus);
            OG.RateUs._OnApplicationPause(pauseStatus);
            OG.Upgrade._OnApplicationPause(pauseStatus);
        }
    }
    #endregion
    #region others

    /// <summary>
    /// Loads the named prefab from a Resources folder, names the instance after the prefab instead
    /// of Unity's clone name, and puts it under the shared engine object. If the asset is not a
    /// GameObject, the as-cast gives null and the method logs and returns null. GameObject.Find
    /// only sees active objects, so a new parent object is created when none is active.
    /// </summary>
    public GameObject InstantiateEnginePrefab(string prefabName)
    {
        GameObject newGameObject = Instantiate(Resources.Load(prefabName)) as GameObject;

        if (newGameObject == null)
        {
            Debug.LogErrorFormat("[ OGUtil ] Failed to instantiate prefab ({0}), kindly check {0} exist in Resources folder.", prefabName);
            return null;
        }

        newGameObject.name = prefabName;

        GameObject engineGameObject = GameObject.Find(OGTechnologiesGameObjectName);
        if (engineGameObject == null)
        {
            engineGameObject = new GameObject();
            engineGameObject.name = OGTechnologiesGameObjectName;
        }

        newGameObject.transform.SetParent(engineGameObject.transform);

        return newGameObject;
    }
    #endregion
}

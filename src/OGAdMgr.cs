/*
 * Manages AdMob-backed banner, rectangle, interstitial and rewarded video ads through one ad
 * component that Init creates as a child GameObject. Init turns the component on only when its
 * name is in the remote list and the persisted disable flag is off, then preloads an interstitial
 * and a video. Each public Show, Hide and Refresh method checks the OGKey flags, the persisted
 * flag and the component's EnableAd before it calls the component. Native callbacks come in
 * through __AdmobAdDelegate and __UnityDelegate, are packed into JSON, and are dispatched by
 * AdDelegate, which sets availability flags, schedules reloads and raises the On* delegates.
 * Manual refreshes and the auto-refresh coroutines share the m_lastRefresh* timestamps and the
 * m_enableAutoRefresh* flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.rentelor;
using com.rentelor.OGAdAdmob;
using OGAdMgr_MiniJSON;

/// <summary>
/// OG の ゲーム広告、プロモーション広告を管理するクラス
/// </summary>
public class OGAdMgr : Singleton<OGAdMgr>, IOGAdMgr
{
    /// <summary>
    /// Holds every component that the remote-enable names are matched against; Init fills it with
    /// only m_admob, and it stays null when Init returns early.
    /// </summary>
    private List<OGAdBase> m_adList;
    /// <summary>
    /// Assigned only in Init, on a device with EnableAllTech on; it stays null otherwise, which is
    /// why most members check it before use.
    /// </summary>
    private OGAdAdmob m_admob;

    public bool LogEnabled { get; set; }

    /// <summary>
    /// Set by ShowBannerIfConditionsAndTimingOk once a show request is made and cleared by
    /// HideBanner, so it records requests, not whether a banner is actually on screen.
    /// </summary>
    private bool m_isShowingBanner;
    /// <summary>
    /// Mirrors the component's HasBanner, which AdDelegate sets on OnBannerAdLoaded; false while
    /// m_admob is null.
    /// </summary>
    public bool HasBannerAd
    {
        get
        {
            if (m_admob != null)
            {
                return m_admob.HasBanner;
            }
            return false;
        }
    }

    public bool IsShowingBannerAd
    {
        get
        {
            return this.m_isShowingBanner;
        }
    }

    public bool IsShowingRectangle
    {
        get { return m_isShowingRectangle; }
    }

    /// <summary>
    /// CreateAd copies both positions into the component when it is created, so Init sets them
    /// before calling CreateAd.
    /// </summary>
    private AdPosition m_bannerAdPosition = AdPosition.Bottom;
    /// <summary>
    /// MinValue lets the first RefreshBannerIfLongerThan call pass its interval check whatever
    /// interval is given.
    /// </summary>
    private DateTime m_lastRefreshBannerDT = DateTime.MinValue;
    /// <summary>
    /// True while an auto-refresh coroutine is waiting; RefreshBannerIfLongerThan returns early
    /// while it is set, and the coroutine clears it only around its own refresh call.
    /// </summary>
    private bool m_enableAutoRefreshBanner = false;
    private bool m_isShowingRectangle = false;
    private bool m_enableAutoRefreshRectangle = false;
    private AdPosition m_rectangleAdPosition= AdPosition.Bottom;
    private DateTime m_lastRefreshRectangleDT = DateTime.MinValue;

    /// <summary>
    /// Loaded lazily by IsDisableBannerAndInterstitial and reused on later reads and writes.
    /// </summary>
    private OGAdMgrDb m_db;

    // ########## Public class ##########

    public void Init(string remoteEnableString, AdPosition bannerAdPosition, AdPosition rectangleAdPosition)
    {
        // With EnableAllTech off, or in the editor, m_admob stays null and the ad calls return
        // early.
        if (!OGKey.EnableAllTech)
        {
            return;
        }

        // エディタでは起動させない
        if (Application.isEditor)
        {
            return;
        }

        // These must be set before CreateAd below, which copies them into the new component.
        m_bannerAdPosition = bannerAdPosition;
        m_rectangleAdPosition = rectangleAdPosition;

        m_admob = this.CreateAd<OGAdAdmob>();

        m_adList = new List<OGAdBase>()
        {
            m_admob,
        };

        // 有効にしているもののチェック
        if (!string.IsNullOrEmpty(remoteEnableString))
        {
            // Each entry is compared with the component's AdName, which CreateAd sets to the type
            // name, so an entry of "OGAdAdmob" enables AdMob; names that match nothing are
            // ignored.
            string[] strArray = ZenneRoUtil.ConvertStringtoStringArray(remoteEnableString, true);
            if (strArray != null && strArray.Length > 0)
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    string adName = strArray[i];
                    foreach (OGAdBase ad in m_adList)
                    {
                        // Empty entries are skipped, and a repeated name just sets EnableAd again;
                        // the break stops at the first matching component.
                        if (!string.IsNullOrEmpty(adName) && adName.CompareTo(ad.AdName) == 0)
                        {
                            ad.EnableAd = true;
                            break;
                        }
                    }
                }
            }
        }

        // ここでOG広告をかくにんする
        if (IsDisableBannerAndInterstitial)
        {
            // The persisted flag overrides remote enabling, so m_admob.Init is skipped; LoadVideo
            // below does not check EnableAd and still requests a video.
            m_admob.EnableAd = false;
        }

        if (m_admob.EnableAd)
        {
            m_admob.Init();
        }

        // LoadInterstitial needs EnableAd, while LoadVideo needs only EnableOGAdMgr and a
        // component.
        LoadInterstitial();
        LoadVideo();
    }

    // ########## Banner ##########
    public bool ShowBannerIfConditionsAndTimingOk()
    {
        // The log dump runs before the EnableOGAdMgr check, so diagnostics print even when the
        // manager is off.
        if (!OGKey.EnableAllTech)
        {
            return false;
        }

        if (LogEnabled)
        {
            ShowAdIfConditionsAndTimingOkLog("Banner");
        }

        if (!OGKey.EnableOGAdMgr)
        {
            return false;
        }

        if (IsDisableBannerAndInterstitial)
        {
            return false;
        }

        if (m_admob == null)
        {
            return false;
        }

        if (!m_admob.EnableAd)
        {
            return false;
        }

        // Records the show time under the banner timing id; ShowRectangleIfConditionsAndTimingOk
        // writes the same id.
        ZenneRoUtil.SetTimeInSecondsReached("OGAdMgrBannerShowTimingId");
        m_admob.ShowBanner();
        // Set once the show call is made, whether or not a banner has loaded yet.
        m_isShowingBanner = true;
        return true;
    }

    public void HideBanner() 
    {
        // Cleared before the null check, so the flag resets even when Init never created the
        // component.
        m_isShowingBanner = false;
        if (m_admob == null)
        {
            return;
        }

        m_admob.HideBanner();
    }

    public void RefreshBannerIfNeeded()
    {
        if (!OGKey.EnableAllTech)
        {
            return;
        }

        if (!OGKey.EnableOGAdMgr)
        {
            return;
        }

        if (IsDisableBannerAndInterstitial)
        {
            return;
        }

        // Uses the remote-config interval; RefreshBannerIfLongerThan skips when the last refresh
        // is newer than that or while an auto-refresh coroutine is waiting.
        RefreshBannerIfLongerThan(OG.Remote.Config.OGAdMgrBannerAutoRefreshIntervalInSeconds);
    }

    /// <summary>
    /// Intended for StartCoroutine; each pass waits intervalInSeconds, then refreshes with interval
    /// 0. For example, with 30 a load is requested at about 30 s, 60 s and so on, as long as the
    /// component is enabled.
    /// </summary>
    public IEnumerator AutoRefreshBannerCoroutine(int intervalInSeconds)
    {
        if (!OGKey.EnableOGAdMgr)
        {
            yield break;
        }

        m_enableAutoRefreshBanner = true;
        // The condition is checked only before each wait, so disabling during a wait still leads
        // to one refresh call, which then returns early on the persisted flag.
        while(OGKey.EnableAllTech && !IsDisableBannerAndInterstitial)
        {
            yield return new WaitForSeconds(intervalInSeconds);
            // The flag is cleared so this coroutine's own refresh is not blocked by it, then set
            // again so manual refreshes stay blocked between ticks.
            m_enableAutoRefreshBanner = false;
            RefreshBannerIfLongerThan();
            m_enableAutoRefreshBanner = true;
        }

        // Reached only when the loop condition fails; stopping the coroutine with StopCoroutine
        // leaves the flag set.
        m_enableAutoRefreshBanner = false;
    }

    // ########## Rectangle ##########
    public void ShowRectangleIfConditionsAndTimingOk()
    {
        if (!OGKey.EnableAllTech)
        {
            return;
        }

        if (LogEnabled)
        {
            ShowAdIfConditionsAndTimingOkLog("Rectangle");
        }

        if (!OGKey.EnableOGAdMgr)
        {
            return;
        }

        if (IsDisableBannerAndInterstitial)
        {
            return;
        }

        if (m_admob == null)
        {
            return;
        }

        if (!m_admob.EnableAd)
        {
            return;
        }

        // Shares the banner timing id, so banner and rectangle shows update the same recorded
        // time.
        ZenneRoUtil.SetTimeInSecondsReached("OGAdMgrBannerShowTimingId");
        m_admob.ShowRectangle();
        m_isShowingRectangle = true;
    }

    public void HideRectangle() 
    {
        m_isShowingRectangle = false;
        if (m_admob == null)
        {
            return;
        }

        m_admob.HideRectangle();
    }

    public void RefreshRectangleIfNeeded()
    {
        if (!OGKey.EnableAllTech)
        {
            return;
        }

        if (!OGKey.EnableOGAdMgr)
        {
            return;
        }

        if (IsDisableBannerAndInterstitial)
        {
            return;
        }

        // Reads the banner auto-refresh interval setting for rectangles too.
        RefreshRectangleIfLongerThan(OG.Remote.Config.OGAdMgrBannerAutoRefreshIntervalInSeconds);
    }

    /// <summary>
    /// Works like AutoRefreshBannerCoroutine but uses the rectangle flag and
    /// RefreshRectangleIfLongerThan; the two loops share only the persisted disable flag.
    /// </summary>
    public IEnumerator AutoRefreshRectangleCoroutine(int intervalInSeconds)
    {
        if (!OGKey.EnableOGAdMgr)
        {
            yield break;
        }

        m_enableAutoRefreshRectangle = true;
        while (OGKey.EnableAllTech && !IsDisableBannerAndInterstitial)
        {
            yield return new WaitForSeconds(intervalInSeconds);
            m_enableAutoRefreshRectangle = false;
            RefreshRectangleIfLongerThan();
            m_enableAutoRefreshRectangle = true;
        }

        m_enableAutoRefreshRectangle = false;
    }

    // ########## Interstitial ##########

    public bool ShowInterstitialIfConditionsAndTimingOk()
    {
        // Unlike the banner paths, each rejection reason here is always logged, whatever
        // LogEnabled is.
        if (!OGKey.EnableAllTech || !OGKey.EnableOGAdMgr)
        {
            Debug.LogFormat("Not Show Interstitial: OGKey.EnableAllTech: [{0}]\nOGKey.EnableOGAdMgr: [{1}]",
                OGKey.EnableAllTech.ToString(), 
                OGKey.EnableOGAdMgr.ToString());

            return false;
        }

        if (LogEnabled)
        {
            ShowInterstitialIfConditionsAndTimingOkLog();
        }

        if (IsDisableBannerAndInterstitial)
        {
            Debug.LogFormat("Not Show Interstitial: IsDisableBannerAndInterstitial: " + IsDisableBannerAndInterstitial.ToString());
            return false;
        }

        // The interstitial timing id is updated only after an actual show below, so a check that
        // finds no ad ready does not restart the interval.
        if (!ZenneRoUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGAdMgrInterstitialShowTimingString, "OGAdMgrInterstitialShowTimingId"))
        {
            Debug.LogFormat("Not Show Interstitial: CheckTimeInSecondsReached [false]");
            return false;
        }


        // The result is true only when an interstitial was ready and show was requested.
        bool hasInterstitialAd = m_admob != null && m_admob.HasInterstitial;
        if (hasInterstitialAd)
        {
            m_admob.ShowInterstitial();

            ZenneRoUtil.SetTimeInSecondsReached("OGAdMgrInterstitialShowTimingId");
        }
        else
        {
            Debug.Log("admob.HasInterstitial: false");
        }

        return hasInterstitialAd;
    }

    // ########## Video ##########
    public bool HasVideo()
    {
        // Does not check EnableAd; when a component exists but has no video ready, it requests a
        // load and returns false, so polling it keeps requesting loads.
        if (!OGKey.EnableAllTech)
        {
            return false;
        }

        if (!OGKey.EnableOGAdMgr)
        {
            return false;
        }

        if (m_admob != null)
        {
            if (m_admob.HasVideo)
            {
                return true;
            }
            m_admob.LoadVideo();
        }
        else
        {
            return false;
        }

        return false;
    }

    public void ShowVideo()
    {
        if (!OGKey.EnableAllTech)
        {
            return;
        }

        if (!OGKey.EnableOGAdMgr) 
        {
            return;
        }

        // With no video ready this requests a load instead of showing, and the caller gets no
        // result, so HasVideo is the way to check first.
        if (m_admob != null)
        {
            if (m_admob.HasVideo)
            {
                m_admob.ShowVideo();
            }
            else
            {
                m_admob.LoadVideo();
            }
        }
    }

    // ########## Special ##########

    //広告を消す とクラス
    public void DisableBannerAndInterstitial()
    {
        // Hides the banner and then persists the flag, which blocks later banner, rectangle and
        // interstitial show and refresh calls and ends the auto-refresh loops at their next check;
        // a shown rectangle is not hidden here.
        if (OGKey.EnableAllTech)
        {
            HideBanner();
            IsDisableBannerAndInterstitial = true;
        }
    }


    // Delegate ##############################################
    public OGAdMgrDelegate OnBannerClick { get; set; }
    /// <summary>
    /// AdDelegate raises these, checking each for null first; OnVideoComplete is raised one frame
    /// later through DelayToVideoComplete.
    /// </summary>
    public OGAdMgrDelegate OnInterstitialShow { get; set; }

    public OGAdMgrDelegate OnInterstitialHide { get; set; }

    public OGAdMgrDelegate OnVideoShow { get; set; }

    public OGAdMgrDelegate OnVideoHide { get; set; }

    public OGAdMgrDelegate OnVideoComplete { get; set; }

    // DB
    private bool IsDisableBannerAndInterstitial
    {
        // The model is fetched through OG.Datastore.GetModel on first access and cached in m_db.
        get
        {
            if (m_db == null)
            {
                m_db = OG.Datastore.GetModel<OGAdMgrDb>();
            }
            return m_db.isDisableBannerAndInterstitial;
        }
        set
        {
            if (m_db == null)
            {
                m_db = OG.Datastore.GetModel<OGAdMgrDb>();
            }
            // Stores true whatever value is assigned, so assigning false does not clear the flag.
            m_db.isDisableBannerAndInterstitial = true;

            // それをすぐに保存する
            OG.Datastore.SaveModelToDisk<OGAdMgrDb>();
        }
    }

    // ########## Private class ##########

    private T CreateAd<T>() where T : OGAdBase
    {
        // The component lives on a new child GameObject named after T, so Unity destroys it with
        // this manager's GameObject.
        GameObject child = new GameObject();
        child.name = typeof(T).Name;

        child.transform.parent = this.gameObject.transform;

        T ad = (T)child.AddComponent(typeof(T));
        // AdName becomes the type name, which the remote-enable list and the callbacks' adName are
        // compared against.
        ad.AdName = child.name;

        // Positions are copied once; later changes to the manager's fields do not reach the
        // component.
        ad.BannerAdPosition = m_bannerAdPosition;
        ad.RectangleAdPosition = m_rectangleAdPosition;

        return ad;
    }

    private void AdDelegate(string jsonString)
    {
        // Expects a JSON object with adName, methodName and detail keys, as built by the
        // three-argument AdDelegate overload.
        Dictionary<string, object> jsonTable = Json.Deserialize(jsonString) as Dictionary<string, object>;

        string adName = jsonTable["adName"] as string;
        string methodName = jsonTable["methodName"] as string;
        string logMsg = string.Empty;
        if (string.IsNullOrEmpty(methodName))
        {
            // A placeholder name that matches no branch and is used only in the final log line.
            methodName = "methoidName = null";
        }
        else if (methodName == "OnBannerAdLoaded")
        {
            // Availability flags change only when the callback's adName matches the component;
            // callbacks from __UnityDelegate carry "OGAdUnity" and never match.
            if (adName == m_admob.AdName)
            {
                m_admob.HasBanner = true;
                string adNetworkName = string.Empty;
                // An empty or null detail is logged as the text "null".
                if(string.IsNullOrEmpty((string)jsonTable["detail"]))
                {
                    adNetworkName = "null";
                }
                else
                {
                    adNetworkName = jsonTable["detail"] as string;
                }

                logMsg = ( "adNetworkName: " + adNetworkName );
            }
        }
        else if (methodName == "OnBannerAdFailedToLoad")
        {
                // A failed load only produces a log message; HasBanner is not reset here.
                string error = string.Empty;
                if (string.IsNullOrEmpty((string)jsonTable["detail"]))
                {
                    error = "null";
                }
                else
                {
                    error = jsonTable["detail"] as string;
                }

                logMsg = ("error: " + error);
        }
        else if (methodName == "OnBannerAdOpened" || methodName == "OnBannerAdLeftApplication")
        {
            // Both the opened and the left-application callbacks raise OnBannerClick.
            if (OnBannerClick != null) {
                OnBannerClick();
            }
        }
        else if (methodName == "OnRectangleAdLoaded")
        {
            if (adName == m_admob.AdName)
            {
                m_admob.HasRectangle = true;
                string adNetworkName = string.Empty;
                if (string.IsNullOrEmpty((string)jsonTable["detail"]))
                {
                    adNetworkName = "null";
                }
                else
                {
                    adNetworkName = jsonTable["detail"] as string;
                }

                logMsg = ("adNetworkName: " + adNetworkName);
            }
        }
        else if (methodName == "OnRectangleAdFailedToLoad")
        {
            string error = string.Empty;
            if (string.IsNullOrEmpty((string)jsonTable["detail"]))
            {
                error = "null";
            }
            else
            {
                error = jsonTable["detail"] as string;
            }

            logMsg = ("error: " + error);
        }
        else if (methodName == "OnInterstitialAdFailedToLoad")
        {
            logMsg = ("error: " + (jsonTable["detail"] as string));
            if (adName == m_admob.AdName)
            {
                // Passes the retry interval from OGKey to the component, which handles the delayed
                // reload.
                m_admob.OnFailedToReceiveInterstitial(OGKey.InterstitialFailReloadTimeIntervalInSecs);
            }
        }
        else if (methodName == "OnInterstitialAdOpened")
        {
            if (OnInterstitialShow != null) {
                OnInterstitialShow();
            }
        }
        else if (methodName == "OnInterstitialAdClosed")
        {
            if (adName == m_admob.AdName)
            {
                // The next interstitial is requested before OnInterstitialHide is raised, so a
                // later show can find one ready once it loads.
                m_admob.LoadInterstitial();
            }

            if (OnInterstitialHide != null) {
                OnInterstitialHide();
            }
        }
        else if (methodName == "OnVideoAdFailedToLoad")
        {
            if (adName == m_admob.AdName)
            {
                m_admob.OnFailedToReceiveVideo(OGKey.VideoFailReloadTimeIntervalInSecs);
            }

            logMsg = ("error: " + (jsonTable["detail"] as string));
        }
        else if (methodName == "OnVideoAdOpened")
        {
            if (OnVideoShow != null) {
                OnVideoShow();
            }
        }
        else if (methodName == "OnVideoAdClosed")
        {
            // DelayToLoadVideo requests a reload after one second when adName matches; with
            // OnVideoHide set, LoadVideo also requests one at once, so one close can lead to two
            // load requests.
            StartCoroutine(DelayToLoadVideo(adName));

            if (OnVideoHide != null)
            {
                LoadVideo();
                OnVideoHide();
            }
        }
        else if (methodName == "OnVideoAdCompleteWithReward")
        {
            logMsg = ("reward: " + (jsonTable["detail"] as string));

            if (OnVideoComplete != null) {
                LoadVideo();
                // Stopping by name cancels a pending DelayToVideoComplete, so reward callbacks
                // that arrive in the same frame raise OnVideoComplete once; nothing is loaded or
                // raised without a listener.
                StopCoroutine("DelayToVideoComplete");
                StartCoroutine("DelayToVideoComplete");
            }
        }

        // "Log" callbacks match none of the branches above and print their detail text; every
        // other callback prints logMsg, and both print only when LogEnabled is set.
        if (methodName == "Log")
        {
            logMsg = jsonTable["detail"] as string;
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", adName, methodName, logMsg);
            }
        }
        else
        {
            if (LogEnabled)
            {
                Debug.LogFormat("<<<<< [Callback] {0} {1} {2}", adName, methodName, logMsg);
            }
        }
    }

    /// <summary>
    /// Started only after AdDelegate has checked OnVideoComplete for null; it waits for the end of
    /// the frame before invoking it.
    /// </summary>
    private IEnumerator DelayToVideoComplete() { yield return new WaitForEndOfFrame(); OnVideoComplete(); yield break; }
    /// <summary>
    /// Waits one second, then reloads only when the closed ad's name matches the component.
    /// </summary>
    private IEnumerator DelayToLoadVideo(string adName) { yield return new WaitForSeconds(1.0f); if (LogEnabled) { Debug.Log("[OGAdMgr] DelayToLoadVideo"); } if (adName == m_admob.AdName) { m_admob.LoadVideo(); } yield break; }

    private void RefreshBannerIfLongerThan(int intervalInSeconds = 0) 
    {
        // With the last refresh at 10:00:00 and an interval of 30, calls before 10:00:30 return
        // here; the default of 0 leaves only the checks below.
        if (DateTime.Now < m_lastRefreshBannerDT.AddSeconds(intervalInSeconds))
        {
            return;
        }

        if (IsDisableBannerAndInterstitial)
        {
            return;
        }

        // Blocks manual refreshes while an auto-refresh coroutine waits; the coroutine clears the
        // flag around its own call.
        if (m_enableAutoRefreshBanner)
        {
            return;
        }

        if (m_admob == null || !m_admob.EnableAd)
        {
            return;
        }

        m_admob.LoadBanner();
        // The timestamp changes only after a load request, so skipped calls do not push back the
        // next allowed refresh.
        m_lastRefreshBannerDT = DateTime.Now;
    }

    /// <summary>
    /// Mirrors RefreshBannerIfLongerThan with the rectangle timestamp and flag.
    /// </summary>
    private void RefreshRectangleIfLongerThan(int intervalInSeconds = 0)
    {
        if (DateTime.Now < m_lastRefreshRectangleDT.AddSeconds(intervalInSeconds))
        {
            return;
        }

        if (IsDisableBannerAndInterstitial)
        {
            return;
        }

        if (m_enableAutoRefreshRectangle)
        {
            return;
        }

        if (m_admob == null || !m_admob.EnableAd)
        {
            return;
        }

        m_admob.LoadRectangle();
        m_lastRefreshRectangleDT = DateTime.Now;
    }

    /// <summary>
    /// Requires EnableAd, unlike LoadVideo.
    /// </summary>
    private void LoadInterstitial()
    {
        if (!OGKey.EnableOGAdMgr)
        {
            return;
        }

        if (m_admob != null && m_admob.EnableAd)
        {
            m_admob.LoadInterstitial();
        }
    }

    /// <summary>
    /// Public, and checks neither EnableAllTech nor EnableAd.
    /// </summary>
    public void LoadVideo()
    {
        if (!OGKey.EnableOGAdMgr || m_admob == null)
        {
            return;
        }

        m_admob.LoadVideo();
    }

    /// <summary>
    /// The adType value fills the {0} in the heading; both the banner and rectangle lines print the
    /// same EnableOGAdMgr value, and reading the persisted flag may load the model.
    /// </summary>
    private void ShowAdIfConditionsAndTimingOkLog(string adType)
    {
        Debug.LogFormat("[OGAdMgr] Show{0}IfConditionsAndTimingOkLog " +
            "\n\nOGKey.EnableTech [" + OGKey.EnableAllTech + "]" +
            "\nOGKey.EnableOGAdMgrBanner [" + OGKey.EnableOGAdMgr + "]" +
            "\nOGKey.EnableOGAdMgrRectangle [" + OGKey.EnableOGAdMgr + "]" +
            "\nIsDisableBannerAndInterstitial [" + IsDisableBannerAndInterstitial + "]" +
            "\nm_admob [ " + (m_admob == null ? "null" : "ok") + " ]" +
            "\nm_admob.EnableAd [" + (m_admob != null && m_admob.EnableAd) + "]" +
            "\n", adType);
    }

    private void ShowInterstitialIfConditionsAndTimingOkLog()
    {
        // Only logs the gate values; it does not record any show time.
        Debug.LogFormat("[OGAdMgr] ShowInterstitialIfConditionsAndTimingOkLog " +
            "\n\nOGKey.EnableTech [" + OGKey.EnableAllTech + "]" +
            "\nOGKey.EnableOGAdMgr [" + OGKey.EnableOGAdMgr + "]" +
            "\nIsDisableBannerAndInterstitial [" + IsDisableBannerAndInterstitial + "]" +
            "\nCheckTimeInSecondsReached [" + ZenneRoUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGAdMgrInterstitialShowTimingString, "OGAdMgrInterstitialShowTimingId", false) + "]" +
            "\n");
    }

    // MARK: - Dev Backdoor

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorEnableLogs = () => {
        // The backdoor handlers are static but go through the OG.AdMgr instance, and they can read
        // private members because they are declared in this class.
        OG.AdMgr.LogEnabled = !OG.AdMgr.LogEnabled;
        OG.Backdoor.SetStatus("AdMgr Log Enabled = " + OG.AdMgr.LogEnabled);
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorPrintInfo = () => {
        Debug.Log("[OGAdMgr] Print Info Base " +
            "\n\nOGKey.EnableTech [" + OGKey.EnableAllTech + "]" +
            "\nOGKey.EnableIOSOGAdMgr[" + OGKey.EnableIOSOGAdMgr + "]" +
            "\n");

        var inst = OG.AdMgr;
        // AdMob details print only on a device where Init created the component.
        if (!Application.isEditor && inst.m_admob != null)
        {
            Debug.Log("[OGAdMgr] Print Info admob " +
                "\n\nAdmob Enable [" + inst.m_admob.EnableAd + "]" +
                "\nAdmob Banner ID [" + inst.m_admob.BannerId + "]" +
                "\nAdmob Rectangle ID [" + inst.m_admob.RectangleId + "]" +
                "\nAdmob Interstitial Id [" + inst.m_admob.InterstitialId + "]" +
                "\nAdmob Has Banner [" + inst.m_admob.HasBanner + "]" +
                "\nAdmob Has Rectangle [" + inst.m_admob.HasRectangle + "]" +
                "\nAdmob Has Interstitial [" + inst.m_admob.HasInterstitial + "]" +
                "\n");
        }
        if (!Application.isEditor && inst.m_admob != null)
        {
            Debug.Log("[OGAdMgr] Print Info Video Ad " +
                "\n\nUnity Enable [" + inst.m_admob.EnableAd + "]" +
                "\nUnity Id [" + inst.m_admob.VideoId + "]" +
                "\nUnity HasVideo [" + inst.m_admob.HasVideo + "]" +
                "\n");
        }
    };

    /// <summary>
    /// Calls the component directly, skipping every gate and leaving m_isShowingBanner unchanged.
    /// </summary>
    private static OGBackdoorPanelScript.OnClickEvent _BackdoorShowBanner = () => {
       var inst = OG.AdMgr;
        if (inst.m_admob != null)
        {
            inst.m_admob.ShowBanner();
        }
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorShowBannerIfConditionsAndTimingOk = () => {
        OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorRefreshBanner = () => {
        var inst = OG.AdMgr;
        // Logs the current time and the earliest refresh time for interval 0, then refreshes, so
        // only the persisted flag, the auto-refresh flag and EnableAd can block it.
        Debug.LogFormat("OGAdMgr RefreshBannerIfLongerThan :: Ignore(DateTime.Now {0} , next show time {1}).", DateTime.Now, inst.m_lastRefreshBannerDT.AddSeconds(0));
        inst.RefreshBannerIfLongerThan(0);
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorRefreshBannerUseTime = () => {
        var inst = OG.AdMgr;
        // With the last refresh at 12:00:00 this is skipped until 12:00:30.
        Debug.LogFormat("OGAdMgr RefreshBannerIfLongerThan :: Ignore(DateTime.Now {0} , next show time {1}).", DateTime.Now, inst.m_lastRefreshBannerDT.AddSeconds(30));
        inst.RefreshBannerIfLongerThan(30);
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorShowInterstitial = () => {
        // Skips every gate and does not record the interstitial timing id.
        OG.AdMgr.m_admob.ShowInterstitial();
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorShowInterstitialIfConditionsAndTimingOk = () => {
        // Prints the gate values before trying the gated show.
        OG.AdMgr.ShowInterstitialIfConditionsAndTimingOkLog();
        OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk();
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorLoadInterstitial = () => {
        OG.AdMgr.LoadInterstitial();
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorShowVideo = () => {
        OG.AdMgr.ShowVideo();
    };

    private static OGBackdoorPanelScript.OnClickEvent _BackdoorLoadVideo = () => {
        OG.AdMgr.LoadVideo();
    };

    /// <summary>
    /// Packs a native callback into JSON so both native entry points share the single string
    /// dispatcher.
    /// </summary>
    private void AdDelegate(string adName, string methodName, string detail)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("adName", adName);
        dic.Add("methodName", methodName);
        dic.Add("detail", detail);
        this.AdDelegate(Json.Serialize(dic));
    }

    /// <summary>
    /// The AdMob-specific buttons depend on the state at the time of this call, so calling it
    /// before Init, or in the editor, leaves them out.
    /// </summary>
    public void _RegisterBackdoor()
    {
        OG.Backdoor.AddTitle("[ OGAdMgr ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", _BackdoorEnableLogs);
        OG.Backdoor.AddButton("Print Info", _BackdoorPrintInfo);

        // Banner
        OG.Backdoor.AddButton("Show Banner (無條件)", _BackdoorShowBanner);
        OG.Backdoor.AddButton("ShowBannerIfConditionsAndTimingOk", _BackdoorShowBannerIfConditionsAndTimingOk);
        // The method group is bound to the instance OG.AdMgr returns at registration.
        OG.Backdoor.AddButton("Hide Banner", OG.AdMgr.HideBanner);
        OG.Backdoor.AddButton("Refresh Banner", _BackdoorRefreshBanner);
        OG.Backdoor.AddButton("Refresh Banner (30)", _BackdoorRefreshBannerUseTime);
        OG.Backdoor.AddSpacing();

        // Interstitial
        OG.Backdoor.AddButton("Show Interstitial (無條件)", _BackdoorShowInterstitial);
        OG.Backdoor.AddButton("Show Interstitial (Conditions & Timed)", _BackdoorShowInterstitialIfConditionsAndTimingOk);
        OG.Backdoor.AddButton("Load Interstitial", OG.AdMgr.LoadInterstitial);
        OG.Backdoor.AddSpacing();

        // Video
        OG.Backdoor.AddButton("Show Video", _BackdoorShowVideo);
        OG.Backdoor.AddButton("Load Video", _BackdoorLoadVideo);
        OG.Backdoor.AddSpacing();

        // These conditions are read only once, at registration.
        if (m_admob != null && m_admob.EnableAd == true && OGKey.EnableOGAdMgr == true)
        {
            OG.Backdoor.AddButton("Show Banner Admob", () => { m_admob.ShowBanner(); });
        }

        if (m_admob != null && m_admob.EnableAd == true && OGKey.EnableOGAdMgr == true)
        {
            OG.Backdoor.AddButton("Show Rectangle Admob", () => { m_admob.ShowRectangle(); });
        }

        if (m_admob != null && m_admob.EnableAd == true)
        {
            OG.Backdoor.AddButton("Show Interstitial Admob", () => { m_admob.ShowInterstitial(); });
        }

        if (m_admob != null && m_admob.EnableAd == true && OGKey.EnableOGAdMgr == true)
        {
            OG.Backdoor.AddButton("Load Unity Video (admob)", () => { OGAdAdmobTest.LoadUnityVideo(); });
            OG.Backdoor.AddButton("Load Chartboost Video (admob)", () => { OGAdAdmobTest.LoadChartboostVideo(); });
            OG.Backdoor.AddButton("Show Video", () => { m_admob.ShowVideo(); });
        }

        OG.Backdoor.AddSpacing();
    }

    // Custom Native (iOS)
    public void __AdmobAdDelegate(string methodName, string detail = "")
    {
        // The adName is the component's own name, so the adName-matching branches in AdDelegate
        // apply to these callbacks.
        AdDelegate(m_admob.AdName, methodName, detail);
    }

    /// <summary>
    /// The fixed name "OGAdUnity" never equals the component's AdName, so branches that compare
    /// adName do nothing for these callbacks.
    /// </summary>
    public void __UnityDelegate(string methodName, string detail = "") { AdDelegate("OGAdUnity", methodName, detail); }
}

/*
 * Wraps Unity Ads rewarded video for the shared ad manager. Outside the editor, Init sets debug
 * mode from OGKey and initializes Advertisement with AppId. HasVideo and ShowVideo need
 * initialization, a non-editor run and a ready "rewardedVideo" placement. HandleShowResult reports
 * each show outcome to OG.AdMgr as an event-name string.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class OGAdUnity : OGAdBase
{
    public OGAdUnity() : base() {}
    
    public string AppId 
    {
        get {
            string appId = "";
            appId = OGKey.OGAdUnityAndroidVideoId;
            return appId;
        }
    }
    
    public override void Init() {
        if (m_isInit) return;    
        // The flag is set even in the editor, so later calls pass the init check and then stop at
        // their own editor checks.
        m_isInit = true;

        if(Application.isEditor) return;
        Advertisement.debugMode = OGKey.IsDevMode;
        
        Advertisement.Initialize(AppId, false);
    }
    
    public override bool HasVideo {
        get 
        {
            if (false == m_isInit) return false;
            if (Application.isEditor) {
                return false; 
            }
            return Advertisement.IsReady("rewardedVideo");
        }
    }
    
    public override void ShowVideo() 
    {
        if (false == m_isInit) return;
        if (Application.isEditor) return; 
        if (false == Advertisement.IsReady("rewardedVideo")) return;
         var options = new ShowOptions {
             resultCallback = HandleShowResult
         };
         Advertisement.Show ("rewardedVideo", options); 

        // Sent as soon as Show is requested, before HandleShowResult reports the outcome and the
        // close.
        OG.AdMgr.__UnityDelegate("OnVideoAdOpened");
    }

    private void HandleShowResult (ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                OG.AdMgr.__UnityDelegate("OnVideoAdCompleteWithReward");
                break;
            case ShowResult.Skipped:
                OG.AdMgr.__UnityDelegate("OnVideoAd Skipped");
                break;
            case ShowResult.Failed:
                OG.AdMgr.__UnityDelegate("OnVideoAd Failed");
                break;
        }        
        OG.AdMgr.__UnityDelegate("OnVideoAdClosed");
    }
    
}

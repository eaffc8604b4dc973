/*
 * Passes Chartboost calls to a native Android object. Init serializes the app id and signature
 * into a JSON dictionary and sends it through Jni. Jni drops every call until initialization.
 * Outside the editor, app pause and resume and each Escape key release are forwarded as named
 * native calls.
 */
using UnityEngine;

public class OGAdChartboost : OGAdBase
{
    public OGAdChartboost() : base() {}

    public string AppId { get { return OGKey.ChartboostAndroidAppId; } }
    public string Signature { get { return OGKey.ChartboostAndroidSignature; } } 

    public override void Init()
    {
        if (m_isInit) return;    
        // Set before the Jni call because Jni ignores calls while m_isInit is false, so a second
        // Init does nothing.
        m_isInit = true;
        var dic = new System.Collections.Generic.Dictionary<string, string>() {
            {"appId", AppId},
            {"signature", Signature},
        };
        Jni("Init", OGAdMgr_MiniJSON.Json.Serialize(dic));
    }

    protected override void Jni(string methodName, string jsonParams = "\n{}")
    {
        if (false == m_isInit) return;
        Jo.Call(methodName, jsonParams);
    }
    
    protected override T Jni<T>(string methodName, string jsonParams = "\n{}")
    {
        // Only bool results are fetched natively. Before Init, a bool request returns false
        // without calling Jo.
        if (typeof(T) == typeof(bool))
        {
            if (false == m_isInit) return (T)(object)false;
            return (T)(object)Jo.Call<bool>(methodName, jsonParams);
        }

        return (T)(object)null;
    }
    #region low-level

    void Update() 
    {
        if(Input.GetKeyUp(KeyCode.Escape)) {
            if( OnBackPressed()) return;
        } 
    }
    
    public void _OnApplicationPause(bool pauseStatus) {
        if (false == Application.isEditor && m_isInit)
        {
            if(pauseStatus) Jni("OnPause");
            else Jni("OnResume");
        }
    }
    
    bool OnBackPressed() {
        var result = false;
        if (false == Application.isEditor && m_isInit)
        {
            result = Jni<bool>("OnBackPressed");
        }
        return result;
    }
    #endregion
}

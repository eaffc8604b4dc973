using UnityEngine;

/// <summary>
/// One screen of the game, loaded by SceneMgr from Prefabs/Scenes/&lt;ClassName&gt;. Its view is
/// m_canvas; SetViewActive shows or hides it and tells the screen through OnViewEnable and
/// OnViewDisable.
/// </summary>
public abstract class BaseScene : MonoBehaviour
{
    public GameObject m_canvas;

    /// <summary>
    /// Kept screens stay loaded when closed (SceneMgr only hides them). The prefab sets it.
    /// </summary>
    public bool isKeepInScene = false;

    public bool IsKeepInscene()
    {
        return isKeepInScene;
    }

    /// <summary>
    /// Acts only on a change: SceneMgr closes every screen when it goes to another, hidden ones
    /// too, and those must not run OnViewDisable (Resume, DisableBlur) again. The canvas is set
    /// first, so OnViewEnable finds its view active.
    /// </summary>
    public void SetViewActive(bool isActive)
    {
        if (m_canvas.activeSelf == isActive)
        {
            return;
        }

        m_canvas.SetActive(isActive);
        if (isActive)
        {
            OnViewEnable();
        }
        else
        {
            OnViewDisable();
        }
    }

    protected abstract void OnViewEnable();

    protected abstract void OnViewDisable();

    /// <summary>
    /// The device's back key, routed by GameMgr to the screen on top.
    /// </summary>
    public virtual void OnBackBtnClick()
    {
    }

    public virtual void Init()
    {
    }

    protected static readonly Scenes scenes = new Scenes();

    /// <summary>
    /// The screens other screens talk to.
    /// </summary>
    public class Scenes
    {
        public SolutionScene Solution { get { return GM.SceneMgr.GetScene<SolutionScene>(); } }
        public StageScene Stage { get { return GM.SceneMgr.GetScene<StageScene>(); } }
        public MenuScene Menu { get { return GM.SceneMgr.GetScene<MenuScene>(); } }
    }

    #region shortcuts
    // Named as their types, so GameMgr.Pause() and GameDb.instance both bind (a member named as its
    // type may be used as either). Static, since static methods of screens use them too.
    protected static GameMgr GameMgr { get { return GM.GameMgr; } }
    protected static SceneMgr SceneMgr { get { return GM.SceneMgr; } }
    protected static StageData StageData { get { return GM.StageData; } }
    protected static OGDatastore Datastore { get { return OG.Datastore; } }
    protected static GameDb GameDb { get { return OG.Datastore.GameDb; } }
    protected static OGRemote Remote { get { return OG.Remote; } }
    protected static RemoteConfig Config { get { return OG.Remote.Config; } }
    protected static OGNativeHelper NativeHelper { get { return OG.NativeHelper; } }
    protected static OGAdMgr AdMgr { get { return OG.AdMgr; } }
    protected static OGFacebook Facebook { get { return OG.Facebook; } }
    protected static OGAnalyticServerDmz AnalyticsDmz { get { return OG.AnalyticsDmz; } }
    protected static OGEngineDmz EngineDmz { get { return OG.EngineDmz; } }
    protected static OGPromotion Promotion { get { return OG.Promotion; } }
    protected static OGGeoip Geoip { get { return OG.Geoip; } }
    #endregion
}

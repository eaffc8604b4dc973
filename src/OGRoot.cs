/*
 * On Awake, starts the engine plugins, then EngineDmz, then the scene's GameMgr, in that order.
 */
using UnityEngine;

public class OGRoot : MonoBehaviour
{
    #region main methods
    void Awake()
    {
        OG.Engine.InitPlugins();

        OG.EngineDmz.Init();

        FindObjectOfType<GameMgr>().Init();
    }
    #endregion
}

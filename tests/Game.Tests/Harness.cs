using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Tests
{
    /// <summary>
    /// Boots the game as host/ does and acts as a player. Each Boot starts from a fresh data
    /// folder. OG's services are process-wide (Singleton objects under "MiriRa" and OG's static
    /// fields) and are never destroyed: a second Boot destroys only the previous boot's scene
    /// objects, and OGRoot starts the plug-ins again, which reload from the new folder.
    /// </summary>
    public static class Harness
    {
        /// <summary>The data folder (Application.persistentDataPath) of the current boot.</summary>
        public static string DataDir { get; private set; }

        private static readonly List<GameObject> s_sceneObjects = new List<GameObject>();

        /// <summary>
        /// The main scene's root objects in a fresh data folder (or in dataDir, to start again on
        /// what an earlier boot saved), then one frame. OGRoot's Awake starts the plug-ins and
        /// GameMgr.Init opens Home.
        /// </summary>
        public static void Boot(string dataDir = null)
        {
            foreach (GameObject sceneObject in s_sceneObjects)
            {
                if (sceneObject != null) UnityEngine.Object.Destroy(sceneObject);
            }
            s_sceneObjects.Clear();
            RunFrames(1);

            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);

            ShapePrefabs();
            Input.SetKeyUp(KeyCode.Escape, false);
            Input.acceleration = Vector3.zero;
            Input.touches = null;
            Input.mousePosition = Vector3.zero;
            OGNativeHelper.NextAlertButton = 0;
            OGNativeHelper.NextKeyboardText = "";

            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<Blur>();
            s_sceneObjects.Add(camera);

            GameObject gameMgr = new GameObject("GameMgr");
            gameMgr.AddComponent<GameMgr>();
            gameMgr.AddComponent<SceneMgr>();
            s_sceneObjects.Add(gameMgr);

            GameObject ogRoot = new GameObject("OGRoot");
            s_sceneObjects.Add(ogRoot);
            ogRoot.AddComponent<OGRoot>();

            RunFrames(1);
        }

        /// <summary>
        /// Blank prefabs put every Inspector reference straight under its screen. The stage screen
        /// shows and hides the bonus reminder and the banner background by their parent group
        /// (StageScene: BonusRemindGiftGroup.transform.parent, BannerBgImage.transform.parent), so
        /// each gets its own group, as in the prefab; else hiding them hides the whole screen.
        /// </summary>
        private static void ShapePrefabs()
        {
            StageScene stageScene = Resources.Load<GameObject>("Prefabs/Scenes/StageScene").GetComponentInChildren<StageScene>(true);
            Regroup(stageScene.BonusRemindGiftGroup, "Bonus Remind Group");
            Regroup(stageScene.BannerBgImage, "Banner Group");
        }

        private static void Regroup(GameObject placeholder, string groupName)
        {
            Transform parent = placeholder.transform.parent;
            if (parent.name == groupName) return;
            placeholder.transform.SetParent(parent.Find(groupName), false);
        }

        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++) EngineLoop.Frame();
        }

        public static void RunSeconds(float seconds)
        {
            EngineLoop.Run(seconds);
        }

        /// <summary>
        /// The screen on top, as GameMgr routes the back key: the last loaded one shown, not
        /// Presence's talk bubble or the coin counter.
        /// </summary>
        public static BaseScene TopScene
        {
            get { return GM.SceneMgr.FindLastScene(x => x.m_canvas.activeSelf && !(x is PresenceScene) && !(x is TotalCoinScene)); }
        }

        /// <summary>
        /// True when a screen of type T is loaded and shown (never loads one).
        /// </summary>
        public static bool IsShown<T>() where T : BaseScene
        {
            return GM.SceneMgr.FindLastScene(x => x is T && x.m_canvas.activeSelf) != null;
        }

        /// <summary>
        /// A loaded screen (SceneMgr loads it, hidden, if it is not).
        /// </summary>
        public static T Scene<T>() where T : BaseScene
        {
            return GM.SceneMgr.GetScene<T>();
        }

        /// <summary>
        /// The device's back key: up for one frame.
        /// </summary>
        public static void PressBack()
        {
            Input.SetKeyUp(KeyCode.Escape, true);
            RunFrames(1);
            ShapePrefabs();
            Input.SetKeyUp(KeyCode.Escape, false);
        }

        /// <summary>
        /// Pointer data for a handler a prefab would wire to an event trigger.
        /// </summary>
        public static PointerEventData Pointer(Vector2 screenPosition, GameObject target = null)
        {
            return new PointerEventData(null)
            {
                position = screenPosition,
                pressPosition = screenPosition,
                pointerPress = target,
                pointerDrag = target,
                pointerEnter = target
            };
        }

        /// <summary>
        /// Home's Play, after Home's entrance, through to the stage screen.
        /// </summary>
        public static void PlayFromHome()
        {
            RunSeconds(2.5f);
            Scene<HomeScene>().OnPlayButtonClicked();
            RunSeconds(1.5f);
        }
    }
}

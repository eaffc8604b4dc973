using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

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

            Input.SetKeyUp(KeyCode.Escape, false);
            Input.acceleration = Vector3.zero;
            Input.touches = null;
            Input.mousePosition = Vector3.zero;
            OGNativeHelper.NextAlertButton = 0;
            OGNativeHelper.NextKeyboardText = "";

            s_sceneObjects.AddRange(Program.CreateMainScene());

            RunFrames(1);
        }

        /// <summary>
        /// A start on a save an earlier start left: a fresh boot, edit on its GameDb, the save
        /// written, and a second boot on that data folder.
        /// </summary>
        public static void BootOnSave(Action<GameDb> edit)
        {
            Boot();
            edit(OG.Datastore.GameDb);
            OG.Datastore.SaveGameDbToDiskImmediately();
            Boot(DataDir);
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
        /// Runs frames until done() holds, for at most maxSeconds of game time, and asserts it held.
        /// done() is asked once before the first frame and once after each.
        /// </summary>
        public static void RunUntil(Func<bool> done, float maxSeconds = 10f)
        {
            bool isDone = done();
            for (int frame = 0; !isDone && frame < maxSeconds / EngineLoop.Step; frame++)
            {
                RunFrames(1);
                isDone = done();
            }
            Assert.True(isDone, "not done within " + maxSeconds + " s");
        }

        /// <summary>
        /// The screen on top, as GameMgr routes the back key.
        /// </summary>
        public static BaseScene TopScene
        {
            get { return GM.GameMgr.TopScene; }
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
        /// A drag event: the pointer at screenPosition, moved by delta since the last event.
        /// </summary>
        public static PointerEventData Drag(Vector2 screenPosition, Vector2 delta, GameObject target = null)
        {
            PointerEventData data = Pointer(screenPosition, target);
            data.delta = delta;
            return data;
        }

        /// <summary>
        /// Where an object of the canvas stands on the screen.
        /// </summary>
        public static Vector2 ScreenPoint(Transform transform)
        {
            return RectTransformUtility.WorldToScreenPoint(null, transform.position);
        }

        /// <summary>
        /// The device held at this acceleration for a while, then laid flat again.
        /// </summary>
        public static void Tilt(Vector3 acceleration, float seconds)
        {
            Input.acceleration = acceleration;
            RunSeconds(seconds);
            Input.acceleration = Vector3.zero;
        }

        /// <summary>
        /// The button "Button n" under parent, labelled n as in the prefab.
        /// </summary>
        public static GameObject NumberButton(Transform parent, int number)
        {
            GameObject button = parent.Find("Button " + number).gameObject;
            button.GetComponentInChildren<Text>().text = number.ToString();
            return button;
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

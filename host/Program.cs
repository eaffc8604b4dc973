// The start: does what Unity does for the game and no more. It points the data folder
// (Application.persistentDataPath) at GAME_DATA_DIR, ./save under the current folder unless set,
// creates the root objects of the game's main scene, runs frames for the seconds given
// (default 10), then leaves the app as a player does (OnApplicationPause), and prints the log
// (Debug.Log goes to standard output).
// Usage: dotnet run --project host -- [seconds]
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;

        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Directory.GetCurrentDirectory(), "save"));
        }
        Debug.Log("[Host] Data folder: " + Application.persistentDataPath);

        CreateMainScene();

        // The plug-ins OGRoot started, as they stand under the persistent root.
        var started = new System.Collections.Generic.List<string>();
        foreach (Transform plugin in GameObject.Find("Singletons").transform) started.Add(plugin.name.TrimStart('~'));
        Debug.Log("[Host] Plug-ins started: " + string.Join(", ", started));

        EngineLoop.Run(seconds);

        // As the device does when the player leaves the app: the game saves what it holds.
        Debug.Log(string.Format("[Host] Ran {0} s; leaving the app.", seconds));
        EngineLoop.SendApplicationPause(true);
        return 0;
    }

    /// <summary>
    /// The main scene, in the order its objects wake: the camera, the object holding GameMgr and
    /// SceneMgr (the screens load under it), then OGRoot, whose Awake starts the plug-ins and
    /// finds GameMgr to start the game. Returns the root objects.
    /// </summary>
    public static GameObject[] CreateMainScene()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Blur>();

        GameObject gameMgr = new GameObject("GameMgr");
        gameMgr.AddComponent<GameMgr>();
        gameMgr.AddComponent<SceneMgr>();

        GameObject ogRoot = new GameObject("OGRoot");
        ogRoot.AddComponent<OGRoot>();

        return new[] { camera, gameMgr, ogRoot };
    }
}

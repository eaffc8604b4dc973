// Stand-in for Unity's Application (and RuntimePlatform, NetworkReachability), written for this project.
// The device is a phone (Android by default), not the editor. Stand-in state: persistentDataPath is read from the
// environment variable GAME_DATA_DIR on every call (default ~/.game-data), and platform from
// GAME_PLATFORM (IPhonePlayer makes the device an iPhone; unset or Android keeps Android).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;
        public static RuntimePlatform platform =>
            Environment.GetEnvironmentVariable("GAME_PLATFORM") == "IPhonePlayer" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => Debug.Log("Application.Quit");
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}

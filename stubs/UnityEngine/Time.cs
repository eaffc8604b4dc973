// Stand-in for Unity's Time, written for this project: a virtual clock advanced only by EngineLoop
// (fixed steps of 1/60 s); realtimeSinceStartup is the same virtual time.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)EngineLoop.now;
        public static float deltaTime => EngineLoop.Step;
        public static float realtimeSinceStartup => (float)EngineLoop.now;
    }
}

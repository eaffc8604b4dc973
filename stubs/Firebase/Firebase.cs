// Stand-in for the Firebase Unity SDK (app and analytics), written for this project: dependencies report Available, analytics calls are dropped.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public sealed class FirebaseApp
    {
        /// <summary>
        /// This stub always gives Available at once; the SDK checks Google Play services and can
        /// report other statuses.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void SetCurrentScreen(string screenName, string screenClass) { }
        public static void SetUserId(string userId) { }
        public static void SetUserProperty(string name, string property) { }
        public static void LogEvent(string name) { }
        public static void LogEvent(string name, string parameterName, string parameterValue) { }
        public static void LogEvent(string name, string parameterName, int parameterValue) { }
        public static void LogEvent(string name, string parameterName, double parameterValue) { }
    }
}

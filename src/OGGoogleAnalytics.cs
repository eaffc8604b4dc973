/*
 * Wraps Firebase Analytics behind a dependency check. Init runs only when both OGKey switches are
 * on; it asks Firebase to check and fix its dependencies and stores the result in
 * dependencyStatus. When that status is Available, Init turns collection on, runs country
 * detection if OG.Geoip is enabled, and logs App_First_Open with the first-active date from
 * OG.Stats. Each public logging and user method returns early with a debug message until the
 * status is Available, so calls made before the async check finishes are dropped, not queued.
 */
using System;
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class OGGoogleAnalytics : Singleton<OGGoogleAnalytics>, IOGGoogleAnalytics
{
	public bool LogEnabled = true;
	/// <summary>
	/// Starts as UnavailableOther so the guarded methods forward nothing until Init's continuation
	/// writes the real status; if either OGKey flag is off, it stays this way.
	/// </summary>
	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
	public void Init()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGGoogleAnalytics == false) 
			return;
		// The lambda runs once the dependency check completes, so task.Result is read from a
		// finished task and Init itself returns without waiting.
		FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
			dependencyStatus = task.Result;
			if (dependencyStatus == DependencyStatus.Available) {
				if (LogEnabled)
					Debug.Log("Enabling data collection.");
				FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
				if(OG.Geoip.enabled)
					OG.Geoip.DetectCountry();
				if (LogEnabled) {
					Debug.Log("First App Open");
				}
				FirebaseAnalytics.LogEvent("App_First_Open", "DateTime", OG.Stats.db.dateTimeFirstActive.ToLongDateString());
			} else {
				Debug.LogError(
					"Could not resolve all Firebase dependencies: " + dependencyStatus);
			}
		});
	}

	public void SetAnalyticsEnable(bool isEnable)
	{
		if (dependencyStatus != DependencyStatus.Available) {
			if (LogEnabled)
				Debug.Log ("Dependency status is not available");
			return;
		}
		FirebaseAnalytics.SetAnalyticsCollectionEnabled (isEnable);
	}

	public void LogScreen(string currentScreenName, string currentClassName)
	{
		if (dependencyStatus != DependencyStatus.Available) {
			if (LogEnabled)
				Debug.Log ("Dependency status is not available");
			return;
		}
		FirebaseAnalytics.SetCurrentScreen (currentScreenName, currentClassName);
	}

	public void SetUserId(string userId)
	{
		if (dependencyStatus != DependencyStatus.Available) {
			if (LogEnabled)
				Debug.Log ("Dependency status is not available");
			return;
		}
		FirebaseAnalytics.SetUserId (userId);
	}

	public void SetUserProperty(string propertyName, string propertyValue)
	{
		if (dependencyStatus != DependencyStatus.Available) {
			if (LogEnabled)
				Debug.Log ("Dependency status is not available");
			return;
		}
		FirebaseAnalytics.SetUserProperty (propertyName, propertyValue);
	}

	public void LogEmptyEvent(string eventName)
	{
		if (dependencyStatus != DependencyStatus.Available) {
			if (LogEnabled)
				Debug.Log ("Dependency status is not available");
			return;
		}
		FirebaseAnalytics.LogEvent(eventName);
	}

	public void LogIntParameterEvent(string eventName, string parameterName, int parameterValue)
	{
		if (dependencyStatus != DependencyStatus.Available) {
			if (LogEnabled)
				Debug.Log ("Dependency status is not available");
			return;
		}
		FirebaseAnalytics.LogEvent (eventName, parameterName, parameterValue);
	}

    public void LogFloatParameterEvent(string eventName, string parameterName, float parameterValue)
    {
        if (dependencyStatus != DependencyStatus.Available)
        {
            if (LogEnabled)
                Debug.Log("Dependency status is not available");
            return;
        }
        FirebaseAnalytics.LogEvent(eventName, parameterName, parameterValue);
    }

    /// <summary>
    /// Prefixes the name with Once_ and appends the label; category is not used. Example:
    /// uniqueString "lvl" and label "Win" give event "Once_lvl_Win", with action as the parameter
    /// name.
    /// </summary>
    public void BasicEventOnlyOnce(string uniqueString, string category, string action, string label, float value)
    {
        LogFloatParameterEvent("Once_" + uniqueString + "_" + label, action, value);
    }

    /// <summary>
    /// The event name joins category and label with no separator, e.g. "Shop" and "Buy" give
    /// "ShopBuy"; action becomes the parameter name and value its float.
    /// </summary>
    public void BasicEvent(string category, string action, string label, float value)
    {
        LogFloatParameterEvent(category + label, action, value);
    }

    public void BasicEventSplitNTimes(string category, string action, string label, float value)
    {
        LogFloatParameterEvent("Split_" + category + label, action, value);
    }

    /// <summary>
    /// These backdoor buttons call FirebaseAnalytics directly, without the dependencyStatus check
    /// the public methods apply.
    /// </summary>
    public void _RegisterBackdoor()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGGoogleAnalytics == false) 
			return;
		OG.Backdoor.AddButton("Enable/Disable Logs", () => {
			LogEnabled = !LogEnabled;
		});

		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddTitle("[ OGGoogleAnalytics ]");
		OG.Backdoor.AddButton("Log Empty Event", () => {
			FirebaseAnalytics.LogEvent ("Backdoor Test");
		});

		OG.Backdoor.AddButton("Set user ID", () => {
			// Null or empty keyboard input is ignored, so the user ID changes only when text was
			// entered.
			OG.NativeHelper.OpenKeyboard ("Enter user ID", (text) => {
				if (!string.IsNullOrEmpty(text))
				{
					FirebaseAnalytics.SetUserId(text);
				}
			});
		});

		OG.Backdoor.AddButton("Set user Property", () => {
			FirebaseAnalytics.SetUserProperty("favorite_food", "rentelor");
		});
	}
}

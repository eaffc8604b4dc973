using System.Collections;
using UnityEngine;

/// <summary>
/// STAND-IN for the native helper plug-in (the device's alert view, keyboard, app store, app
/// detection and share sheet). No native side exists here: each call is logged, and an alert or
/// keyboard is answered on the next frame, through its callback, with what the device's user would
/// give. Host and tests set that beforehand, as they set Input:
///   OGNativeHelper.NextAlertButton  - index of the button pressed: 0 = the cancel (first) button,
///                                     1 = the other button. Default 0. An alert with one button
///                                     is always answered 0.
///   OGNativeHelper.NextKeyboardText - the text typed before closing the keyboard. Default "".
/// Both stay as set until changed. No app is installed (DetectApp is false); the store, when
/// opened, is closed again on the next frame (onAppStoreCloseDelegate).
/// </summary>
public class OGNativeHelper : Singleton<OGNativeHelper>, IOGNativeHelper
{
	/// <summary>Stand-in only: the alert button the user presses (0 cancel, 1 other).</summary>
	public static int NextAlertButton = 0;

	/// <summary>Stand-in only: the text the user enters in the keyboard.</summary>
	public static string NextKeyboardText = "";

	private bool m_logEnabled = false;
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	public OnAppStoreCloseDelegate onAppStoreCloseDelegate { get; set; }

	public void Init()
	{
		if (m_logEnabled) Debug.Log("[OGNativeHelper] Init (stand-in)");
	}

	#region alert

	public void ShowAlert(string title, string msg, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate = null)
	{
		Debug.LogFormat("[OGNativeHelper] Alert [ {0} ] {1} ( {2} )", title, msg, otherButtonTitle);
		StartCoroutine(AnswerAlert(onAlertDismissedDelegate, 0));
	}

	public void ShowAlert(string title, string msg, string cancelButtonTitle, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
	{
		Debug.LogFormat("[OGNativeHelper] Alert [ {0} ] {1} ( {2} | {3} )", title, msg, cancelButtonTitle, otherButtonTitle);
		StartCoroutine(AnswerAlert(onAlertDismissedDelegate, NextAlertButton));
	}

	private IEnumerator AnswerAlert(OnAlertDismissedDelegate onAlertDismissedDelegate, int buttonIndex)
	{
		yield return null;
		Debug.LogFormat("[OGNativeHelper] Alert dismissed with button {0}", buttonIndex);
		if (onAlertDismissedDelegate != null) onAlertDismissedDelegate(buttonIndex);
	}

	#endregion

	#region keyboard

	public void OpenKeyboard(string text, OnKeyboardDoneEvent onKeyboardDoneEvent, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
	{
		Debug.LogFormat("[OGNativeHelper] Keyboard opened with [ {0} ]", text);
		StartCoroutine(AnswerKeyboard(onKeyboardDoneEvent, NextKeyboardText ?? ""));
	}

	private IEnumerator AnswerKeyboard(OnKeyboardDoneEvent onKeyboardDoneEvent, string text)
	{
		yield return null;
		Debug.LogFormat("[OGNativeHelper] Keyboard done with [ {0} ]", text);
		if (onKeyboardDoneEvent != null) onKeyboardDoneEvent(text);
	}

	#endregion

	#region apps

	public void OpenDeviceAppStore(string appleAppId, string androidPackageName)
	{
		Debug.LogFormat("[OGNativeHelper] Open app store [ {0} | {1} ]", appleAppId, androidPackageName);
		StartCoroutine(CloseAppStore());
	}

	private IEnumerator CloseAppStore()
	{
		yield return null;
		if (onAppStoreCloseDelegate != null) onAppStoreCloseDelegate();
	}

	public bool DetectApp(string iOSDeepLink, string androidPackageName)
	{
		return false;
	}

	public void OpenApp(string iOSDeepLink, string androidPackageName)
	{
		Debug.LogFormat("[OGNativeHelper] Open app [ {0} | {1} ]", iOSDeepLink, androidPackageName);
	}

	/// <summary>
	/// There is no iCloud on an Android device: nothing is excluded.
	/// </summary>
	public bool ExcludeFilePathFromICloudBackup(string filePath)
	{
		return false;
	}

	#endregion

	#region share

	public void TakeScreenshot() { }

	public void ShareWithLastScreenshot(string msg, string link) { }

	public void TakeScreenshotAndShare(string msg, string link) { }

	public void ShareCustomImage(string msg, string link, string photoFilename) { }

	#endregion

	public void _RegisterBackdoor()
	{
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
	}
}

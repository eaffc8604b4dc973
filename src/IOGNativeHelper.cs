using UnityEngine;

/// <summary>
/// Receives the index of the button the player used to respond to the alert.
/// </summary>
public delegate void OnAlertDismissedDelegate(int buttonIndex);
/// <summary>
/// Callback for when the store view closes; it takes no arguments.
/// </summary>
public delegate void OnAppStoreCloseDelegate();
/// <summary>
/// Receives the text when the native keyboard opened by OpenKeyboard is closed.
/// </summary>
public delegate void OnKeyboardDoneEvent(string text);

/// <summary>
/// The collection of Native Helper API.
/// </summary>
public interface IOGNativeHelper {

	/// ShowAlert
	//-------------------------------------------------------------------
	/// <summary>
	/// Activates the native alert view. Buttons are available to trigger different responses to the alert from the player.
	/// </summary>
	/// <param name="title">Title of Alert, if not set, will use game name</param>
	/// <param name="msg">Alert's content.</param>
	/// <param name="otherButtonTitle">Button label for alert view button.</param>
	/// <param name="onAlertDismissedDelegate">The Callback when User responded the alert.</param>
	void ShowAlert(string title, string msg, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate);

	/// <summary>
	/// Activates the native alert view. Buttons are available to trigger different responses to the alert from the player.
	/// </summary>
	/// <param name="title">Title of Alert, if not set, will use game name</param>
	/// <param name="msg">Alert's content.</param>
	/// <param name="cancelButtonTitle">Button label for alert view button.</param>
	/// <param name="otherButtonTitle">Button label for other alert view button.</param>
	/// <param name="onAlertDismissedDelegate">The Callback when User responded the alert.</param>
	void ShowAlert(string title, string msg, string cancelButtonTitle, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate);

	/// OpenDeviceAppStore
	//-------------------------------------------------------------------
	/// <summary>
	/// Opens the App Store or Google Play to the app's main developer page or the current one if you specify an appleAppId and/or androidMarketId.
	/// </summary>
	/// <param name="appleAppId">e.g. "355608833"</param>
	/// <param name="androidPackageName">Android package name e.g. com.example.game</param>
	void OpenDeviceAppStore(string appleAppId, string androidPackageName);

	/// DetectApp
	//-------------------------------------------------------------------
	/// <summary>
	/// This is used for detecting if an external app has already installed on the current device.
	/// </summary>
	/// <param name="iOSDeepLink">e.g. "parentMatch://"</param>
	/// <param name="androidPackageName">e.g. "com.parentMatch"</param>
	/// <returns>'true' if app exists, 'false' otherwise.</returns>
	bool DetectApp(string iOSDeepLink, string androidPackageName);

	/// OpenApp
	//-------------------------------------------------------------------
	/// <summary>
	/// Open an external app on the current device if app exists on device.
	/// </summary>
	/// <param name="iOSDeepLink">e.g. "parentMatch://"</param>
	/// <param name="androidPackageName">e.g. "com.parentMatch"</param>
	void OpenApp(string iOSDeepLink, string androidPackageName);

	/// ExcludeFilePathFromICloudBackup
	//-------------------------------------------------------------------
	/// <summary>
	/// Only applicable for iOS for preventing iCloud delete backup.
	/// Can be used for preventing iTunes backup when user sync their iPhone with PC
	/// </summary>
	/// <param name="filePath">File path.</param>
	/// <returns>true if exclusion is set, false if failed. (Android always returns false)</returns>
	bool ExcludeFilePathFromICloudBackup(string filePath);

      /// OpenKeyboard
      //-------------------------------------------------------------------
      /// <summary>
      /// Open the native keyboard.
      /// </summary>
      /// <param name="text">The default text.</param>
   /// <param name="onKeyboardDoneEvent">The callback when native keyboard is closed.</param>
   /// <param name="textPlaceholder">The text placeholder.</param>
      void OpenKeyboard(string text, OnKeyboardDoneEvent onKeyboardDoneEvent, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "");

	/// TakeScreenshot
	//-------------------------------------------------------------------
	/// <summary>
	/// Captures the current screen contents into a Texture (which automatically uploads it to the GPU) plus saves the jpeg/png file,
	/// this can then be used to post to Facebook or shared with other apps, etc. This automatically calls OGNativeHelper.ShareWithLastScreenshot()
	/// once the capture is completed to see the native share view.
	/// </summary>
	void TakeScreenshot();

	/// ShareWithLastScreenshot
	//-------------------------------------------------------------------
	/// <summary>
	/// Use this to display share options including email & facebook, attached with last captured game screenshot if any.
	/// </summary>
	/// <param name="msg">Default message content.</param>
	/// <param name="link">Link inside the message.</param>
	void ShareWithLastScreenshot(string msg, string link);

	/// <summary>
	/// Captures the screen and opens up native share dialog for sharing to other apps (we currently support Email & Facebook)
	/// </summary>
	/// <param name="msg">Message.</param>
	void TakeScreenshotAndShare(string msg, string link);

	/// ShareCustomImage
	//-------------------------------------------------------------------
	/// <summary>
	/// This API should be called when you have specific image for sharing other than last captured screenshot.
	/// can be used for viral purpose, eg. sharing friend cards.
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="link">Link inside the message.</param>
	/// <param name="photoFilename">The photo filename.</param>
	void ShareCustomImage(string msg, string link, string photoFilename);
}

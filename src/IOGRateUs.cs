/// <summary>
/// Asks the player to rate the app (with or without a coin reward) and for feedback.
/// </summary>
public interface IOGRateUs {

	bool LogEnabled { get; set; }

	void Init(string sku, string appleAppId, string androidPackageName, string serverApiPath, int maxNumOfFeedbackPrompt);

	void ShowAlertToFeedback();

	bool ShowIncentRateUsIfConditionsOk();

	bool ShowIncentRateUsIfConditionsAndTimingOk();

	void ShowNonincentRateUs();

	OGRateUs.OnRateUsAlertShownDelegate onRateUsAlertShownDelegate { get; set; }
	OGRateUs.OnRateUsAlertClosedDelegate onRateUsAlertClosedDelegate { get; set; }
	OGRateUs.OnRateUsTutorialClosedDelegate onRateUsTutorialClosedDelegate { get; set; }
}

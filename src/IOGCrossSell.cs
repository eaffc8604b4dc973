public interface IOGCrossSell {

	bool LogEnabled { get; set; }

	void Init(string sku, string priorityKey, string serverApiPath, string environment, int downloadConfigOnlyAfterXHours);

	// will only show full ad if all conditions are fulfilled: config, local data etc.
	bool ShowFullAdIfConditionsOk();

	// will also compare against pre-set timing
	bool ShowFullAdIfConditionsAndTimingOk();

	// permanently disables the full ad function, previously used when sub-games are purchased
	void DisableFullAd();

	/// <summary>
	/// The four callbacks are settable, so callers can react to the popup, the cross and tick
	/// buttons, and app installs.
	/// </summary>
	OGCrossSell.OnAdPopupDelegate onAdPopupDelegate { get; set; }
	OGCrossSell.OnCrossButtonClickedDelegate onCrossButtonClickedDelegate { get; set; }
	OGCrossSell.OnTickButtonClickedDelegate onTickButtonClickedDelegate { get; set; }
	OGCrossSell.OnAppInstalledDelegate onAppInstalledDelegate { get; set; }
}

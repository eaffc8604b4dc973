public interface IOGRemote {

	bool LogEnabled { get; set; }

	void Init(string sku, string serverApiPath);

	/// <summary>
	/// Usage:
	/// if(IOGRemote.Config.some_value == true){
	///		some_code();
	/// }
	/// </summary>
	RemoteConfig Config { get; }

	/// <summary>
	/// This function makes a web call to server and download live config.
	///
	/// Detail Workflow:
	/// 1.  Check data/remote_config.xml file exists, if not then
	///		[new player] then execute the following workflow.
	/// 2.	Check Device Time if player has been using the game before, then use data/remote_config.xml config and stop the workflow
	/// 3.	If data/remote_config.xml file doesn't exists, [1st time player in old game], then
	/// 4.	Make webcall back to OG Server to see if the game has new remote config. ***while the web call is loading, don't pause/freeze anything in game***
	/// 5.	If remote config fails for any reason, use the default config built into the game data/remote_config.xml.
	///
	/// </summary>
	bool DownloadLiveConfigIfNeeded();

	/// <summary>
	/// Settable so callers can react once the config is refreshed, because the download runs
	/// without pausing the game.
	/// </summary>
	OGRemote.OnRemoteConfigRefreshedDelegate onRemoteConfigRefreshedDelegate { get; set; }
}

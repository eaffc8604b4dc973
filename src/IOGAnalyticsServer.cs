public interface IOGAnalyticsServer {

	bool LogEnabled { get; set; }

	void Init();

	OGAnalyticsServerDb Db { get; }

	/// <summary>
	/// Each event carries one labelled integer value; both logging calls take the same three
	/// arguments.
	/// </summary>
	void LogEvent(string eventName, string valueLabel, int value);
	void LogEventOnce(string eventName, string valueLabel, int value);

	/// <summary>
	///  Saves Analytics to disk which is read back in and sent up to DB
	/// </summary>
	void SaveDataToDevice();

	/// <summary>
	/// Sends data in analytics.json to db folder named by device ID
	/// </summary>
	void PostDataToServer();

}

/// <summary>
/// Analytics contract: an enable switch, screen logging, user ID and properties, and events
/// carrying no parameter, one int or one float.
/// </summary>
public interface IOGGoogleAnalytics {

	void SetAnalyticsEnable(bool isEnable);

	void LogScreen(string currentScreenName, string currentClassName);

	void SetUserId(string userId);

	void SetUserProperty(string propertyName, string propertyValue);

	void LogEmptyEvent(string eventName);

	void LogIntParameterEvent(string eventName, string parameterName, int parameterValue);

	void LogFloatParameterEvent(string eventName, string parameterName, float parameterValue);

}

using UnityEngine;

/// <summary>
/// STAND-IN for the OGAnalytics upload server (disabled by OGKey.EnableOGAnalyticsServer): events
/// are accepted and dropped, nothing is saved or posted.
/// </summary>
public class OGAnalyticsServer : Singleton<OGAnalyticsServer>, IOGAnalyticsServer
{
	public bool LogEnabled { get; set; }

	private OGAnalyticsServerDb m_db = new OGAnalyticsServerDb();
	public OGAnalyticsServerDb Db { get { return m_db; } }

	public void Init()
	{
	}

	public void LogEvent(string eventName, string valueLabel, int value)
	{
	}

	public void LogEventOnce(string eventName, string valueLabel, int value)
	{
	}

	public void SaveDataToDevice()
	{
	}

	public void PostDataToServer()
	{
	}

	public void _RegisterBackdoor()
	{
	}
}

/// <summary>
/// The events waiting for upload; nothing is kept by the stand-in.
/// </summary>
public class OGAnalyticsServerDb
{
}

/// <summary>
/// Exposes app time and session time, each in seconds and in minutes, plus delegate properties for
/// every second and every minute.
/// </summary>
public interface IOGStats {

	bool LogEnabled { get; set; }

	void Init();

	OGStatsDb db { get; }

	void PrintStats();

	int AppTimeInSeconds { get; }

	int AppTimeInMinutes { get; }

	int SessionTimeInSeconds { get; }

	int SessionTimeInMinutes { get; }

	OGStats.OnEverySecondDelegate onEverySecondDelegate { get; set; }

	OGStats.OnEveryMinuteDelegate onEveryMinuteDelegate { get; set; }
}

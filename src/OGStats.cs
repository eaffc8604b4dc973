using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Counts the time the app has been running, over all sessions (saved in OGStatsDb) and in this
/// session, on the game clock (Time.time). Ad, cross-sell and rate-us timings read AppTimeInSeconds.
/// </summary>
public class OGStats : Singleton<OGStats>, IOGStats
{
	public delegate void OnEverySecondDelegate(int appTimeInSecond);
	public delegate void OnEveryMinuteDelegate(int appTimeInMinute);

	private bool m_logEnabled = false;
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	private OGStatsDb m_db;
	// app time saved by earlier sessions when this session started
	private int m_appTimeAtSessionStart;
	private float m_sessionStartTime;

	public OGStatsDb db
	{
		get
		{
			if (m_db == null) m_db = OG.Datastore.GetModel<OGStatsDb>();
			return m_db;
		}
	}

	public OnEverySecondDelegate onEverySecondDelegate { get; set; }
	public OnEveryMinuteDelegate onEveryMinuteDelegate { get; set; }

	public int SessionTimeInSeconds { get { return (int)(Time.time - m_sessionStartTime); } }
	public int SessionTimeInMinutes { get { return SessionTimeInSeconds / 60; } }
	public int AppTimeInSeconds { get { return m_appTimeAtSessionStart + SessionTimeInSeconds; } }
	public int AppTimeInMinutes { get { return AppTimeInSeconds / 60; } }

	/// <summary>
	/// Starts a session on the saved app time. A first run records the first-active date.
	/// </summary>
	public void Init()
	{
		m_db = OG.Datastore.GetModel<OGStatsDb>();
		if (m_db.dateTimeFirstActive == DateTime.MinValue)
		{
			m_db.dateTimeFirstActive = DateTime.Now;
			OG.Datastore.SaveModelToDisk<OGStatsDb>();
		}

		m_appTimeAtSessionStart = m_db.appTimeInSeconds;
		m_sessionStartTime = Time.time;

		StopCoroutine("CountTime");
		StartCoroutine("CountTime");

		if (m_logEnabled) PrintStats();
	}

	/// <summary>
	/// Every second of app time: updates the saved count and calls the second delegate; on each
	/// whole minute also calls the minute delegate and writes the count to disk.
	/// </summary>
	private IEnumerator CountTime()
	{
		int lastSecond = AppTimeInSeconds;
		while (true)
		{
			yield return new WaitForSeconds(1f);

			int appTime = AppTimeInSeconds;
			for (int second = lastSecond + 1; second <= appTime; second++)
			{
				m_db.appTimeInSeconds = second;
				if (onEverySecondDelegate != null) onEverySecondDelegate(second);
				if (second % 60 == 0)
				{
					OG.Datastore.SaveModelToDisk<OGStatsDb>();
					if (onEveryMinuteDelegate != null) onEveryMinuteDelegate(second / 60);
				}
			}
			lastSecond = appTime;
		}
	}

	public void PrintStats()
	{
		Debug.LogFormat("[OGStats] First Active [ {0} ] App Time [ {1} s ] Session Time [ {2} s ]", db.dateTimeFirstActive, AppTimeInSeconds, SessionTimeInSeconds);
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus && m_db != null)
		{
			m_db.appTimeInSeconds = AppTimeInSeconds;
			OG.Datastore.SaveModelToDisk<OGStatsDb>();
		}
	}
}

/// <summary>
/// Saved by OGDatastore: total app time over all sessions and the first day the app ran.
/// </summary>
public class OGStatsDb
{
	public int appTimeInSeconds = 0;
	public DateTime dateTimeFirstActive = DateTime.MinValue;
}

using UnityEngine;

/// <summary>
/// STAND-IN for the MaxMind GeoIP country lookup. No lookup is made: the country stays unknown
/// (m_db null) and DetectCountry reports a failed detection through OnCountryDetect on the next
/// frame.
/// </summary>
public class OGGeoip : Singleton<OGGeoip>, IOGGeoip
{
	public GeoipData m_db = null;

	public OnCountryDetect OnCountryDetect { get; set; }

	public void Init(string apiUrl, string userId, string licenseKey)
	{
	}

	// DetectCountry may be called off the main thread (OGGoogleAnalytics' Firebase continuation),
	// so the answer is given from Update.
	private volatile bool m_isDetectPending = false;

	public void DetectCountry()
	{
		m_isDetectPending = true;
	}

	void Update()
	{
		if (!m_isDetectPending) return;
		m_isDetectPending = false;
		if (OnCountryDetect != null) OnCountryDetect(false);
	}

	public void _RegisterBackdoor()
	{
	}
}

/// <summary>
/// The lookup's answer: the country's ISO code, GeoNames id and names.
/// </summary>
public class GeoipData
{
	public Country country;

	public class Country
	{
		public string iso_code;
	}

	public class Names
	{
	}
}

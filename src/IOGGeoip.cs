/// <summary>
/// Country detection contract; the ISO code and geoname ID default to empty strings and the names
/// default to null.
/// </summary>
public delegate void OnCountryDetect(bool isDetectSuccess, string iso_code = "", string geoname_id = "", GeoipData.Names names = null);

interface IOGGeoip {

	void Init(string apiUrl, string userId, string licenseKey);

	void DetectCountry();

	OnCountryDetect OnCountryDetect { get; }

}

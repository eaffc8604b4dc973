using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The cross-sell config downloaded from OGServer (XML): the apps that can be advertised and the
/// priority lists ("key:sku1,sku2", key "*" for every app).
/// </summary>
public class OGCrossSellConfig
{
	public string configSource;
	public int configVersion;
	[XmlArrayItem("csAppConfig")]
	public List<CsAppConfig> appConfigs = new List<CsAppConfig>();
	public List<string> crossPriorities = new List<string>();
}

/// <summary>
/// One advertised app in the config: store ids, deep links for install detection, limits and the
/// full-screen ad images.
/// </summary>
public class CsAppConfig
{
	public string sku;
	public string appTitle;
	public string itunesAppId;
	public string androidPackage;
	public string deepLinkScheme;
	public string deepLinkSchemeIOS9Index;
	public int rotationLimit;
	public string fullAdPortraitUrl;
	public string fullAdPortraitHash;
	public string fullAdLandscapeUrl;
	public string fullAdLandscapeHash;
}

/// <summary>
/// Saved by OGDatastore: what this player has seen and done with each advertised app.
/// </summary>
public class OGCrossSellDb
{
	// raised by OGCrossSell.LoadDb up to AppCrossSellDsVersion; 2 -> 3 moves the clicked-yes list
	// out of PlayerPrefs
	public int dbCrossSellDsVersion;
	[XmlIgnore]
	public int AppCrossSellDsVersion = 3;

	// skus whose ad the player accepted, comma separated
	public string clickedYesStrings = "";
	public bool isDisableFullAd;
	public List<CsAppData> appData = new List<CsAppData>();
}

/// <summary>
/// The saved state of one advertised app.
/// </summary>
public class CsAppData
{
	public string sku;
	public int currentRotationLimit;
	public int impressionCount;
	public int clickCount;
	public CsAppStatus status;
	public string fullAdFilename;
	public string fullAdHash;
}

/// <summary>
/// An advertised app: its saved state and its config.
/// </summary>
public class CsApp
{
	public CsAppData appData;
	public CsAppConfig appConfig;

	public CsApp(CsAppData appData, CsAppConfig appConfig)
	{
		this.appData = appData;
		this.appConfig = appConfig;
	}
}

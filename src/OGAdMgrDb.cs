/// <summary>
/// Saved by OGDatastore: set once the player paid to remove banners and interstitials.
/// </summary>
public class OGAdMgrDb
{
	public bool isDisableBannerAndInterstitial = false;
}

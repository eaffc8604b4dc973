namespace com.rentelor.OGAdAdmob
{
	/// <summary>
	/// Where a banner or rectangle sits on screen; passed to the Java side as an int.
	/// </summary>
	public enum AdPosition
	{
		Bottom,
		Center,
	}

	/// <summary>
	/// The ad events OGAdMgr reports (banner click, interstitial and video show/hide, video
	/// complete).
	/// </summary>
	public delegate void OGAdMgrDelegate();
}

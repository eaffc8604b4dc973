using UnityEngine;

/// <summary>
/// STAND-IN for the store's new-version check: no newer version is ever found, so no upgrade
/// alert is shown.
/// </summary>
public class OGUpgrade : Singleton<OGUpgrade>, IOGUpgrade
{
	public bool LogEnabled { get; set; }

	public void Init()
	{
	}

	public void _RegisterBackdoor()
	{
	}

	public void _OnApplicationPause(bool pauseStatus)
	{
	}
}

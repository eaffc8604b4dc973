using UnityEngine;
using com.rentelor.OGAdAdmob;

/// <summary>
/// One ad network, a component that OGAdMgr adds to a child object named after the network
/// (AdName). The network's plug-in is reached through Jo, the Java object
/// "com.rentelor.ads.&lt;AdName&gt;"; calls go through Jni once Init has run.
/// </summary>
public class OGAdBase : MonoBehaviour
{
	protected bool m_isInit = false;
	private AndroidJavaObject m_jo;

	public string AdName { get; set; }
	public bool EnableAd { get; set; }
	public AdPosition BannerAdPosition { get; set; }
	public AdPosition RectangleAdPosition { get; set; }

	protected AndroidJavaObject Jo
	{
		get
		{
			if (m_jo == null) m_jo = new AndroidJavaObject("com.rentelor.ads." + AdName);
			return m_jo;
		}
	}

	public virtual void Init()
	{
		m_isInit = true;
	}

	protected virtual void Jni(string methodName, string jsonParams = "\n{}")
	{
		if (false == m_isInit) return;
		Jo.Call(methodName, jsonParams);
	}

	protected virtual T Jni<T>(string methodName, string jsonParams = "\n{}")
	{
		if (false == m_isInit) return default(T);
		return Jo.Call<T>(methodName, jsonParams);
	}

	public virtual bool HasVideo { get { return false; } }

	public virtual void ShowVideo()
	{
	}
}

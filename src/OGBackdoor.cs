using UnityEngine;

/// <summary>
/// The developer panel: a knob (shown on the settings screen) opens a panel of titles and buttons
/// that each service adds once the developer is authorised, with a status line. The panel has no
/// art here; OGBackdoorPanelScript keeps what was added. The developer authorisation is not part
/// of this tree, so the panel opens only through _OpenBackdoorWithoutAuthenication
/// (OGKey.OpenBackdoorOnStartup); a knob tap before that is refused.
/// </summary>
public class OGBackdoor : Singleton<OGBackdoor>, IOGBackdoor
{
	public delegate void OnBackdoorAuthorizedDelegate();
	public delegate void OnBackdoorShowDelegate();
	public delegate void OnBackdoorHideDelegate();

	private bool m_logEnabled = false;
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	public OnBackdoorAuthorizedDelegate onBackdoorAuthorizedDelegate { get; set; }
	public OnBackdoorShowDelegate onBackdoorShowDelegate { get; set; }
	public OnBackdoorHideDelegate onBackdoorHideDelegate { get; set; }

	private BackdoorKnobPosition m_knobPosition = BackdoorKnobPosition.TopRight;
	private Color m_knobTextColor = Color.white;
	private bool m_isKnobShown = false;
	private bool m_isAuthorized = false;
	private bool m_isPanelShown = false;
	private string m_remoteConfigVersion = string.Empty;
	private OGBackdoorPanelScript m_panel;

	private OGBackdoorPanelScript Panel
	{
		get
		{
			if (m_panel == null) m_panel = gameObject.AddComponent<OGBackdoorPanelScript>();
			return m_panel;
		}
	}

	#region setup

	public void Init(BackdoorKnobPosition knobPosition = BackdoorKnobPosition.TopRight)
	{
		m_knobPosition = knobPosition;
	}

	public void SetKnobTextColor(Color textColor)
	{
		m_knobTextColor = textColor;
	}

	public void SetRemoteConfigVersion(string configSource, int configVersion)
	{
		m_remoteConfigVersion = configSource + "-v" + configVersion;
	}

	#endregion

	#region panel content

	public void AddButton(string label, OGBackdoorPanelScript.OnClickEvent onClickMethod)
	{
		Panel.AddButton(label, onClickMethod);
	}

	public void AddTitle(string label)
	{
		Panel.AddTitle(label);
	}

	public void AddSpacing()
	{
		Panel.AddSpacing();
	}

	public void SetStatus(string status)
	{
		Panel.SetStatus(status);
		if (m_logEnabled) Debug.Log("[OGBackdoor] " + status);
	}

	#endregion

	#region knob and panel

	public void ShowKnob()
	{
		m_isKnobShown = true;
	}

	public void HideKnob()
	{
		m_isKnobShown = false;
	}

	/// <summary>
	/// The knob's button: opens the panel once the developer is authorised.
	/// </summary>
	public void OnKnobClick()
	{
		if (!m_isKnobShown) return;
		if (!m_isAuthorized)
		{
			Debug.Log("[OGBackdoor] Not authorised.");
			return;
		}
		ShowPanel();
	}

	/// <summary>
	/// The panel's close button.
	/// </summary>
	public void OnCloseClick()
	{
		if (!m_isPanelShown) return;
		m_isPanelShown = false;
		if (onBackdoorHideDelegate != null) onBackdoorHideDelegate();
	}

	public void _OpenBackdoorWithoutAuthenication()
	{
		Authorize();
		ShowPanel();
	}

	private void Authorize()
	{
		if (m_isAuthorized) return;
		m_isAuthorized = true;
		// The services add their titles and buttons here.
		if (onBackdoorAuthorizedDelegate != null) onBackdoorAuthorizedDelegate();
	}

	private void ShowPanel()
	{
		if (m_isPanelShown) return;
		m_isPanelShown = true;
		SetStatus(string.Format("{0} {1} RemoteConfig {2}", OGKey.Sku, OGEngine.EngineVersionString, m_remoteConfigVersion));
		if (onBackdoorShowDelegate != null) onBackdoorShowDelegate();
	}

	#endregion

	public void _RegisterBackdoor()
	{
		AddTitle("[ OGBackdoor ]");
		AddButton("Enable/Disable Logs", delegate
		{
			LogEnabled = !LogEnabled;
			SetStatus("Backdoor Log Enabled = " + LogEnabled);
		});
		AddButton("Close", OnCloseClick);
		AddSpacing();
	}
}

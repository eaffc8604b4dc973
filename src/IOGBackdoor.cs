/*
 * Contract for a hidden backdoor panel reached through an on-screen knob, which can sit at any of
 * six positions along the top or bottom edge. Callers fill the panel with buttons, titles and
 * spacing, and can read its authorize, show and hide delegates.
 */
using UnityEngine;

public enum BackdoorKnobPosition {
	TopRight,
	TopMiddle,
	TopLeft,
	BottomRight,
	BottomMiddle,
	BottomLeft,
}

public interface IOGBackdoor {

	/// <summary>
	/// The knob position is optional and defaults to TopRight.
	/// </summary>
	void Init(BackdoorKnobPosition knobPosition = BackdoorKnobPosition.TopRight);

	void SetKnobTextColor(Color textColor);

	bool LogEnabled { get; set; }

	void AddButton(string label, OGBackdoorPanelScript.OnClickEvent onClickMethod);

	void AddTitle(string label);

	void AddSpacing();

	void ShowKnob();

	void HideKnob();

	OGBackdoor.OnBackdoorAuthorizedDelegate onBackdoorAuthorizedDelegate { get; }
	OGBackdoor.OnBackdoorShowDelegate onBackdoorShowDelegate { get; }
	OGBackdoor.OnBackdoorHideDelegate onBackdoorHideDelegate { get; }

}

public enum OGAnchorX {
	None,
	Center,
	Left,
	Right,
}

public enum OGAnchorY {
	None,
	Center,
	Top,
	Bottom,
}

/// <summary>
/// None is the first value, so an unset field means no positioning.
/// </summary>
public enum OGPositioningTypeEnum {
	None,
	Anchor,
	PercentageSpread,	// deprecated. use 'TextMeshPro augo resize' and 'FitToWidthTextureScript' instead
}

using UnityEngine;

/// <summary>
/// DEFAULT is the base layer; the others follow it in declared order.
/// </summary>
public enum SORTING_LAYER {
	DEFAULT,	// base layer
	UI,
	POPUP,
	NOTIFICATION,
}

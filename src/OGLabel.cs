/*
 * Enumerations choosing a label's font, primary or secondary, and its size, small through large.
 */
using UnityEngine;

public enum LABEL_FONT {
	PRIMARY,
	SECONDARY,
}

public enum LABEL_SIZE {
	SMALL,
	MEDIUM,
	LARGE,
}

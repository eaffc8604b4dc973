/*
 * Lifecycle states of a picture: new, downloading, and available.
 */
using UnityEngine;

public enum PictureStatus {
	New,
	Downloading,
	Available,
}

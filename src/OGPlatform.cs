using UnityEngine;

/// <summary>
/// The platform the game runs on, from Application.platform.
/// </summary>
public static class OGPlatform
{
	public static bool IsAndroid { get { return Application.platform == RuntimePlatform.Android; } }

	public static bool IsIOS { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }
}

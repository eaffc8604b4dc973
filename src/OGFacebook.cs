using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// STAND-IN for the Facebook SDK wrapper. Nobody is signed in and there are no friends: a login
/// fails (its completion delegate is called on the next frame, still signed out), a logout
/// completes, and requests are only logged.
/// </summary>
public class OGFacebook : Singleton<OGFacebook>
{
	public delegate void Delegate();
	public delegate void OnSuccessDelegate(bool isSuccess);
	public delegate void OnReceiveGiftCompleteDelegate(bool isSuccess);
	public delegate void OnUserPictureUpdate(string facebookId);

	public enum FacebookFriendSeleter
	{
		All,
		AppNonUser,
	}

	private bool m_logEnabled = false;
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	private FacebookDb m_db = new FacebookDb();
	public FacebookDb Db { get { return m_db; } }

	public bool IsAppLoggedIn { get { return false; } }
	public bool IsGetReadPermission { get { return false; } }

	public Delegate onReadPermissionLoginCompleteDelegate { get; set; }
	public Delegate onLogoutCompleteDelegate { get; set; }

	public void Init(string facebookAppID = "", string appNamespace = "")
	{
		if (m_logEnabled) Debug.Log("[OGFacebook] Init (stand-in, signed out)");
	}

	public void ReadPermissionLogin()
	{
		Debug.Log("[OGFacebook] Login : not signed in (no Facebook)");
		StartCoroutine(Complete(false));
	}

	public void Logout()
	{
		StartCoroutine(Complete(true));
	}

	private IEnumerator Complete(bool isLogout)
	{
		yield return null;
		Delegate callback = isLogout ? onLogoutCompleteDelegate : onReadPermissionLoginCompleteDelegate;
		if (callback != null) callback();
	}

	public Sprite GetSpriteOfUserPicture(string facebookId)
	{
		return null;
	}

	public void SendInviteRequest(string message, string title, int? maxRecipients = null, FacebookFriendSeleter filter = FacebookFriendSeleter.All)
	{
		Debug.LogFormat("[OGFacebook] Invite request [ {0} ] not sent (signed out)", title);
	}

	public void _RegisterBackdoor()
	{
	}
}

/// <summary>
/// The signed-in user's friends; always empty here.
/// </summary>
public class FacebookDb
{
	public List<Friend> friends = new List<Friend>();

	public class Friend
	{
		public string id;
		public string firstName;
	}
}

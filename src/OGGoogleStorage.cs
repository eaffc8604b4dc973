/*
 * Uploads a local file to a Google Cloud Storage bucket from a coroutine. PostFileToServer checks
 * its arguments and refuses a second upload while isPosting is set, then starts PostFile. PostFile
 * reuses the cached access token while it is valid; otherwise it first runs AskGoogleCloudToken.
 * That method signs a JWT with RSA-SHA256, trades it for a bearer token, and stores the token with
 * an expiry in Time.time seconds. The file bytes then go up in a single media upload, and the
 * result reaches the caller's callback.
 */
using System;
using System.IO;
using UnityEngine;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class OGGoogleStorage : Singleton<OGGoogleStorage>, IOGGoogleStorage 
{
	public delegate void OnSuccessDelegate(bool isSuccess);
	private readonly string serverAccount = "uploader@storage-project.example";
	/// <summary>
	/// AskGoogleCloudToken writes accessToken and expireTime, and IsTokenExpire reads them. Init
	/// clears both, which forces a new token on the next upload.
	/// </summary>
	private string accessToken = null;
	private float expireTime = 0f;
	private bool m_logEnabled = false;
	/// <summary>
	/// StartCoroutine runs PostFile up to its first yield at once, so this flag is already set when
	/// PostFileToServer returns.
	/// </summary>
	private bool isPosting = false;

	public bool LogEnabled
	{
		get{return m_logEnabled; }
		set{m_logEnabled = value; }
	}

	public void Init()
	{
		accessToken = null;
		expireTime = 0f;
	}

	public void PostFileToServer(string filePath, string contentType, string URLEncodedFilePath, string bucketName, bool isPublic, OnSuccessDelegate onSuccessDelegate)
	{
		if (LogEnabled) Debug.Log ("[OGGoogleStorage].PostFileToServer: called");
		if (string.IsNullOrEmpty (filePath) || string.IsNullOrEmpty (contentType) ||
			string.IsNullOrEmpty (URLEncodedFilePath) || string.IsNullOrEmpty (bucketName)) 
		{
			Debug.LogError ("[OGGoogleStorage].PostFile: post failed, paramaters is null or empty");
			if(onSuccessDelegate != null) onSuccessDelegate (false);
			return;
		}

		if (isPosting == true) {
			Debug.LogError ("[OGGoogleStorage].PostFile: post failed, another file is posting.");
			if(onSuccessDelegate != null) onSuccessDelegate (false);
			return;
		}

		StartCoroutine(PostFile(filePath, contentType, URLEncodedFilePath, bucketName, isPublic, (success) => {
			if(onSuccessDelegate != null) onSuccessDelegate(success);
		}));
	}

	private bool IsTokenExpire()
	{
		// Measured in Time.time, the seconds since the game started, not wall-clock time. A null
		// token always counts as expired.
		return accessToken == null || Time.time >= expireTime;
	}

	private int GetUnixTime(DateTime dateTime)
	{
		return (int)dateTime.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	private static string ToBase64Url(byte[] bytes)
	{
		// Base64url as used in JWT segments: padding is dropped, and + and / become - and _, so
		// "ab+/cd==" turns into "ab-_cd".
		return System.Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
	}

	private IEnumerator AskGoogleCloudToken()
	{
		if (LogEnabled) Debug.Log ("[OGGoogleStorage].AskGoogleCloudToken: called");
		// iat is set ten minutes back and exp forty minutes ahead, a fifty-minute window around
		// now.
		int fromTime = GetUnixTime (DateTime.UtcNow.AddMinutes(-10));
		int toTime = GetUnixTime (DateTime.UtcNow.AddMinutes(40));
		string JWTHeader = "{\"alg\":\"RS256\",\"typ\":\"JWT\"}";
		string JWTHeaderBase64 = ToBase64Url(System.Text.Encoding.UTF8.GetBytes(JWTHeader));
		string JWTClaim = "{\"iss\":\"" + serverAccount + "\",\"scope\":\"https://www.googleapis.com/auth/devstorage.read_write\",\"aud\":\"https://accounts.google.com/o/oauth2/token\",\"exp\":" + toTime.ToString() + ",\"iat\":" + fromTime.ToString() + "}";
		string JWTClaimBase64 = ToBase64Url(System.Text.Encoding.UTF8.GetBytes(JWTClaim));
		using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
		{
			byte[] originalData = System.Text.Encoding.UTF8.GetBytes(JWTHeaderBase64 + "." + JWTClaimBase64);
			rsa.FromXmlString("YOUR_RSA_PRIVATE_KEY_XML");
			// The SHA-256 RSA signature over "header.claim" becomes the third segment of the
			// assertion.
			byte[] signedBytes = rsa.SignData(originalData, "SHA256");
			string JWTSignatureBase64 = ToBase64Url(signedBytes);

			WWWForm wwwform = new WWWForm ();
			wwwform.AddField ("grant_type", "urn:ietf:params:oauth:grant-type:jwt-bearer");
			wwwform.AddField ("assertion", JWTHeaderBase64 + "." + JWTClaimBase64 + "." + JWTSignatureBase64);
			WWW www = new WWW("https://accounts.google.com/o/oauth2/token", wwwform);
			yield return www;

			if (string.IsNullOrEmpty (www.error)) {
				var N = JSONNode.Parse(www.text);
				accessToken = N["access_token"];
				// expires_in is in seconds and is added to Time.time, so IsTokenExpire compares
				// like units. For example, Time.time 12 plus expires_in 3600 gives expireTime
				// 3612.
				expireTime = Time.time + N["expires_in"].AsInt;
				if (LogEnabled) Debug.Log ("[OGGoogleStorage].AskGoogleCloudToken: token received, expireTime = " + expireTime);
			} 
			else 
			{
				// On failure the token fields stay as they were, so PostFile's second
				// IsTokenExpire check fails and the callback gets false.
				if (LogEnabled) Debug.Log ("[OGGoogleStorage].AskGoogleCloudToken: error = " + www.error + ", text = " + www.text);
			}
		}
	}

	private IEnumerator PostFile(string filePath, string contentType, string serverFilePath, string bucketName, bool isPublic, OnSuccessDelegate onSuccessDelegate)
	{
		isPosting = true;
		if (LogEnabled) Debug.Log ("[OGGoogleStorage].PostFile: called");
		if (IsTokenExpire ()) 
		{
			// Yielding the started coroutine waits for the token request to finish before the
			// check below.
			yield return StartCoroutine ("AskGoogleCloudToken");
		}

		if (IsTokenExpire () == false) {
			Dictionary<string, string> headers = new Dictionary<string, string> ();
			headers.Add ("Host", "www.googleapis.com");
			headers.Add ("Content-Type", contentType);
			headers.Add ("Authorization", "Bearer " + accessToken);
			string predefinedAcl = string.Empty;
			if (isPublic == true)
				predefinedAcl = "predefinedAcl=publicRead";
			// The object name is prefixed with OGKey.Sku, an underscore, OGKey.ProjectVersionCode
			// and an encoded slash (%2F). When isPublic is false, the query has an empty parameter
			// between two ampersands.
			WWW www = new WWW ("https://www.googleapis.com/upload/storage/v1/b/" + bucketName + "/o/?uploadType=media&" + predefinedAcl + "&name=" + OGKey.Sku + "_" + OGKey.ProjectVersionCode + "%2F" + serverFilePath, File.ReadAllBytes (filePath), headers);
			yield return www;

			if (string.IsNullOrEmpty (www.error)) {
				if (LogEnabled)
					Debug.Log ("[OGGoogleStorage].PostFile: text = " + www.text);
				if (onSuccessDelegate != null)
					onSuccessDelegate (true);
			} else {
				if (LogEnabled)
					Debug.Log ("[OGGoogleStorage].PostFile: error = " + www.error + ", text = " + www.text);
				if (onSuccessDelegate != null)
					onSuccessDelegate (false);
			}
		} else {
			if (onSuccessDelegate != null)
			{
				onSuccessDelegate (false);
			}
		}
		// This is cleared before the final yield, so a new upload can start as soon as this one
		// has reported.
		isPosting = false;

		yield return new WaitForEndOfFrame ();
	}

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle ("[ OGGoogleStorage ]");
		OG.Backdoor.AddButton("Enable/Disable Logs", () => {
			Instance.LogEnabled = !Instance.LogEnabled;
			OG.Backdoor.SetStatus("OGGoogleStorage Log Enabled = " + Instance.LogEnabled);
		});

		OG.Backdoor.AddButton("AskGoogleCloudToken", () => {
			// This requests a token by coroutine name without uploading anything, which refreshes
			// the cached token.
			StartCoroutine("AskGoogleCloudToken");
		});
	}
}

/*
 * Contract for Facebook login, scores, requests and sharing. Read and publish permissions are
 * requested through separate logins, each tracked by its own flag. Results are not returned
 * directly; each call reports through the matching delegate property in the callback region, which
 * callers assign to learn the outcome.
 */
using UnityEngine;

public interface IOGFacebook {

	/// <summary>
	/// Tells whether the app currently holds a Facebook login.
	/// </summary>
	bool IsAppLoggedIn { get; }

	bool IsGetReadPermission { get; }

	bool IsGetPublishPermission { get; }

	FacebookDb Db { get; }

	// initialize facebook
	void Init(string facebookAppID = "", string appNamespace = "");

	/// <summary>
	/// Requests read permissions; completion is reported through
	/// onReadPermissionLoginCompleteDelegate.
	/// </summary>
	void ReadPermissionLogin();

	/// <summary>
	/// Requests publish permissions; completion is reported through
	/// onPublishPermissionLoginCompleteDelegate.
	/// </summary>
	void PublishPermissionLogin();

	void Logout();

	/// <summary>
	/// Returns a sprite for the picture of the user with the given Facebook ID.
	/// </summary>
	Sprite GetSpriteOfUserPicture(string facebookId);

	#region Post and Get Score

	// post score to facebook db
	void ScorePostMe(int score);


	// get me and my friends score from facebook db
	void ScoreGetMeAndFriends();


	// delete score from facebook db
	void ScoreDeleteMe();

	#endregion

	void SendAndShareCustomStory(string actionType, string objectType, string objectID, bool explicitlyShared);

	/// <summary>
	/// The recipient cap is optional and defaults to null, and the friend filter defaults to All.
	/// </summary>
	void SendInviteRequest(string message, string title, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

	void RefreshGiftRequests();

	/// <summary>
	/// Addresses explicit user IDs; the overload below instead lets recipients be picked with an
	/// optional cap and friend filter.
	/// </summary>
	void SendAskforRequest(string message, string title, string objectId, string[] toUserId);

	void SendAskforRequest(string message, string title, string objectId, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

	/// <summary>
	/// Replies only to the listed request IDs; ReplyAllAskforRequest takes no IDs.
	/// </summary>
	void ReplyAskforRequest(string message, string title, string objectId, string[] requestId);

	void ReplyAllAskforRequest(string message, string title, string objectId);

	void SendGiftRequest(string message, string title, string objectId, string[] toUserId);

	void SendGiftRequest(string message, string title, string objectId, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

	/// <summary>
	/// Accepts only the listed gift request IDs; ReceiveAllGiftRequest takes no IDs. Both report
	/// through onReceiveGiftCompleteDelegate.
	/// </summary>
	void ReceiveGiftRequest(string[] requestId);

	void ReceiveAllGiftRequest();

	/// <summary>
	/// Every parameter defaults to an empty string, so Share can be called with no arguments.
	/// </summary>
	void Share(string toFrendId = "", string title="", string description="", string shareUrl="", string photoUrl="");

	#region Facebook Callback

	OGFacebook.Delegate onReadPermissionLoginCompleteDelegate { get; set; }

	OGFacebook.Delegate onPublishPermissionLoginCompleteDelegate { get; set; }

	OGFacebook.Delegate onLogoutCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onScorePostMeCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onScoreGetMeAndFriendsCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onScoreDeleteMeCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onSendInviteRequestCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onRefreshGiftRequestsCompleteDelegate { get; set; }

	OGFacebook.OnReceiveGiftCompleteDelegate onReceiveGiftCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onSendGiftRequestCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onSendAskforRequestCompleteDelegate { get; set; }

	OGFacebook.OnSuccessDelegate onReplyAskforRequestCompleteDelegate { get; set; }

	OGFacebook.OnUserPictureUpdate onUserPictureUpdate { get; set; }

	#endregion

}

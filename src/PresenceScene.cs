/*
 * Shows a recurring speech bubble with a random Facebook friend's name, a random localized message
 * and the friend's picture. A flag makes each enable or disable run its work once, until the
 * opposite call resets it. The bubble loop starts only when friend display is enabled, the app is
 * logged in with read permission, at least one friend exists and StageScene grants animation
 * priority 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PresenceScene : BaseScene {

	public GameObject m_talkFrameImage;
	public GameObject m_nameText;
	public GameObject m_messageText;
	public GameObject m_headImage;
	public Sprite m_defaulHeadSprite;
	private Vector3 m_talkFrameImageIniPos;	

	private bool isViewEnable = false;

	protected override void OnViewEnable ()
	{
		// This is the bubble's resting position. Its hidden position is 200 units below it.
		m_talkFrameImageIniPos = new Vector3(-75.5f, -860f, 0f);

		if (isViewEnable == false)
		{
			m_talkFrameImage.SetActive (false);
			LeanTween.cancel (m_talkFrameImage);
			StopAllCoroutines ();

			if (Datastore.GameDb.enableShowFriends && Facebook.IsAppLoggedIn && Facebook.IsGetReadPermission && Facebook.Db.friends.Count > 0) 
			{
				if( SceneMgr.GetScene<StageScene> ().ShowAnimationsWithPriority( 3 ) ) {
					StartCoroutine ("ShowTalkFrame");
				}
			}

			isViewEnable = true;
		}
	}

	protected override void OnViewDisable ()
	{
		if (isViewEnable) {
			LeanTween.cancel (m_talkFrameImage);
			StopAllCoroutines ();

			// The canvas is switched on so the slide-down can be seen. HideTalkFrame switches it
			// off afterward.
			m_canvas.SetActive( true );
			StartCoroutine ("HideTalkFrame");
			
			isViewEnable = false;
		}
	}
	 
	IEnumerator ShowTalkFrame() {

		while (true) {

			// The integer Random.Range excludes its upper bound, so the index falls in 0..Count-1.
			// This needs a non-empty list, which OnViewEnable checks before starting.
			int randomIdx = Random.Range(0, Facebook.Db.friends.Count);
			m_nameText.GetComponent<Text>().text = Facebook.Db.friends[randomIdx].firstName;
			// The integer range gives 1 to 11, formatted to two digits. For example, 7 gives the
			// key "Presence_FriendsMessage07Text".
			m_messageText.GetComponent<Text>().text = ScriptLocalization.Get( string.Format ("Presence_FriendsMessage{0:D2}Text", Random.Range(1, 12)));

			Sprite head = Facebook.GetSpriteOfUserPicture( Facebook.Db.friends[randomIdx].id );
			if (head != null) {
				m_headImage.GetComponent<Image> ().sprite = head; 
			}
			else {
				m_headImage.GetComponent<Image> ().sprite = m_defaulHeadSprite;
			}

			m_talkFrameImage.SetActive (false);
			// The bubble stays hidden for a random 6 to 20 seconds between appearances.
			yield return new WaitForSeconds (Random.Range (6f, 20f));

			float time = 0.25f;
			m_talkFrameImage.SetActive (true);
			m_talkFrameImage.GetComponent<RectTransform>().anchoredPosition = m_talkFrameImageIniPos + Vector3.down * 200;
			LeanTween.move (m_talkFrameImage.GetComponent<RectTransform>(), m_talkFrameImageIniPos, time).setEase (LeanTweenType.easeOutSine);
			// The bubble slides up for 0.25 s and then stays visible for 8 s.
			yield return new WaitForSeconds (time + 8f);

			LeanTween.move (m_talkFrameImage.GetComponent<RectTransform>(), m_talkFrameImageIniPos + Vector3.down * 200, time).setEase (LeanTweenType.easeOutSine);
			yield return new WaitForSeconds (time);

			m_talkFrameImage.SetActive (false);
		}
	}

	IEnumerator HideTalkFrame() {
		float time = 0.25f;
		LeanTween.move (m_talkFrameImage.GetComponent<RectTransform>(), m_talkFrameImageIniPos + Vector3.down * 200, time).setEase (LeanTweenType.easeOutSine);
		yield return new WaitForSeconds (time);
		m_canvas.SetActive( false );
		// The footer priority is reset only if priority 3 is still current, so an animation that
		// has since taken over is left alone.
		if( SceneMgr.GetScene<StageScene> ().CurrentAnimationPriority == 3 ) {
			SceneMgr.GetScene<StageScene> ().ResetFooterAnimationPriority ();
		}
	}
}

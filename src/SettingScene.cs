/*
 * Drives the settings screen: it reflects and toggles stored preferences (language, music, sound,
 * friend display), Facebook sign-in, promotion-code redemption and purchase restore. Entering the
 * view blurs and pauses the game, starts a two-second cooldown on the restore button, and calls
 * RefreshButtons to draw every control from GameDb, Facebook and LocalizationManager state. Each
 * toggle handler follows the same order: change GameDb, apply the change where needed, call
 * SaveGameDbToDisk, then RefreshButtons. Facebook and promotion results arrive through callbacks
 * that show native alerts and grant rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class SettingScene : BaseScene
{
	public GameObject m_languageBtn;
	public GameObject m_signBtnText;
	public GameObject m_musicBtn;
	public GameObject m_soundBtn;
	public GameObject m_friendShowBtn;
    public GameObject PromotionCodeBtn;
    public GameObject RestorePurchaseBtn;
    /// <summary>
    /// Colors and sprites come in on/off pairs: RefreshButtons gives the music, sound and
    /// friend-show buttons the on pair when the setting is enabled and the off pair otherwise.
    /// </summary>
    public Color m_btnTextOffColor;
	public Color m_btnTextOnColor;
	public Sprite m_btnOffSprite;
	public Sprite m_btnOnSprite;

	/// <summary>
	/// Maps LocalizationManager language names to the label on the language button; RefreshButtons
	/// reads it with the indexer, so the current language must be one of these keys.
	/// </summary>
	Dictionary<string, string> languageLocalName = new Dictionary<string, string>
	{
		{ "English", "English - US" },
		{ "English (United Kingdom)", "English - UK" },
        {"Chinese (Traditional)", "繁體中文"}
	};
	/// <summary>
	/// The order the language button cycles through; only these two entries can be reached by
	/// tapping, even though the label map has three.
	/// </summary>
	List<string> displayLanguageList = new List<string>{ "English", "English (United Kingdom)"};

	/// <summary>
	/// StopCoroutine with a string only stops coroutines started with the string overload, which is
	/// why both calls use the name; restarting shows the restore button greyed for two seconds on
	/// every open.
	/// </summary>
	protected override void OnViewEnable()
	{
		GameMgr.EnableBlur ();
		GameMgr.Pause ();
		StopCoroutine ("RestorePurchaseDelay");
		StartCoroutine ("RestorePurchaseDelay");

        EngineDmz.SettingScene_OnShow();
        RefreshButtons();
	}

    /// <summary>
    /// Undoes the blur and pause applied when the view was enabled.
    /// </summary>
    protected override void OnViewDisable()
    {
        GameMgr.DisableBlur();
        GameMgr.Resume();

        EngineDmz.SettingScene_OnClose();
    }

	/// <summary>
	/// Recomputes every control from current state rather than tracking changes, so each setter can
	/// call it last and the screen always matches what was stored.
	/// </summary>
	void RefreshButtons()
	{
		m_languageBtn.GetComponentInChildren<Text>().text = languageLocalName[LocalizationManager.CurrentLanguage];
		// The same test as OnSignInButtonPointerDown, so the label and the action a tap takes stay
		// in agreement: anything short of logged in with read permission shows Connect.
		if(!Facebook.IsAppLoggedIn || !Facebook.IsGetReadPermission)
		{
			m_signBtnText.GetComponent<Text>().text = ScriptLocalization.Get("Setting_SignBtnConnectText");
		}
		else
		{
			m_signBtnText.GetComponent<Text>().text = ScriptLocalization.Get("Setting_SignBtnDisconnectText");
		}
		// 100 means enabled; any other stored value is drawn as off.
		if(GameDb.musicEnabled == 100)
		{
			m_musicBtn.GetComponent<Image>().sprite = m_btnOnSprite;
			m_musicBtn.GetComponentInChildren<Text>().color = m_btnTextOnColor;
		}
		else
		{
			m_musicBtn.GetComponent<Image>().sprite = m_btnOffSprite;
			m_musicBtn.GetComponentInChildren<Text>().color = m_btnTextOffColor;
		}
		if(GameDb.soundEnabled == 100)
		{
			m_soundBtn.GetComponent<Image>().sprite = m_btnOnSprite;
			m_soundBtn.GetComponentInChildren<Text>().color = m_btnTextOnColor;
		}
		else
		{
			m_soundBtn.GetComponent<Image>().sprite = m_btnOffSprite;
			m_soundBtn.GetComponentInChildren<Text>().color = m_btnTextOffColor;
		}

        if (GameDb.enableShowFriends)
		{
			m_friendShowBtn.GetComponent<Image>().sprite = m_btnOnSprite;
			m_friendShowBtn.GetComponentInChildren<Text>().color = m_btnTextOnColor;
		}
		else
		{
			m_friendShowBtn.GetComponent<Image>().sprite = m_btnOffSprite;
			m_friendShowBtn.GetComponentInChildren<Text>().color = m_btnTextOffColor;
		}

        // In review mode the promotion button is hidden and the restore button moves into its
        // slot; nothing here moves it back when InReview is false.
        if (Config.InReview == true)
        {
            this.PromotionCodeBtn.SetActive(false);
            this.RestorePurchaseBtn.GetComponent<RectTransform>().localPosition = this.PromotionCodeBtn.GetComponent<RectTransform>().localPosition;
        }
    }

	public void OnBackButtonPointerDown()
	{   
        GameMgr.GoToHomeScene();
	}

	public void OnlanguageButtonDown()
	{
		// IndexOf gives -1 for a language outside the list, which wraps to index 0. Example:
		// "English" is index 0, so (0 + 1) % 2 = 1 picks "English (United Kingdom)"; from index 1,
		// (1 + 1) % 2 = 0 returns to "English".
		int languageIndex = displayLanguageList.IndexOf(LocalizationManager.CurrentLanguage);
        LocalizationManager.CurrentLanguage = displayLanguageList[(languageIndex + 1) % displayLanguageList.Count];
		// Copied into GameDb so the choice is saved by the following SaveGameDbToDisk call.
		GameDb.language = LocalizationManager.CurrentLanguage;
		OG.Datastore.SaveGameDbToDisk ();
		RefreshButtons ();
	}

	public void OnMusicButtonPointerDown()
	{
		// Toggles between exactly 0 and 100, so after one tap the value is always one of the two,
		// whatever was stored before.
		if(GameDb.musicEnabled == 100)
		{
			GameDb.musicEnabled = 0;
		}
		else
		{
			GameDb.musicEnabled = 100;
		}

		// The audio manager is told before saving, so the change is heard at once even before
		// RefreshButtons runs.
		OGAudioMgr.Instance.EnabledBgm (GameDb.musicEnabled == 100 ? true : false);
		OG.Datastore.SaveGameDbToDisk ();
		RefreshButtons ();
	}

    public void OnSoundButtonPointerDown()
	{
		if(GameDb.soundEnabled == 100)
		{
			GameDb.soundEnabled = 0;
		}
		else
		{
			GameDb.soundEnabled = 100;
		}
        
        OGAudioMgr.Instance.EnabledSfx(GameDb.soundEnabled == 100 ? true : false);
        OG.Datastore.SaveGameDbToDisk ();
		RefreshButtons ();
	}

    public void OnFriendShowButtonPointerDown()
	{
        // Unlike music and sound, this setting is a plain bool and only affects how the button is
        // drawn here.
        GameDb.enableShowFriends = !GameDb.enableShowFriends;
        OG.Datastore.SaveGameDbToDisk ();
		RefreshButtons ();
	}

	public void OnSignInButtonPointerDown()
	{
		if(!Facebook.IsAppLoggedIn || !Facebook.IsGetReadPermission)
		{
			// Removing before adding keeps the handler subscribed at most once, so repeated taps
			// do not run OnFBLoginComplete several times.
			Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;
			Facebook.onReadPermissionLoginCompleteDelegate += OnFBLoginComplete;
			Facebook.ReadPermissionLogin ();
		}
		else
		{
			Facebook.onLogoutCompleteDelegate -= OnFBLogoutComplete;
			Facebook.onLogoutCompleteDelegate += OnFBLogoutComplete;
			Facebook.Logout ();
			// The label is refreshed right after Logout is called; OnFBLogoutComplete only logs
			// and shows an alert.
			RefreshButtons ();
		}
	}

	void OnFBLoginComplete()
	{
        // Runs the same test as the sign-in button, so a login without read permission takes the
        // failure alert.
        if(Facebook.IsAppLoggedIn && Facebook.IsGetReadPermission)
		{
			AnalyticsDmz.LogFBLoginEvent ("SettingScene");
			// The message takes Config.FaceBookLoginCoinValue as its format argument; an index of
			// 0 from the alert returns without inviting, and any other index sends a Facebook
			// invite request.
			NativeHelper.ShowAlert (ScriptLocalization.Get ("Alert_FBConnectSuccessfulTitleText"), string.Format (ScriptLocalization.Get ("Alert_FBConnectSuccessfulMessageText"), Config.FaceBookLoginCoinValue), ScriptLocalization.Get ("Alert_CloseButtonText"), ScriptLocalization.Get ("Alert_AddFriendsButtonText"), (btnIdx) => {
                if (btnIdx == 0)
                    return;
                Facebook.SendInviteRequest (ScriptLocalization.Get ("Alert_FBSendInviteRequestMessageText"), ScriptLocalization.Get ("Alert_FBSendInviteRequestTitleText"));
			});
			// Called only on the success branch, after the alert is queued.
			GameMgr.LoginEarnCoins (true);
		}
		else
		{
			NativeHelper.ShowAlert (ScriptLocalization.Get ("Alert_FBSignInFailedTitleText"), ScriptLocalization.Get ("Alert_FBSignInFailedMessageText"), ScriptLocalization.Get ("Alert_OkButtonText"), null);
		}
		// Unsubscribed after either outcome, so each tap of the sign-in button gets exactly one
		// completion callback.
		Facebook.onReadPermissionLoginCompleteDelegate -= OnFBLoginComplete;
		RefreshButtons ();
    }

    void OnFBLogoutComplete()
    {
		AnalyticsDmz.LogFBLogoutEvent ("SettingScene");
		// Unsubscribes itself to match the remove-then-add in OnSignInButtonPointerDown.
		Facebook.onLogoutCompleteDelegate -= OnFBLogoutComplete;
        NativeHelper.ShowAlert (ScriptLocalization.Get ("Alert_FBSignedOutTitleText"), ScriptLocalization.Get ("Alert_FBSignedOutMessageText"), ScriptLocalization.Get ("Alert_OkButtonText"), null);
    }
		
    public void OnPromotionCodeButtonPointerDown()
	{
        // Redeem reports the result asynchronously through HandleOGPromotionDel.
        Promotion.Redeem (HandleOGPromotionDel);
	}

    public void OnRestorePurchaseButtonPointerDown()
    {
    }

	public void OnResetGameButtonPointerDown()
	{
	}

	public override void OnBackBtnClick()
	{
		OnBackButtonPointerDown();
	}

	public void OnRestorePurchaseBtnClick()
	{
		// With no connection only the alert appears; the cooldown and restore start only when some
		// network is reachable.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			StopCoroutine ("RestorePurchaseDelay");
			StartCoroutine ("RestorePurchaseDelay");
			// The completion counter is cleared before the restore starts, so counts from an
			// earlier restore do not carry over.
			EngineDmz.restoreCompleteCount = 0;
			EngineDmz.ShopScene_OnRestoreButtonClick ();
		}
		else
		{
			ShowNoNetworkAlert ();
		}
	}

	public void ShowNoNetworkAlert()
	{
		string title = ScriptLocalization.Get ("Alert_NoInternetTitleText");
        string message = ScriptLocalization.Get ("Alert_NoInternetMessageText");
		string btn_title = ScriptLocalization.Get ("Alert_OkButtonText");
		NativeHelper.ShowAlert (title, message, btn_title);
	}

	/// <summary>
	/// Blocks repeat taps by disabling the button's EventTrigger and tinting its image and first
	/// child's text grey, then after two seconds re-enables it and sets both to white.
	/// </summary>
	IEnumerator RestorePurchaseDelay()
	{
		RestorePurchaseBtn.GetComponent<EventTrigger> ().enabled = false;
		Image image = RestorePurchaseBtn.GetComponent<Image> ();
		Color color = new Color (0.3f, 0.3f, 0.3f, 255f);
		RestorePurchaseBtn.transform.GetChild(0).GetComponent<Text> ().color = color;
		image.color = color;
		yield return new WaitForSeconds (2f);
        RestorePurchaseBtn.GetComponent<EventTrigger> ().enabled = true;
		color = Color.white;
		RestorePurchaseBtn.transform.GetChild(0).GetComponent<Text> ().color = color;
		image.color = color;
	}



    private void HandleOGPromotionDel(string promotion_code, bool isSuceess, bool isUsed = false, bool isDifferentSku = false, bool isDisableCode = false,  bool isExceed = false, int code_redemption_quantity = 0, bool isExpired = false, string promotion_expiry_date = "", int reward_quantity = 1, string reward_currency = "coin")
    {
		// Failure reasons are checked in a fixed priority: exceeded limit, then expired, then
		// already used, then a generic invalid-code message, so only the first true flag picks the
		// alert.
		if (!isSuceess) {
			if (isExceed) {
				// code_redemption_quantity fills the exceeded message's placeholder; the expired
				// branch uses promotion_expiry_date instead.
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteNoLongerRedeemableText"), string.Format (ScriptLocalization.Get ("Alert_PromoteExceededMessageText") + "\n" + ScriptLocalization.Get ("Alert_PromoteStayTuneToFBText"), code_redemption_quantity), ScriptLocalization.Get ("Alert_OkButtonText"));
			} else if (isExpired) {
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteNoLongerRedeemableText"), string.Format (ScriptLocalization.Get ("Alert_PromoteExpiredMessageText") + "\n" + ScriptLocalization.Get ("Alert_PromoteStayTuneToFBText"), promotion_expiry_date), ScriptLocalization.Get ("Alert_OkButtonText"));
			} else if (isUsed) {
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteRedeemedTitleText"), string.Format (ScriptLocalization.Get ("Alert_PromoteRedeemedMessageText") + "\n" + ScriptLocalization.Get ("Alert_PromoteStayTuneToFBText")), ScriptLocalization.Get ("Alert_OkButtonText"));
			} else
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteInvalidTitleText"), ScriptLocalization.Get ("Alert_PromoteInvalidMessageText") + "\n" + ScriptLocalization.Get ("Alert_PromoteStayTuneToFBText"), ScriptLocalization.Get ("Alert_OkButtonText"));
		} else {
			// String comparison is exact and case-sensitive; only "Coin", "Solution" and "Clue"
			// grant a reward, and any other currency just shows a message naming the quantity and
			// currency.
			if (reward_currency == "Coin") {
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteRedemptionSuccessfulText"), string.Format (ScriptLocalization.Get ("Alert_PromoteSuccessfulText") + "\n" + ScriptLocalization.Get ("Alert_PromoteCoinSuccessfulMessageText") + " " + ScriptLocalization.Get ("Alert_PromoteEnjoyText"), reward_quantity), ScriptLocalization.Get ("Alert_OkButtonText"));
				GameMgr.EarnCoinsAndRefreshCoinText (reward_quantity);
				Singleton<OGDatastore>.Instance.SaveGameDbToDisk ();
			} else if (reward_currency == "Solution") {
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteRedemptionSuccessfulText"), ScriptLocalization.Get ("Alert_PromoteSuccessfulText") + " " + string.Format (ScriptLocalization.Get ("Alert_PromoteSolutionSuccessfulMessageText")  + " " + ScriptLocalization.Get ("Alert_PromoteEnjoyText"), reward_quantity), ScriptLocalization.Get ("Alert_OkButtonText"));
				// Solutions and clues are added straight to the stored counts and then saved,
				// while coins go through GameMgr so the on-screen coin text updates too.
				OG.Datastore.GameDb.numOfSolutionRemain += reward_quantity;
				Singleton<OGDatastore>.Instance.SaveGameDbToDisk ();
			} else if (reward_currency == "Clue") {
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteRedemptionSuccessfulText"), ScriptLocalization.Get ("Alert_PromoteSuccessfulText") + " " + string.Format (ScriptLocalization.Get ("Alert_PromoteClueSuccessfulMessageText"), reward_quantity) + " " + ScriptLocalization.Get ("Alert_PromoteEnjoyText"), ScriptLocalization.Get ("Alert_OkButtonText"));
				OG.Datastore.GameDb.numOfClueRemain += reward_quantity;
				Singleton<OGDatastore>.Instance.SaveGameDbToDisk ();
			} else {
				Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get ("Alert_PromoteRedemptionSuccessfulText"), ScriptLocalization.Get ("Alert_PromoteSuccessfulText") + " " + string.Format (ScriptLocalization.Get ("Alert_PromoteOtherSuccessfulMessageText"),reward_quantity, reward_currency) + " " + ScriptLocalization.Get ("Alert_PromoteEnjoyText"), ScriptLocalization.Get ("Alert_OkButtonText"));
			}
		}
    }
}

/*
 * Runs the rate-us flow: native alerts ask the user to rate, in three kinds (incentivized,
 * non-incentivized, or the in-review variant chosen by remote config), and the counts are kept in
 * a persisted OGRateUsDb model. Init must run first, because it loads that model, schedules
 * loading of the localized alert strings, creates the tutorial controller and retries queued
 * feedback. A "No" answer may lead to a feedback alert, then keyboard input, then a queued server
 * post. A "Yes" answer opens the tutorial or the store action and sets a pending thank-you, which
 * _OnApplicationPause shows on resume. The db, isIncent and isPerformingPost fields are shared by
 * these callbacks and coroutines.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;

public class OGRateUs : Singleton<OGRateUs>, IOGRateUs {
	/// <summary>
	/// Identifiers passed to CheckTimeInSecondsReached and SetTimeInSecondsReached. The timed entry
	/// point marks the one that matches the current InReview mode, and only after a prompt was
	/// actually shown.
	/// </summary>
	const string OGRateUsShowTimingIdentifier = "OGRateUsShowTimingId";
	const string OGRateUsInReviewShowTimingIdentifier = "OGRateUsInReviewShowTimingId";

	/// <summary>
	/// Longer comments are cut to their last 32760 characters before escaping. A 40000-character
	/// comment becomes Substring(7240), its tail.
	/// </summary>
	const int MaxFeedbackCommentLength = 32760;

	GameObject tutorialPrefab;
	OGRateUsTutorialController tutorialController;

	/// <summary>
	/// Compared with db.numOfFeedbackPrompt after a "No" answer. It stays 1 until Init overwrites
	/// it.
	/// </summary>
	int maxNumOfFeedbackPrompt = 1;

	string sku;
	string serverApiPath;
	string appleAppId;
	string androidPackageName;

	/// <summary>
	/// These stay null until InitSetValue fills them, one frame after Init.
	/// </summary>
	string askTitleInReview ;
	string askMessageInReview ;
	string thankTitleInReview ;
	string thankMessageInReview;
	string askTitleNonIncent ;
	string askMessageNonIncent ;
	string thankTitleNonIncent ;
	string thankMessageNonIncent;
	string askTitleIncent ;
	string askMessageIncent ;
	string thankTitleIncent ;
	string thankMessageIncent;

	bool m_logEnabled = false;

	/// <summary>
	/// Set by ShowRateUs and read later by the dismissal callback and the thank-you coroutine. It
	/// is not persisted, so it is false after a restart.
	/// </summary>
	bool isIncent;

	public delegate void OnRateUsAlertClosedDelegate (bool isYes, bool isIncent);
	public delegate void OnRateUsAlertShownDelegate ();
	public delegate void OnRateUsTutorialClosedDelegate ();

	// State Function
	public bool LogEnabled{ get { return m_logEnabled; } set { m_logEnabled = value; } }

	/// <summary>
	/// Loaded in Init. Every prompt, rating and feedback path dereferences it, so they need Init to
	/// have run with the feature enabled.
	/// </summary>
	OGRateUsDb db;
	/// <summary>
	/// Schema version that LoadDb migrates stored models up to.
	/// </summary>
	const int OGRateUsAppDsVersion = 1;

	public void Init (string sku, string appleAppId, string androidPackageName, string serverApiPath, int maxNumOfFeedbackPrompt)
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return;
		}
		this.sku = sku;
		this.appleAppId = appleAppId;
		this.androidPackageName = androidPackageName;
		this.serverApiPath = serverApiPath;
		this.maxNumOfFeedbackPrompt = maxNumOfFeedbackPrompt;

		// Started before the db load, but its body only runs at the end of the frame.
		StartCoroutine (InitSetValue ());

		// starts loading database
		db = LoadDb ();

		// The prefab is created only once, so a repeated Init reuses the existing controller.
		if (tutorialController == null) {
			tutorialPrefab = Singleton<OGEngine>.Instance.InstantiateEnginePrefab ("OGRateUsTutorialPrefab");
			tutorialPrefab.SetActive (true);
			tutorialController = tutorialPrefab.GetComponentInChildren<OGRateUsTutorialController> ();
		}
		if (tutorialController == null) {
			Debug.LogError ("[OGRateUs] Failed to initialize Tutorial Script. (this.tutorialScript==null)");
		} else {
			if (m_logEnabled) {
				Debug.Log ("[OGRateUs] Init successful!\n(TutorialScript initialized too)\n\n");
			}
		}

		// Sends feedback left pending from an earlier session or a failed post.
		StartCoroutine (SendPendingFeedbackCoroutine ());
	}

	private IEnumerator ShowAlertToFeedbackCoroutine ()
	{
		// Started from the "No" branch of OnRateUsAlertDismissed, so the feedback alert opens 0.2
		// seconds after that callback has returned.
		yield return new WaitForSeconds (0.2f);
		ShowAlertToFeedback ();
	}

	public void ShowAlertToFeedback ()
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return;
		}
		// Counted before the alert shows, so the cap applies even if the user cancels. No save
		// call follows here.
		db.numOfFeedbackPrompt++;
		Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get("Alert_HelpImproveTitleText"), ScriptLocalization.Get("Alert_HelpImproveMessageText"), ScriptLocalization.Get("Alert_NoButtonText"), ScriptLocalization.Get("Alert_YesButtonText"), OnFeedbackAlertDismissed);
	}

	/// <summary>
	/// Returns true only when the prompt was shown. The only gate is incentRatedCount;
	/// incentPromptedCount is not consulted, so a user who declined can be asked again.
	/// </summary>
	public bool ShowIncentRateUsIfConditionsOk ()
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return false;
		}

		// only prompt incent if has never rated or received incent before
		if (db.incentRatedCount > 0) {
			if (m_logEnabled) {
				Debug.Log ("[OGRateUs] ShowRateUsSystemPrompt :: Not prompting. Reason: [ User has received incent reward before. ]");
			}
			return false;
		}

		// When InReview is true, the in-review alert is shown instead, but isIncent is still
		// recorded as true.
		ShowRateUs (true,Singleton<OGRemote>.Instance.Config.InReview);
		return true;
	}

	/// <summary>
	/// Chooses the timing string and identifier by InReview. Example: InReview false, time reached,
	/// incentRatedCount 1, so nothing is shown, the time is not marked, and the next call checks
	/// again.
	/// </summary>
	public bool ShowIncentRateUsIfConditionsAndTimingOk ()
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return false;
		}
		if(Singleton<OGRemote>.Instance.Config.InReview && ZenneRoUtil.CheckTimeInSecondsReached (OG.Remote.Config.OGRateUsInReviewShowTimingString, OGRateUsInReviewShowTimingIdentifier,false)){
			bool isShowed = false;
			isShowed = ShowIncentRateUsIfConditionsOk();
			if(isShowed){
				ZenneRoUtil.SetTimeInSecondsReached (OGRateUsInReviewShowTimingIdentifier);
			}
			return isShowed;
		}
		else if(Singleton<OGRemote>.Instance.Config.InReview && OG.RateUs.LogEnabled){
			Debug.Log ("=== ShowIncentRateUsIfConditionsAndTimingOk InReview true=== "); 
			Debug.Log ("=== OGRemote.Instance.Config.InReview "+Singleton<OGRemote>.Instance.Config.InReview); 
			Debug.Log ("=== CheckTimeInSecondsReached "+ZenneRoUtil.CheckTimeInSecondsReached (OG.Remote.Config.OGRateUsInReviewShowTimingString, OGRateUsInReviewShowTimingIdentifier,OG.RateUs.LogEnabled));
		}

		// An InReview call whose time has not been reached falls through to here, fails the
		// !InReview test and returns false.
		if(!Singleton<OGRemote>.Instance.Config.InReview && ZenneRoUtil.CheckTimeInSecondsReached (OG.Remote.Config.OGRateUsShowTimingString, OGRateUsShowTimingIdentifier,false)){
			bool isShowed = false;
			isShowed = ShowIncentRateUsIfConditionsOk();
			if(isShowed){
				ZenneRoUtil.SetTimeInSecondsReached (OGRateUsShowTimingIdentifier);
			}
			return isShowed;
		}
		else if(!Singleton<OGRemote>.Instance.Config.InReview && OG.RateUs.LogEnabled) {
			Debug.Log ("\n\n=== ShowIncentRateUsIfConditionsAndTimingOk InReview false === "); 
			Debug.Log ("=== OGRemote.Instance.Config.InReview "+Singleton<OGRemote>.Instance.Config.InReview); 
			Debug.Log ("=== CheckTimeInSecondsReached "+ZenneRoUtil.CheckTimeInSecondsReached (OG.Remote.Config.OGRateUsShowTimingString, OGRateUsShowTimingIdentifier,OG.RateUs.LogEnabled));
		}

		return false;
	}

	public void ShowNonincentRateUs ()
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return;
		}

		ShowRateUs (false, Singleton<OGRemote>.Instance.Config.InReview);
	}

	/// <summary>
	/// Fires the shown delegate before any alert. The in-review branch returns early, so it changes
	/// no counters and saves nothing.
	/// </summary>
	void ShowRateUs (bool isIncent,bool isInReview)
	{
		this.isIncent = isIncent;

		if (Singleton<OGRateUs>.Instance.onRateUsAlertShownDelegate != null) {
			if (Singleton<OGRateUs>.Instance.LogEnabled) {
				Debug.Log("<<<<< [CALLBACK OGRateUs] OnRateUsTutorialShown called - Shown");
			}
			Singleton<OGRateUs>.Instance.onRateUsAlertShownDelegate();
		}

		if (isInReview) {
			// The in-review alert uses Later/Rate buttons; the other two kinds use No/Rate.
			Singleton<OGNativeHelper>.Instance.ShowAlert (askTitleInReview, askMessageInReview,  ScriptLocalization.Get("Alert_LaterButtonText"), ScriptLocalization.Get("Alert_InReviewRateButtonText"), OnRateUsAlertDismissed);
			return;
		} else if (isIncent) {
			Singleton<OGNativeHelper>.Instance.ShowAlert(askTitleIncent, askMessageIncent, ScriptLocalization.Get("Alert_NoButtonText"), ScriptLocalization.Get("Alert_RateButtonText"), OnRateUsAlertDismissed);

			db.incentPromptedCount++;
			db.incentLastPromptedAppTimeSeconds = OG.Stats.AppTimeInSeconds;

		} else {
			Singleton<OGNativeHelper>.Instance.ShowAlert(askTitleNonIncent, askMessageNonIncent, ScriptLocalization.Get("Alert_NoButtonText"), ScriptLocalization.Get("Alert_RateButtonText"), OnRateUsAlertDismissed);

			db.nonincentPromptedCount++;
			db.nonincentLastPromptedAppTimeSeconds = OG.Stats.AppTimeInSeconds;
		}

		// Persists the prompt counters and timestamp just updated.
		OG.Datastore.SaveModelToDisk<OGRateUsDb> ();
	}

	void ShowTutorial ()
	{
		// Uses the controller created in Init.
		tutorialController.ShowAnimation ();
	}

	/// <summary>
	/// Fires the tutorial-closed delegate first, then opens the store with the ids given to Init.
	/// </summary>
	public void __OpenAppStore ()
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return;
		}
		if (Singleton<OGRateUs>.Instance.onRateUsTutorialClosedDelegate != null) {
			if (Singleton<OGRateUs>.Instance.LogEnabled) {
				Debug.Log("<<<<< [CALLBACK OGRateUs] OnRateUsTutorialClosed called - Closed");
			}
			Singleton<OGRateUs>.Instance.onRateUsTutorialClosedDelegate();
		}
		Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore (appleAppId, androidPackageName);

		if (m_logEnabled) {
			Debug.LogFormat ("[OGRateUs] Opening App Store: appleAppId=[ {0} ], androidPackageName=[ {1} ]", appleAppId, androidPackageName);
		}
	}

    /**
	* Callback when Alert Dismissed
	* @param {number} buttonIndex - the index of the button that is being clicked. Signature ***should*** be the same as that of [UIAlertView]
	*
	* buttonIndex=-1 -> iOS HIDE THIS ACTION SHEET. CALLED PROGRAMMATICALLY
	* buttonIndex=0 -> No
	* buttonIndex=1 -> Yes
	*/
	void OnRateUsAlertDismissed (int buttonIndex)
	{
		// Index 0 is the only "No" value. Any other index, including -1, takes the rating branch.
		bool isPositiveAction = false;

		if (buttonIndex == 0) { // NO
			// ignore rate us
			if (db.numOfFeedbackPrompt < maxNumOfFeedbackPrompt && db.numOfFeedback == 0) {
				StartCoroutine (ShowAlertToFeedbackCoroutine ());
			}

			isPositiveAction = false;

		}else { // YES - RATE US
			if (OG.Remote.Config.InReview) {
				// In review, the store action runs directly instead of the tutorial animation.
				tutorialController.ActionGoAppStoreBtnClicked ();
			} else {
				ShowTutorial ();
			}

			// say thank you when coming back from rate action
			db.isPendingThankYou = true;

			// A rating given in review is counted as non-incent even when isIncent is true, so it
			// never blocks a later incent prompt.
			if (isIncent && !Singleton<OGRemote>.Instance.Config.InReview) {
				db.incentRatedCount++;
				db.incentLastRatedAppTimeSeconds = OG.Stats.AppTimeInSeconds;
			} else {
				db.nonincentRatedCount++;
				db.nonincentLastRatedAppTimeSeconds = OG.Stats.AppTimeInSeconds;
			}

			OG.Datastore.SaveModelToDisk<OGRateUsDb> ();
			isPositiveAction = true;
		}
		if (onRateUsAlertClosedDelegate != null) {
			if (Singleton<OGRateUs>.Instance.LogEnabled) {
				Debug.Log ("<<<<< [CALLBACK OGRateUs] OnRateUsAlertClosed called - isYes=" + isPositiveAction + ", isIncent=" + isIncent);
			}
			onRateUsAlertClosedDelegate (isPositiveAction, isIncent);
		}

		// Analytics
		string yesNoString = isPositiveAction ? "Yes" : "No";
		string incentString = isIncent ? "Incent" : "NonIncent";

		// Each answer sends a split event, and a "Yes" also sends a once-only event. In review,
		// the label "InReview" replaces the incent label.
		if (!Singleton<OGRemote>.Instance.Config.InReview){
			OG.GoogleAnalytics.BasicEventSplitNTimes("OGRateUs",
				incentString, 
				yesNoString, 
				OG.Stats.AppTimeInSeconds);

			if (isPositiveAction) {
				OG.GoogleAnalytics.BasicEventOnlyOnce("OGRateUs."+incentString+".Yes", 
					"OGRateUs",
					incentString, 
					yesNoString,
					OG.Stats.AppTimeInSeconds);
			}
		} else {
			OG.GoogleAnalytics.BasicEventSplitNTimes("OGRateUs",
				"InReview", 
				yesNoString, 
				OG.Stats.AppTimeInSeconds);

			if (isPositiveAction) {
				OG.GoogleAnalytics.BasicEventOnlyOnce("OGRateUs.InReview.Yes", 
					"OGRateUs",
					"InReview", 
					yesNoString,
					OG.Stats.AppTimeInSeconds);
			}
		}
	}

    /**
	* Callback when Alert Dismissed
	* @param {number} buttonIndex - the index of the button that is being clicked. Signature ***should*** be the same as that of [UIAlertView]
	*
	* buttonIndex=-1 -> iOS HIDE THIS ACTION SHEET. CALLED PROGRAMMATICALLY
	* buttonIndex=0 -> Cancel
	* buttonIndex=1 -> OK
	*/
	void OnFeedbackAlertDismissed (int buttonIndex)
	{
		if (buttonIndex == 1) { // OK BUTTON CLICKED
			// Only the second button opens the keyboard, prefilled with
			// OGKey.FeedbackPrefillMessage.
			Singleton<OGNativeHelper>.Instance.OpenKeyboard (OGKey.FeedbackPrefillMessage, OnKeyboardDone);
		}
	}

	void OnKeyboardDone (string text)
	{
		string receivedText = text;
		// Input that is blank or still equal to the prefill after trimming is dropped without
		// sending anything.
		if (receivedText.Trim ().Length == 0 || receivedText.Trim () == OGKey.FeedbackPrefillMessage) {
			if (m_logEnabled) {
				Debug.Log ("Feedback is empty, feedback will NOT be sent to server.");
			}
		} else {

			// The confirmation alert has one button and no callback. It is shown before the post
			// is queued, whatever the post's outcome.
			Singleton<OGNativeHelper>.Instance.ShowAlert (ScriptLocalization.Get("Alert_FeedbackSentTitleText"), ScriptLocalization.Get("Alert_FeedbackSentMessageText"), ScriptLocalization.Get("Alert_OkButtonText"), null);

			PostFeedbackToOGServer (receivedText);
		}
	}

	void SayThankYouOnAppResume (){
		StartCoroutine (SayThankYouOnAppResumeCoroutine ());
	}

	IEnumerator SayThankYouOnAppResumeCoroutine ()
	{
		// Before Init both fields are null, so a resume at that point does nothing.
		if (serverApiPath == null || db == null) {
			yield break;
		}

		yield return new WaitForSeconds (0.5f);

		// say thank you after resume from native alert dismissed event
		if (db.isPendingThankYou) {
			
			// Cleared before the alert, so the thank-you shows once. It is not saved to disk here.
			db.isPendingThankYou = false;
			// Reads InReview as it is now, not as it was when the prompt was shown.
			if (!Singleton<OGRemote>.Instance.Config.InReview) {
				if (isIncent) {
					Singleton<OGNativeHelper>.Instance.ShowAlert (thankTitleIncent, thankMessageIncent, ScriptLocalization.Get("Alert_GotItButtonText"), null);
					
				} else {
					Singleton<OGNativeHelper>.Instance.ShowAlert (thankTitleNonIncent, thankMessageNonIncent , ScriptLocalization.Get("Alert_GotItButtonText"), null);
				}
			} else {
				Singleton<OGNativeHelper>.Instance.ShowAlert (thankTitleInReview, thankMessageInReview, ScriptLocalization.Get("Alert_GotItButtonText"), null);
			}
		}
	}

	OGRateUsDb LoadDb ()
	{
		OGRateUsDb db = OG.Datastore.GetModel<OGRateUsDb> ();
		// Migrates stored models step by step. For version 0 the case takes continue, which still
		// runs the increment, so 0 becomes 1 and the loop ends. The model is then saved whether or
		// not it changed.
		for (; db.OGRateUsDbDsVersion < OGRateUsAppDsVersion; db.OGRateUsDbDsVersion++) {
			int oldVersion = db.OGRateUsDbDsVersion;

			switch (oldVersion) {
			case 0:
				continue;
			}

			db.OGRateUsDbDsVersion = 1;
		}

		OG.Datastore.SaveModelToDisk<OGRateUsDb> ();

		if (m_logEnabled) {
			ZenneRoUtil.ConvertObjectToXmlString (db, "OGRateUs Db");
		}

		return db;
	}

	//
	// Server Feedback
	//
	void PostFeedbackToOGServer (string comment)
	{
		// Overwrites the comments instead of appending, so only the latest text is sent even when
		// more than one post is pending.
		db.numOfFeedback++;
		db.comments = comment;
		db.numOfPendingFeedbacksToServer++;
		StartCoroutine (SendPendingFeedbackCoroutine ());
	}

	/// <summary>
	/// Keeps a second coroutine start from running while a post is in flight; that second start
	/// returns at once.
	/// </summary>
	bool isPerformingPost = false;

	IEnumerator SendPendingFeedbackCoroutine ()
	{
		if (isPerformingPost) {
			yield break;
		}
		isPerformingPost = true;

		if (serverApiPath == null || db == null) {
			isPerformingPost = false;
			yield break;
		}

		// Takes a snapshot of the pending count and subtracts it only on success. Example: pending
		// 1, a new feedback arrives during the request, so pending becomes 2, and 2-1 leaves 1,
		// which loops to send the newest comment.
		while (db.numOfPendingFeedbacksToServer > 0) {

			if (m_logEnabled) {
				Debug.Log ("[OGRateUs] PostFeedbackToOGServer () :: Post feedback to OGSERVER ... [ START ]");
			}

			int numOfFeedbacks = db.numOfPendingFeedbacksToServer;

			string url = serverApiPath + "/rate-us/feedback";
			string comment = db.comments;
			if (comment.Length > MaxFeedbackCommentLength) {
				comment = comment.Substring (comment.Length - MaxFeedbackCommentLength);
			}
			// Escaped after trimming, so the sent field can exceed 32760 characters.
			comment = Uri.EscapeDataString (comment);
			WWWForm form = new WWWForm ();
			form.AddField ("sku", sku);
			if (comment == null) {
				comment = "No Comment";
			}
			form.AddField ("comment", comment);
			// Copies the form's headers and adds the API key header.
			var headers = new System.Collections.Generic.Dictionary<string, string> (form.headers);
			headers ["api_key"] = OGKey.OGServerApiKey;

			if (m_logEnabled) {
				Debug.Log (string.Format ("[OGRateUs] Posting to url=[ {0} ], sku=[ {1} ], comment=[ {2} ]", url, sku, comment));
			}

			using (WWW www = new WWW (url, form.data, headers)) {
				yield return www;
				isPerformingPost = false;
				// On error the pending count is untouched, so the next Init or resume retries it.
				if (!string.IsNullOrEmpty (www.error)) {
					if (m_logEnabled) {
						Debug.LogWarning ("[OGRateUs] SendPendingFeedbackCoroutine - www.error = " + www.error);
					}
					yield break;
				}
				db.numOfPendingFeedbacksToServer -= numOfFeedbacks;

				if (m_logEnabled) {
					Debug.Log ("[OGRateUs] PostFeedbackToOGServer () :: Post feedback to OGSERVER ... SUCCESS [ DONE ], Server Response: " + www.text);
				}
			}

		}
		yield return null;
		isPerformingPost = false;
	}

	IEnumerator InitSetValue()
	{
		// Waits for the end of the frame before reading localization. Incent texts have
		// OGRateUsIncentCoins inserted, read once here, so a later config change is not reflected.
		yield return new WaitForEndOfFrame ();
		askTitleInReview = ScriptLocalization.Get("Alert_OGRateUsInReviewAskTitle");
		askMessageInReview = ScriptLocalization.Get("Alert_OGRateUsInReviewAskMessage");
		thankTitleInReview = ScriptLocalization.Get("Alert_OGRateUsInReviewThankTitle");
		thankMessageInReview = ScriptLocalization.Get("Alert_OGRateUsInReviewThankMessage");

		askTitleNonIncent = ScriptLocalization.Get("Alert_OGRateUsNonIncentAskTitle");
		askMessageNonIncent = ScriptLocalization.Get("Alert_OGRateUsNonIncentAskMessage");
		thankTitleNonIncent = ScriptLocalization.Get("Alert_OGRateUsNonIncentThankTitle");
		thankMessageNonIncent = ScriptLocalization.Get("Alert_OGRateUsNonIncentThankMessage");

		askTitleIncent = ScriptLocalization.Get("Alert_OGRateUsIncentAskTitle");
		askMessageIncent = string.Format(ScriptLocalization.Get("Alert_OGRateUsIncentAskMessage"),OG.Remote.Config.OGRateUsIncentCoins);
		thankTitleIncent = string.Format(ScriptLocalization.Get("Alert_OGRateUsIncentThankTitle"),OG.Remote.Config.OGRateUsIncentCoins);
		thankMessageIncent = string.Format(ScriptLocalization.Get("Alert_OGRateUsIncentThankMessage"),OG.Remote.Config.OGRateUsIncentCoins);
	}


	/// <summary>
	/// Optional callbacks, invoked only when set.
	/// </summary>
	public OnRateUsAlertShownDelegate onRateUsAlertShownDelegate{ get; set; }
	public OnRateUsAlertClosedDelegate onRateUsAlertClosedDelegate{ get; set; }
	public OnRateUsTutorialClosedDelegate onRateUsTutorialClosedDelegate{ get; set; }

	// Backdoor




	void _ShowIncentRateUs ()
	{
		// Backdoor test hook that skips the enable flags and incentRatedCount and forces a
		// non-review alert, though it still updates the counters and saves.
		ShowRateUs (isIncent: true, isInReview: false);
	}

	void _ShowNonincentRateUs ()
	{
		ShowRateUs (isIncent: false, isInReview: false);
	}

	void _ShowFeedback ()
	{
		ShowAlertToFeedback ();
	}

	void _ShowTutorial ()
	{
		ShowTutorial ();
	}

	void _ShowIncentRateUsWithConditions ()
	{
		ShowIncentRateUsIfConditionsOk ();
	}

	void _ShowNonIncentRateUsWithConditions ()
	{
		ShowNonincentRateUs ();
	}

	void _ShowIncentRateUsIfConditionsAndTimingOk(){
		ShowIncentRateUsIfConditionsAndTimingOk ();
	}

	void _ClearData ()
	{
		// Deletes the stored model only. The db field is not reassigned, so its in-memory counts
		// remain until the next Init.
		OG.Datastore.__DeleteModelFromDisk<OGRateUsDb> ();

		if (m_logEnabled) {
			Debug.Log ("[OGRateUs] ClearData() :: Completed!");
		}
		OG.Backdoor.SetStatus ("[OGRateUs] Data Cleared!");
	}

	/// <summary>
	/// Adds debug menu buttons that call the private test hooks below. Nothing is registered when
	/// the feature flags are off.
	/// </summary>
	public void _RegisterBackdoor ()
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return;
		}
		OG.Backdoor.AddTitle ("[ OGRateUs ]");
		OG.Backdoor.AddButton ("Enable/Disable Logs", () => {
			OG.RateUs.LogEnabled = !OG.RateUs.LogEnabled;
			OG.Backdoor.SetStatus ("RateUs Log Enabled = " + OG.RateUs.LogEnabled);
		});
		OG.Backdoor.AddButton ("Show Incent", _ShowIncentRateUs);
		OG.Backdoor.AddButton ("Show Incent (with conditions)", _ShowIncentRateUsWithConditions);
		 OG.Backdoor.AddButton ("Show Incent (timed)", _ShowIncentRateUsIfConditionsAndTimingOk); 
		OG.Backdoor.AddButton ("Show Non-Incent", _ShowNonincentRateUs);
		OG.Backdoor.AddButton ("Show Non-Incent (with conditions)", _ShowNonIncentRateUsWithConditions);
		OG.Backdoor.AddButton ("Feedback", _ShowFeedback);
		OG.Backdoor.AddButton ("Show Tutorial", _ShowTutorial);

		OG.Backdoor.AddSpacing ();

		OG.Backdoor.AddButton ("Reset Data", _ClearData);
	}

	/// <summary>
	/// Pausing does nothing. Resuming retries pending feedback and schedules the thank-you alert.
	/// </summary>
	public void _OnApplicationPause (bool pauseStatus)
	{
		if (!OGKey.EnableAllTech || !OGKey.EnableOGRateUs) {
			return;
		}
		if (pauseStatus) {
		} else {
			StartCoroutine (SendPendingFeedbackCoroutine ());
			SayThankYouOnAppResume ();
		}
	}
}

/// <summary>
/// Persisted state. The time fields hold OG.Stats.AppTimeInSeconds values from when the action
/// happened.
/// </summary>
public class OGRateUsDb
{
	/// <summary>
	/// 0 in a fresh model; LoadDb raises it to 1.
	/// </summary>
	public int OGRateUsDbDsVersion;

	public int incentPromptedCount;
	public int incentLastPromptedAppTimeSeconds;
	public int incentRatedCount;
	public int incentLastRatedAppTimeSeconds;

	public int nonincentPromptedCount;
	public int nonincentLastPromptedAppTimeSeconds;
	public int nonincentRatedCount;
	public int nonincentLastRatedAppTimeSeconds;

	public int numOfFeedback;
	public int numOfFeedbackPrompt;

	public bool isPendingThankYou;

	public string comments;
	/// <summary>
	/// Raised by PostFeedbackToOGServer and lowered only after a successful post.
	/// </summary>
	public int numOfPendingFeedbacksToServer;
}

/*
 * Shows the clue panel for a stage. Enabling the view pauses the game, resets the widgets and
 * animates the panel in, and disabling it resumes the game. While the clue is still locked on the
 * highest stage reached, two hands cover the clue text and a price badge slides in. The reveal
 * button either opens the hands at once, or wiggles them and then asks through a ticket, coin or
 * no-coin dialog. A full-screen touch blocker is switched on while these animations run.
 * Coroutines are started by name so that the named StopCoroutine calls can cancel them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClueScene : BaseScene {
	/// <summary>
	/// Full-screen backdrop: PrepareView makes it fully transparent and PlayShowCluePanelAnimation
	/// fades it to 0.9 alpha.
	/// </summary>
	public GameObject BackgroungImage;
	public GameObject ClueText;
	/// <summary>
	/// Panel container that is either faded in where it stands or slid up from 1451 units below.
	/// </summary>
	public GameObject ClueImage;
	public UnityEngine.UI.Text ClueTitleText;
	/// <summary>
	/// Covers the clue until it is revealed; it is turned off once the open-hand animation ends.
	/// </summary>
	public GameObject LockClueGroup;
	/// <summary>
	/// Child 0 rests at x -510 and child 1 at x 510; every hand tween addresses them by this child
	/// order.
	/// </summary>
	public GameObject LockHandGroup;
	public GameObject LockBtnGroup;
    /// <summary>
    /// Child 0 holds the price text, child 1 goes with it for a coin price, and child 2 is shown
    /// alone for the zero-cost case.
    /// </summary>
    public GameObject CostCoinValueImage;
    public GameObject FreeRemainImage;
    /// <summary>
    /// While active it blocks input, so taps cannot start a second reveal during an animation.
    /// </summary>
    public GameObject DisableTouchPanel;
	public GameObject GameHackGroup;
	/// <summary>
	/// Starts true, so the first OnLockHandBtnClick hides the lock.
	/// </summary>
	private bool isGameHackHideHand = true;
	/// <summary>
	/// Captured when the view opens and compared with the highest stage reached to decide whether
	/// the lock is shown.
	/// </summary>
	private int clueStageNum;

	protected override void OnViewEnable(){
		// StopAllCoroutines cancels tweens left over from an earlier opening before PrepareView
		// resets the widgets they were moving.
		GM.GameMgr.Pause();
		StopAllCoroutines ();
		PrepareView ();
		StartCoroutine ("PlayShowCluePanelAnimation");
	}

	protected override void OnViewDisable() {
		GM.GameMgr.Resume ();
	}

	public void PrepareView(){
		clueStageNum = GM.GameMgr.CurStageNum;
		var costcoinImg = CostCoinValueImage.transform;        
		// All badge children start hidden; PrepareCostPrice turns on only the ones matching the
		// current price and tickets.
		costcoinImg.GetChild(0).gameObject.SetActive(false);
		costcoinImg.GetChild(1).gameObject.SetActive(false);
		costcoinImg.GetChild(2).gameObject.SetActive(false);
		CostCoinValueImage.SetActive(false);
        FreeRemainImage.SetActive(false);
		ClueImage.SetActive (false);

        // The key is built from the stage sku; for example, sku 12 gives "Clue12_ClueText".
        ClueText.GetComponent<UnityEngine.UI.Text>().text = I2.Loc.ScriptLocalization.Get("Clue" + GM.StageData.Get().sku + "_ClueText");

        // Alpha 0 so the backdrop fade-in starts from nothing.
        BackgroungImage.GetComponent<UnityEngine.UI.Image>().color = new Color32(0,0,0,0);

        BackgroungImage.SetActive (true);

		IsShowLockImage ();

        GameHackGroup.SetActive(GM.GameMgr.IsGameHackEnabled|| OGKey.IsDevMode);//Development mode
    }

    public void IsShowLockImage(){
        // Only an unused clue on the highest stage reached stays locked; any earlier stage, or a
        // clue already used, is shown openly.
        if (GM.StageData.Get().hasUsedClue || clueStageNum < OG.Datastore.GameDb.highestStageNum) {//has used clue already
			LockClueGroup.SetActive (false);
		} else {//Enable clue(can buy)
			PrepareLockClueView ();
			LockClueGroup.SetActive (true);
			ClueText.SetActive (false);
			// Stopping first keeps a repeated call from running two badge animations at once.
			StopCoroutine ("CostCoinValueShowAnimation");
			StartCoroutine ("CostCoinValueShowAnimation");
		}
	}

	public void PrepareLockClueView(){
		// Puts the hands back at their closed pose, which a finished reveal had moved to ±1300 and
		// tilted ±50 degrees.
		LockHandGroup.transform.GetChild (0).GetComponent<RectTransform> ().localPosition = new Vector2 (-510f, -390f);
		LockHandGroup.transform.GetChild (0).GetComponent<RectTransform> ().localRotation = Quaternion.identity;
		LockHandGroup.transform.GetChild (1).GetComponent<RectTransform> ().localPosition = new Vector2 (510f, -390f);
		LockHandGroup.transform.GetChild (1).GetComponent<RectTransform> ().localRotation = Quaternion.identity;
		var uiImages = LockBtnGroup.GetComponentsInChildren<UnityEngine.UI.Image> ();
		var uiTexts = LockBtnGroup.GetComponentsInChildren<UnityEngine.UI.Text> ();

		// Restores full opacity, because RevealOpenHandAnimation fades these buttons to 0.
		foreach (var img in uiImages) {
			img.color = new Color (img.color.r, img.color.g, img.color.b, 1);
		}
		foreach (var text in uiTexts) {
			text.color = new Color (text.color.r, text.color.g, text.color.b, 1);
		}
	}

	/// <summary>
	/// Alpha is an int, so only 0 (hidden) and 1 (opaque) are meaningful; elements tagged NotFade
	/// keep their own alpha. GetComponentsInChildren already includes ClueImage's own components,
	/// so the second pair of loops sets the root again to the same value.
	/// </summary>
	public void SetClueImageAlpha(int a){
		var uiImages = ClueImage.GetComponentsInChildren<UnityEngine.UI.Image> ();
		var uiTexts = ClueImage.GetComponentsInChildren<UnityEngine.UI.Text> ();
		var uiImages1 = ClueImage.GetComponents<UnityEngine.UI.Image> ();
		var uiTexts1 = ClueImage.GetComponents<UnityEngine.UI.Text> ();

		foreach (var img in uiImages) {
			if(img.tag != "NotFade") img.color = new Color (img.color.r, img.color.g, img.color.b, a);
		}
		foreach (var text in uiTexts) {
			if(text.tag != "NotFade") text.color = new Color (text.color.r, text.color.g, text.color.b, a);
		}
		foreach (var img in uiImages1) {
			if(img.tag != "NotFade") img.color = new Color (img.color.r, img.color.g, img.color.b, a);
		}
		foreach (var text in uiTexts1) {
			if(text.tag != "NotFade") text.color = new Color (text.color.r, text.color.g, text.color.b, a);
		}
	}

	public void BuyClueWithCoinsData(){
		// Marks the clue used and plays the spend animation for the current clue price.
		GM.StageData.SetCurr().hasUsedClue = true;
		GM.GameMgr.SpendCoinAnimation (GM.GameMgr.ClueCostCoin ());
		GM.GameMgr.SpentCoins ("Clue");
	}

	public void BuyClueWithTicketData()
    {
		GM.StageData.SetCurr().hasUsedClue = true;
		// Reached only from the ticket dialog, which is shown only while numOfClueRemain is above
		// 0, so this path stops at zero; the count is then written to disk.
		OG.Datastore.GameDb.numOfClueRemain -= 1;
        OG.Datastore.SaveGameDbToDisk();
	}

    public void EnableTouch()
    {
        DisableTouchPanel.SetActive(false);
    }
    public void DisableTouch()
    {
        DisableTouchPanel.SetActive(true);
    }

    public void PrepareCostPrice()
    {
        // In the paid version every badge child stays hidden as PrepareView left it.
        if (OGKey.IsPaidVersion) return;

        CostCoinValueImage.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GM.GameMgr.ClueCostCoin().ToString ();
        FreeRemainImage.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = string.Format(I2.Loc.ScriptLocalization.Get("Clue_FreeRemainText"), OG.Datastore.GameDb.numOfClueRemain);
        // Price above 0 with no tickets shows the coin badge, for example "30" for a price of 30.
        // Price above 0 with tickets shows the free-remaining badge. Any other price, such as 0,
        // shows child 2.
        if (GM.GameMgr.ClueCostCoin() > 0 && OG.Datastore.GameDb.numOfClueRemain < 1) {
            CostCoinValueImage.transform.GetChild(0).gameObject.SetActive(true);
            CostCoinValueImage.transform.GetChild(1).gameObject.SetActive(true);
            CostCoinValueImage.SetActive(true);
        }
        else if (GM.GameMgr.ClueCostCoin() > 0 && OG.Datastore.GameDb.numOfClueRemain > 0){
            FreeRemainImage.SetActive(true);
        }
        else {
            CostCoinValueImage.SetActive(true);
            CostCoinValueImage.transform.GetChild(2).gameObject.SetActive(true);
        }
    }

	public void OnOKButtonDown(){
		// The solution is prepared on the stage scene before this panel closes and resources are
		// unloaded.
		GM.SceneMgr.GetScene<StageScene> ().PrepareClueSolution ();

		StopAllCoroutines ();
		GM.GameMgr.CloseClueScene();
		GM.GameMgr.UnloadResources();

	}

	public void OnRevealBtnDown() {
		// Touch stays blocked until whichever animation is started below calls EnableTouch at its
		// end.
		DisableTouch ();
		if (GM.GameMgr.ClueCostCoin() > 0 ) { // Use Coin
			// The test is strictly greater, so with a price of 30 and exactly 30 coins the fake
			// wiggle runs and then leads to the coin confirmation dialog. Direct purchase also
			// needs the dialog to have been confirmed once before.
			if (OG.Datastore.GameDb.TotalCoins > GM.GameMgr.ClueCostCoin() && OG.Datastore.GameDb.hasShownBuyClueWithCoinAlert) { //Can use coin || has seen the buy dialog once
				StartCoroutine ("RevealOpenHandAnimation");
				BuyClueWithCoinsData ();
				OG.AnalyticsDmz.LogRevealClueEvent ();
			} else { //Don't have enough coin, or havn't see the dialog yet. Reveal Fake AND SHOW DIALOG CHECK IN COROUTINE
				StopCoroutine ("RevealFakeOpenHandAnimation");
				StartCoroutine ("RevealFakeOpenHandAnimation");
			}
		} else {//Free
			// A zero price reveals at once, with no dialog and no spend.
			StartCoroutine ("RevealOpenHandAnimation");
			GM.StageData.SetCurr().hasUsedClue = true;
			OG.AnalyticsDmz.LogRevealClueEvent();
		}
	}

	public void OnCloseBtnDown(){
		OnOKButtonDown ();
	}

    public override void OnBackBtnClick() {
        OnCloseBtnDown();
    }

	private void ShowCoinRevealAlert(){
		var title = I2.Loc.ScriptLocalization.Get ("Alert_RevealConfirmationText");
		var message = string.Format(I2.Loc.ScriptLocalization.Get ("Alert_RevealClueMessageText"), GM.GameMgr.ClueCostCoin ());
		var btn1 =I2.Loc.ScriptLocalization.Get ("Alert_NoThanksButtonText");
		var btn2 = I2.Loc.ScriptLocalization.Get ("Alert_SureButtonText");

		if (GM.GameMgr.ClueCostCoin () == 0) {
			// The free wording replaces the coin message when the price is 0.
			message = I2.Loc.ScriptLocalization.Get ("Alert_RevealClueFreeMessageText");
		}

		OnAlertDismissedDelegate alertDelegate = delegate (int btnIdx) {
			// Button 0 is "No thanks"; touch was already re-enabled by the fake animation, so
			// nothing more is needed.
			if (btnIdx == 0)
				return;
			StartCoroutine ("RevealOpenHandAnimation");
			// Set on confirmation so later reveals with enough coins skip this dialog.
			OG.Datastore.GameDb.hasShownBuyClueWithCoinAlert = true;
			BuyClueWithCoinsData ();
		};
		OGNativeHelper.Instance.ShowAlert (title, message, btn1, btn2, alertDelegate);
	}

	private void ShowTicketRevealAlert(){
		var title = I2.Loc.ScriptLocalization.Get ("Alert_RevealConfirmationText");
		var message = I2.Loc.ScriptLocalization.Get ("Alert_RevealClueTicketMessageText");
		var btn1 =I2.Loc.ScriptLocalization.Get ("Alert_NoThanksButtonText");
		var btn2 = I2.Loc.ScriptLocalization.Get ("Alert_SureButtonText");

		OnAlertDismissedDelegate alertDelegate = delegate (int btnIdx) {
			// Declining leaves the ticket count untouched; confirming opens the hands and spends
			// one ticket.
			if (btnIdx == 0)
				return;
			StartCoroutine ("RevealOpenHandAnimation");
			BuyClueWithTicketData ();
		};
		OGNativeHelper.Instance.ShowAlert (title, message, btn1, btn2, alertDelegate);
	}



	#region Animation
	IEnumerator PlayShowCluePanelAnimation() {
        // The tweens start only once the enabling frame has ended.
        yield return new WaitForEndOfFrame ();

		LeanTween.alpha (BackgroungImage.GetComponent<RectTransform>(), 0.9f, 0.4f).setEase(LeanTweenType.easeInOutSine);

		ClueImage.SetActive (true);

		// A used clue or an opening from the clue button fades the panel in place; any other
		// opening slides it up.
		if (GM.StageData.Get().hasUsedClue || GM.GameMgr.IsClueBtnClick) {
			SetClueImageAlpha (0);
			var time = 0.4f;

			var uiImages = ClueImage.GetComponentsInChildren<UnityEngine.UI.Image> ();
			var uiTexts = ClueImage.GetComponentsInChildren<UnityEngine.UI.Text> ();
			var uiImages1 = ClueImage.GetComponents<UnityEngine.UI.Image> ();
			var uiTexts1 = ClueImage.GetComponents<UnityEngine.UI.Text> ();

			foreach (var img in uiImages) {
				// The tag test guards only the colour change; the alpha tween to 1 below runs for
				// every element, NotFade ones included.
				if(img.tag != "NotFade")  img.color = img.color - Color.black;
				LeanTween.alpha(img.GetComponent<RectTransform>(), 1f, time);
			}
			foreach (var text in uiTexts) {
				if(text.tag != "NotFade")  text.color = text.color - Color.black;
				LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1f, time);
			}
			foreach (var img in uiImages1) {
				if(img.tag != "NotFade")  img.color = img.color - Color.black;
				LeanTween.alpha(img.GetComponent<RectTransform>(), 1f, time);
			}
			foreach (var text in uiTexts1) {
				if(text.tag != "NotFade")  text.color = text.color - Color.black;
				LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1f, time);
			}
			yield return new WaitForSeconds (time);
		} else {
			// It starts 1451 units below, rises to y 0 over 0.4 s, and the wait of 0.5 s leaves a
			// short margin.
			ClueImage.GetComponent<RectTransform>().localPosition = new Vector3 (0, -1451, 0);

			SetClueImageAlpha (1);

			var time = 0.4f;
			ClueImage.GetComponent<RectTransform>().anchoredPosition = (Vector3.down * 1451f);
			LeanTween.moveLocalY(ClueImage, 0, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds (0.5f);
		}

		// Reset so that the next opening not triggered by the clue button uses the slide.
		GM.GameMgr.IsClueBtnClick = false;

		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// The hands part from ±510 to ±590 and tilt ±10 degrees over 0.25 s, close again, and after
	/// another 0.1 s (0.6 s in all) a dialog is chosen.
	/// </summary>
	IEnumerator RevealFakeOpenHandAnimation(){
        float time = 0.25f;

        LeanTween.moveX(LockHandGroup.transform.GetChild(0).GetComponent<RectTransform>(), -590f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateZ(LockHandGroup.transform.GetChild(0).gameObject, 10f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveX(LockHandGroup.transform.GetChild(1).GetComponent<RectTransform>(), 590f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateZ(LockHandGroup.transform.GetChild(1).gameObject, -10f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        LeanTween.moveX(LockHandGroup.transform.GetChild(0).GetComponent<RectTransform>(), -510f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateZ(LockHandGroup.transform.GetChild(0).gameObject, 0, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveX(LockHandGroup.transform.GetChild(1).GetComponent<RectTransform>(), 510f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateZ(LockHandGroup.transform.GetChild(1).gameObject, 0, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time+0.1f);

        // Tickets take priority over coins. With no tickets and too few coins, the first time
        // shows the no-coin alert and later times open the free-coin scene; otherwise the coin
        // confirmation is shown.
        if (OG.Datastore.GameDb.numOfClueRemain > 0 ) { //Ticket popup dialog
    		ShowTicketRevealAlert();
        }else if (OG.Datastore.GameDb.TotalCoins < GM.GameMgr.ClueCostCoin()){
			if (OG.Datastore.GameDb.hasShownNoCoinAlert) {
				GM.GameMgr.PopUpFreeCoinScene (true);
			} else {
				GM.GameMgr.ShowNoCoinAlert ("Clue");
			}
		} else { //Enough coins //Confirm save, Notice box
			ShowCoinRevealAlert ();
		}

		EnableTouch ();
	}

	IEnumerator RevealOpenHandAnimation(){
        // Blocks touch itself as well, because it is also started from the dialog callbacks after
        // touch was re-enabled.
        DisableTouch();

        float time = 0.8f;
        // After a 0.8 s pause, the hands, badge, buttons and clue text all tween together for 0.8
        // s, so the whole reveal takes about 1.6 s.
        yield return new WaitForSeconds(time);
        LeanTween.moveX(LockHandGroup.transform.GetChild(0).GetComponent<RectTransform>(), -1300f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateZ(LockHandGroup.transform.GetChild(0).gameObject, 50f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveX(LockHandGroup.transform.GetChild(1).GetComponent<RectTransform>(), 1300f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.rotateZ(LockHandGroup.transform.GetChild(1).gameObject, -50f, time).setEase(LeanTweenType.easeInOutSine);

        var coinImgs = CostCoinValueImage.GetComponentsInChildren<UnityEngine.UI.Image> ();
		var coinTexts = CostCoinValueImage.GetComponentsInChildren<UnityEngine.UI.Text> ();

        foreach (var img in coinImgs)
        {
            LeanTween.alpha(img.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        }
        foreach (var txt in coinTexts)
        {
            LeanTween.textAlpha(txt.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        }

        //Tween alpha hide buttons
        var btnImgs = LockBtnGroup.GetComponentsInChildren<UnityEngine.UI.Image>();
        var btnTexts = LockBtnGroup.GetComponentsInChildren<UnityEngine.UI.Text>();
        foreach (var img in btnImgs)
        {
            LeanTween.alpha(img.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        }
        foreach (var txt in btnTexts)
        {
            LeanTween.textAlpha(txt.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
        }

        // Near-instant alpha 0 before activation keeps the text from flashing at full opacity.
        LeanTween.textAlpha(ClueText.GetComponent<RectTransform>(), 0, 0.01f);
        ClueText.SetActive(true);
        LeanTween.textAlpha(ClueText.GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);

        // Hidden only after the fades finish, so the lock disappears after it has become
        // invisible.
        LockClueGroup.SetActive(false);


        EnableTouch();

	}

	IEnumerator CostCoinValueShowAnimation(){

		// Sibling index 1 keeps the badges behind later siblings while they rise from -500. They
		// are moved to last before settling, so they land on top.
		CostCoinValueImage.transform.SetSiblingIndex (1);
        FreeRemainImage.transform.SetSiblingIndex(1);
        CostCoinValueImage.GetComponent<RectTransform>().localPosition = new Vector3(CostCoinValueImage.GetComponent<RectTransform>().localPosition.x , -500 );
        FreeRemainImage.GetComponent<RectTransform>().localPosition = new Vector3(FreeRemainImage.GetComponent<RectTransform>().localPosition.x, -500);
        var time = 0.4f;

        yield return new WaitForSeconds (0.3f);
        // The price is filled in 0.3 s in, once the badge is already parked below view.
        PrepareCostPrice ();
        yield return new WaitForSeconds (0.1f);

        time = 0.2f;
		// Rising to -370 and then dropping to -403 gives a short overshoot, each step taking 0.2
		// s.
		LeanTween.moveY(CostCoinValueImage.GetComponent<RectTransform>(), -370f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveY(FreeRemainImage.GetComponent<RectTransform>(), -370f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds (time);

        CostCoinValueImage.transform.SetAsLastSibling();
        FreeRemainImage.transform.SetAsLastSibling();
		LeanTween.moveY(CostCoinValueImage.GetComponent<RectTransform>(), -403f, time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveY(FreeRemainImage.GetComponent<RectTransform>(), -403f, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);

	}
	#endregion

	public void OnPreviousStageBtnClick(){
		// Only the stored number changes; the text is fetched again with the current stage sku and
		// the lock state is not re-checked.
		clueStageNum--;
		ClueText.GetComponent<UnityEngine.UI.Text>().text = I2.Loc.ScriptLocalization.Get("Clue" + GM.StageData.Get().sku + "_ClueText");
	}

	public void OnNextStageBtnClick(){
		clueStageNum++;
		ClueText.GetComponent<UnityEngine.UI.Text>().text = I2.Loc.ScriptLocalization.Get("Clue" + GM.StageData.Get().sku + "_ClueText");
	}

	public void OnLockHandBtnClick(){
		isGameHackHideHand = !isGameHackHideHand;
        // The hands and button alpha are reset before the lock is shown or hidden, so a lock shown
        // again after a reveal appears closed and opaque.
        PrepareLockClueView();
        LockClueGroup.SetActive(isGameHackHideHand);
		
	}

}

/*
 * Shows a stage's solution over the paused game, lets the player step through the solutions of
 * other stages, and unlocks a locked solution by spending a free ticket or coins. OnViewEnable
 * pauses the game and destroys any old panel. PrepareView then loads a stage-specific prefab under
 * SolutionStagePanel, and PlayShowSolutionPanelAnimation fades or slides it in and calls
 * IsShowLockImage to decide whether it is locked. solutionStageNum and isSolutionLock are shared
 * by the button handlers, the coroutines and the alpha helpers. A reveal goes from OnRevealBtnDown
 * to an alert or a shake coroutine, then to a Buy*Data method, and finally to
 * RevealHandOpenAnimation, which opens the lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SolutionScene : BaseScene
{
	public GameObject BackgroungImage;
	public GameObject SolutionText;
	public GameObject SolutionStagePanel;
	public GameObject SolutionPanel;
	public Text SolutionTitleText;
	public GameObject LockSolutionGroup;
	public GameObject StageNumImage;
	public GameObject LockBtnGroup;
	public GameObject PrevSolutionBtn;
	public GameObject NextSolutionBtn;
	public GameObject CostCoinValueImage;
	public GameObject FreeRemainImage;
	public GameObject DisableTouchPanel;
	public GameObject GameHackGroup;

	/// <summary>
	/// The prefab instance now parented under SolutionStagePanel. PrepareView and
	/// InstantiateSolutionAndPrepareView replace it, and CloseAllSolution destroys it.
	/// </summary>
	private GameObject m_currentStagePanel;
	/// <summary>
	/// The stage whose solution is shown. It starts at CurStageNum, or CurStageNum - 1 for a
	/// previous-stage view, and the next and previous buttons move it.
	/// </summary>
	private int solutionStageNum;
	/// <summary>
	/// True when the view was opened for the previous stage. It picks the title, limits the next
	/// button and makes the show animation fade instead of slide.
	/// </summary>
	private bool isPrevSolution;
	/// <summary>
	/// Starts locked. IsShowLockImage and both purchase methods update it, and the coroutines play
	/// the solution animation only when it is false.
	/// </summary>
	private bool isSolutionLock = true;
	private bool isGameHackHideHand = true;

	/// <summary>
	/// CloseAllSolution must run before PrepareView: it destroys the children present now, so the
	/// panel PrepareView creates afterwards survives. The background starts at alpha 0 so the show
	/// coroutine can tween it up to 0.9, and the button colours need the solutionStageNum that
	/// PrepareView sets.
	/// </summary>
	protected override void OnViewEnable()
	{
		GM.GameMgr.Pause();
		CloseAllSolution();
		PrepareView();
		BackgroungImage.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
		BackgroungImage.SetActive(true);
		RefreshNextAndPreviousBtnColor();
		StopAllCoroutines();
		StartCoroutine("PlayShowSolutionPanelAnimation");
	}

	protected override void OnViewDisable()
	{
		GM.GameMgr.Resume();
	}

	public void PrepareView()
	{
		SolutionPanel.SetActive(false);
		FreeRemainImage.SetActive(false);
		CostCoinValueImage.SetActive(false);
		isPrevSolution = false;

		// The flag is consumed here and reset, so the next opening defaults to the current stage.
		if (GM.GameMgr.IsPrevSolutionClick)
		{
			isPrevSolution = true;
			// With CurStageNum 5, this loads the prefab for stage 4's sku, and solutionStageNum
			// below becomes 4.
			m_currentStagePanel = (GameObject.Instantiate(Resources.Load("Prefabs/SolutionScene/SolutionPanel" + GM.StageData.Get(GM.GameMgr.CurStageNum - 1).sku)) as GameObject);
			SolutionTitleText.text = I2.Loc.ScriptLocalization.Get("Solution_SolutionTitleText2");
			GM.GameMgr.IsPrevSolutionClick = false;
		}
		else
		{
			isPrevSolution = false;
			m_currentStagePanel = (GameObject.Instantiate(Resources.Load("Prefabs/SolutionScene/SolutionPanel" + GM.StageData.Get().sku)) as GameObject);
			SolutionTitleText.text = I2.Loc.ScriptLocalization.Get("Solution_SolutionTitleText");
		}

		if (!isPrevSolution)
		{
			solutionStageNum = GM.GameMgr.CurStageNum;
		}
		else
		{
			solutionStageNum = GM.GameMgr.CurStageNum - 1;
		}

		// Resets the text to its default spot before the stage panel's SetSolutionTextPosition can
		// move it for this stage.
		SolutionText.transform.localPosition = new Vector3(0, -300);
		m_currentStagePanel.GetComponent<SolutionStagePanel>().SetSolutionTextPosition();
		m_currentStagePanel.transform.SetParent(this.SolutionStagePanel.transform);
		m_currentStagePanel.transform.localScale = Vector3.one;
		// Zero offsets put the panel's edges on its anchors inside the holder.
		m_currentStagePanel.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		m_currentStagePanel.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		m_currentStagePanel.SetActive(true);

		SolutionText.GetComponent<Text>().text = m_currentStagePanel.GetComponent<SolutionStagePanel>().GetSolutionText();
		// The text starts transparent. The show, navigation or reveal coroutines later tween its
		// alpha to 1 once the solution is unlocked.
		SolutionText.GetComponent<Text>().color = new Color32(255, 182, 7, 0);
		StageNumImage.transform.GetChild(0).GetComponent<Text>().text = "Q" + solutionStageNum;
		// The stage label is filled in but stays hidden until PrepareStageNumView shows it during
		// navigation.
		StageNumImage.SetActive(false);

		GameHackGroup.SetActive(GM.GameMgr.IsGameHackEnabled || OGKey.IsDevMode);
	}

	/// <summary>
	/// Rebuilds the panel for stage Num using the same layout steps as PrepareView, but leaves the
	/// title, the flags and solutionStageNum alone. CloseAllSolution also stops every coroutine, so
	/// callers start their coroutines after this call.
	/// </summary>
	public void InstantiateSolutionAndPrepareView(int Num)
	{
		CloseAllSolution();
		m_currentStagePanel = (GameObject.Instantiate(Resources.Load("Prefabs/SolutionScene/SolutionPanel" + GM.StageData.Get(Num).sku)) as GameObject);

		CostCoinValueImage.transform.GetChild(0).GetComponent<Text>().text = GM.GameMgr.SolutionCostCoin().ToString();

		SolutionText.transform.localPosition = new Vector3(0, -300);
		m_currentStagePanel.GetComponent<SolutionStagePanel>().SetSolutionTextPosition();
		m_currentStagePanel.transform.SetParent(this.SolutionStagePanel.transform);
		m_currentStagePanel.transform.localScale = Vector3.one;
		m_currentStagePanel.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		m_currentStagePanel.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		m_currentStagePanel.SetActive(true);

		SolutionText.GetComponent<Text>().text = m_currentStagePanel.GetComponent<SolutionStagePanel>().GetSolutionText();
		SolutionText.GetComponent<Text>().color = new Color32(255, 182, 7, 0);
	}

	/// <summary>
	/// Destroy is deferred until the end of the frame. Besides removing the panels, this unloads
	/// resources and stops every coroutine on this component, including the ones started by name.
	/// </summary>
	public void CloseAllSolution()
	{
		foreach (Transform child in this.SolutionStagePanel.transform)
		{
			Destroy(child.gameObject);
		}

		GM.GameMgr.UnloadResources();
		StopAllCoroutines();
	}

	/// <summary>
	/// Sets CanvasRenderer alpha at once, with no tween, on SolutionPanel and its descendants.
	/// CrossFadeAlpha later tweens from these values.
	/// </summary>
	public void SetSolutionAlpha(float a)
	{
		foreach (Image img in SolutionPanel.GetComponentsInChildren<Image>())
		{
			img.gameObject.GetComponent<CanvasRenderer>().SetAlpha(a);
		}

		foreach (Text txt in SolutionPanel.GetComponentsInChildren<Text>())
		{
			txt.gameObject.GetComponent<CanvasRenderer>().SetAlpha(a);
		}

		foreach (Image img in SolutionPanel.GetComponents<Image>())
		{
			img.gameObject.GetComponent<CanvasRenderer>().SetAlpha(a);
		}

		foreach (Text txt in SolutionPanel.GetComponents<Text>())
		{
			txt.gameObject.GetComponent<CanvasRenderer>().SetAlpha(a);
		}

		// When hiding a locked solution, the lock images are kept at full alpha so the closed
		// hands stay visible, and the solution text stays transparent.
		if (a == 0.0f)
		{
			if (isSolutionLock == true)
			{
				foreach (Image img in LockSolutionGroup.transform.GetComponentsInChildren<Image>())
				{
					img.gameObject.GetComponent<CanvasRenderer>().SetAlpha(1);
				}
				SolutionText.GetComponent<Text>().color = new Color32(255, 182, 7, 0);
			}
		}
	}

	/// <summary>
	/// Resets everything to 0 first so CrossFadeAlpha has a known start, then fades to 1 over 0.4
	/// s. The true argument makes the fade ignore Time.timeScale.
	/// </summary>
	public void SolutionFadeIn()
	{
		SetSolutionAlpha(0.0f);

		float time = 0.4f;

		foreach (Image img in SolutionPanel.GetComponentsInChildren<Image>())
		{
			img.CrossFadeAlpha(1.0f, time, true);
		}

		foreach (Text txt in SolutionPanel.GetComponentsInChildren<Text>())
		{
			txt.CrossFadeAlpha(1.0f, time, true);
		}

		foreach (Image img in SolutionPanel.GetComponents<Image>())
		{
			img.CrossFadeAlpha(1.0f, time, true);
		}

		foreach (Text txt in SolutionPanel.GetComponents<Text>())
		{
			txt.CrossFadeAlpha(1.0f, time, true);
		}
	}

	/// <summary>
	/// Mirrors SolutionFadeIn, but elements tagged "NotFade" keep their current alpha.
	/// </summary>
	public void SolutionFadeOut()
	{
		GM.GameMgr.CloseLikeScene();

		float time = 0.4f;

		foreach (Image img in SolutionPanel.GetComponentsInChildren<Image>())
		{
			if (img.tag != "NotFade")
			{
				img.CrossFadeAlpha(0.0f, time, true);
			}
		}

		foreach (Text txt in SolutionPanel.GetComponentsInChildren<Text>())
		{
			if (txt.tag != "NotFade")
			{
				txt.CrossFadeAlpha(0.0f, time, true);
			}
		}

		foreach (Image img in SolutionPanel.GetComponents<Image>())
		{
			if (img.tag != "NotFade")
			{
				img.CrossFadeAlpha(0.0f, time, true);
			}
		}

		foreach (Text txt in SolutionPanel.GetComponents<Text>())
		{
			if (txt.tag != "NotFade")
			{
				txt.CrossFadeAlpha(0.0f, time, true);
			}
		}
	}

	/// <summary>
	/// A solution is unlocked if it was already bought for that stage or if the stage is below
	/// highestStageNum. For example, with highestStageNum 10, stage 7 is unlocked, while stage 10
	/// without hasUsedSolution is locked.
	/// </summary>
	public void IsShowLockImage()
	{
		if (GM.StageData.Get(solutionStageNum).hasUsedSolution || solutionStageNum < GameDb.highestStageNum)
		{
			isSolutionLock = false;
			LockSolutionGroup.SetActive(false);
		}
		else
		{
			isSolutionLock = true;

			PrepareLockSolutionView();

			LockSolutionGroup.SetActive(true);
			SolutionText.GetComponent<Text>().color = new Color32(255, 182, 7, 0);

			// Stopping the coroutine before starting it means only one cost-badge animation runs
			// at a time.
			StopCoroutine("CostCoinValueShowAnimation");
			StartCoroutine("CostCoinValueShowAnimation");
		}
	}

	/// <summary>
	/// Puts the two hands (children 0 and 1 of the group's first child) back in their closed pose
	/// at x ±510, y -360 with no rotation, and sets the buttons to full alpha. This undoes what
	/// RevealHandOpenAnimation leaves behind, so the lock can be shown again.
	/// </summary>
	public void PrepareLockSolutionView()
	{
		LockSolutionGroup.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector2(-510, -360);
		LockSolutionGroup.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localRotation = Quaternion.identity;
		LockSolutionGroup.transform.GetChild(0).GetChild(1).GetComponent<RectTransform>().localPosition = new Vector2(510, -360);
		LockSolutionGroup.transform.GetChild(0).GetChild(1).GetComponent<RectTransform>().localRotation = Quaternion.identity;

		foreach (Image img in LockBtnGroup.GetComponentsInChildren<Image>())
		{
			img.color = new Color(img.color.r, img.color.g, img.color.b, 1.0f);
		}

		foreach (Text txt in LockBtnGroup.GetComponentsInChildren<Text>())
		{
			txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, 1.0f);
		}
	}

	/// <summary>
	/// Grey (90) marks a button as unusable and gold (255,182,7) as usable. These conditions are
	/// the same as the guards in the two navigation handlers. For example, with CurStageNum 5, a
	/// previous-stage view on stage 4 and stage 5 not yet bought, Next is grey.
	/// </summary>
	public void RefreshNextAndPreviousBtnColor()
	{
		if (solutionStageNum >= GM.GameMgr.CurStageNum || (solutionStageNum == (GM.GameMgr.CurStageNum - 1) && isPrevSolution && !GM.StageData.Get().hasUsedSolution))
		{
			NextSolutionBtn.GetComponent<Image>().color = new Color32(90, 90, 90, 255);
		}
		else
		{
			NextSolutionBtn.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
		}

		if (solutionStageNum < 1)
		{
			PrevSolutionBtn.GetComponent<Image>().color = new Color32(90, 90, 90, 255);
		}
		else
		{
			PrevSolutionBtn.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
		}
	}

	// Data

	public void BuySolutionWithCoinsData()
	{
		// Marks the stage that SetCurr() returns as used. When the cost is 0 the spend animation
		// is skipped, but SpentCoins is still called.
		GM.StageData.SetCurr().hasUsedSolution = true;

		if (GM.GameMgr.SolutionCostCoin() != 0)
		{
			GM.GameMgr.SpendCoinAnimation(GM.GameMgr.SolutionCostCoin());
		}

		isSolutionLock = false;
		GM.GameMgr.SpentCoins("Solution");
	}

	/// <summary>
	/// Uses up one free ticket and saves GameDb straight away, so the lower count is kept on disk.
	/// </summary>
	public void BuySolutionWithticketData()
	{
		GM.StageData.SetCurr().hasUsedSolution = true;
		GameDb.numOfSolutionRemain--;
		isSolutionLock = false;
		Datastore.SaveGameDbToDisk();
	}

	public void EnableTouch()
	{
		DisableTouchPanel.SetActive(false);
	}

	public void DisableTouch()
	{
		DisableTouchPanel.SetActive(true);
	}

	/// <summary>
	/// Cancels any tween still running on the label from a previous navigation, then restores both
	/// alphas, because HideStageNumAnimation leaves them at 0.
	/// </summary>
	public void PrepareStageNumView()
	{
		LeanTween.cancel(StageNumImage.gameObject);

		StageNumImage.SetActive(true);
		StageNumImage.transform.GetChild(0).GetComponent<Text>().text = "Q" + solutionStageNum;
		StageNumImage.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 182, 7, 255);
		StageNumImage.GetComponent<Image>().color = new Color32(36, 36, 36, 255);
	}

	/// <summary>
	/// In the paid version neither badge appears. Otherwise the free-ticket badge shows when
	/// tickets remain, and the coin-cost badge shows when none do. For example, 2 tickets reads "2
	/// FREE REMAIN". Both labels are updated in either case.
	/// </summary>
	public void PrepareCostPrice()
	{
		if (OGKey.IsPaidVersion)
		{
			return;
		}

		if (GameDb.numOfSolutionRemain > 0)
		{
			FreeRemainImage.SetActive(true);
		}
		else
		{
			CostCoinValueImage.SetActive(true);
		}

		CostCoinValueImage.transform.GetChild(0).GetComponent<Text>().text = GM.GameMgr.SolutionCostCoin().ToString();
		FreeRemainImage.transform.GetChild(0).GetComponent<Text>().text = GameDb.numOfSolutionRemain + " FREE REMAIN";
	}

	//
	// Button Events
	//

	public void OnOKButtonDown()
	{
		// Stopping all coroutines first keeps pending animations from touching the panel that the
		// hide coroutine is about to destroy.
		GM.SceneMgr.GetScene<StageScene>().PrepareClueSolution();
		StopAllCoroutines();
		StartCoroutine("PlayHideSolutionPanelAnimation");
	}

	public void OnNextStageSolutionBtnDown()
	{
		// The same condition that greys out the Next button.
		if (solutionStageNum >= GM.GameMgr.CurStageNum || (solutionStageNum == (GM.GameMgr.CurStageNum - 1) && isPrevSolution && !GM.StageData.Get().hasUsedSolution))
		{
			return;
		}

		// The counter changes before the button colours refresh, so they reflect the new stage.
		// The rebuild stops all coroutines, so the lock check and the label animation are started
		// after it.
		solutionStageNum++;

		RefreshNextAndPreviousBtnColor();

		InstantiateSolutionAndPrepareView(solutionStageNum);
		IsShowLockImage();

		StopCoroutine("HideStageNumAnimation");
		PrepareStageNumView();
		StartCoroutine("HideStageNumAnimation");

		GM.GameMgr.CloseLikeScene();
	}

	public void OnPrevStageSolutionBtnDown()
	{
		// Stops at 0: from stage 1 one more step is allowed, which leaves 0 as the lowest stage
		// shown.
		if (solutionStageNum < 1)
		{
			return;
		}

		solutionStageNum--;

		RefreshNextAndPreviousBtnColor();

		InstantiateSolutionAndPrepareView(solutionStageNum);
		IsShowLockImage();

		StopCoroutine("HideStageNumAnimation");
		PrepareStageNumView();
		StartCoroutine("HideStageNumAnimation");

		GM.GameMgr.CloseLikeScene();
	}

	public void OnCloseBtnDown()
	{
		OnOKButtonDown();
	}

	/// <summary>
	/// Touch is disabled first, and each path enables it again: the ticket alert's cancel button,
	/// or the end of either hand coroutine. Free tickets come first. Coins are spent without an
	/// alert only when the cost is 0, or when the player has strictly more coins than the cost and
	/// has confirmed a coin purchase before. For example, with cost 30 and 30 coins, the shake path
	/// runs and then shows the confirmation alert.
	/// </summary>
	public void OnRevealBtnDown()
	{
		DisableTouch();

		if (GameDb.numOfSolutionRemain > 0)
		{
			ShowTicketRevealAlert();
		}
		else if (GM.GameMgr.SolutionCostCoin() == 0 || (GameDb.TotalCoins > GM.GameMgr.SolutionCostCoin() && GameDb.hasShownBuySolutionWithCoinAlert))
		{
			StartCoroutine("RevealHandOpenAnimation");
			BuySolutionWithCoinsData();
			AnalyticsDmz.LogRevealSolutionEvent();
		}
		else
		{
			StopCoroutine("RevealFakeHandOpenAnimation");
			StartCoroutine("RevealFakeHandOpenAnimation");
		}
	}

	public override void OnBackBtnClick()
	{
		OnCloseBtnDown();
	}

	private void ShowEnoughCoinsRevealAlert()
	{
		string title = I2.Loc.ScriptLocalization.Get("Alert_RevealConfirmationText");
		string message = String.Format(I2.Loc.ScriptLocalization.Get("Alert_RevealSolutionMessageText"), GM.GameMgr.SolutionCostCoin());
		string cancelButtonText = I2.Loc.ScriptLocalization.Get("Alert_NoThanksButtonText");
		string otherButtonText = I2.Loc.ScriptLocalization.Get("Alert_SureButtonText");

		// Button 0 cancels. RevealFakeHandOpenAnimation has already enabled touch by then, so
		// nothing needs restoring. Confirming sets hasShownBuySolutionWithCoinAlert, so later
		// reveals with enough coins skip this alert.
		OnAlertDismissedDelegate dismissDelegate = delegate(int btnIdx)
		{
			if (btnIdx == 0)
			{
				return;
			}

			StartCoroutine("RevealHandOpenAnimation");
			GameDb.hasShownBuySolutionWithCoinAlert = true;
			BuySolutionWithCoinsData();
		};

		Singleton<OGNativeHelper>.Instance.ShowAlert(title, message, cancelButtonText, otherButtonText, dismissDelegate);
	}

	private void ShowTicketRevealAlert()
	{
		string title = I2.Loc.ScriptLocalization.Get("Alert_RevealConfirmationText");
		string message = I2.Loc.ScriptLocalization.Get("Alert_RevealSolutionTicketMessageText");
		string cancelButtonText = I2.Loc.ScriptLocalization.Get("Alert_NoThanksButtonText");
		string otherButtonText = I2.Loc.ScriptLocalization.Get("Alert_SureButtonText");

		// Cancelling enables touch again, because OnRevealBtnDown disabled it before showing this
		// alert.
		OnAlertDismissedDelegate dismissDelegate = delegate(int btnIdx)
		{
			if (btnIdx == 0)
			{
				EnableTouch();
				return;
			}

			StartCoroutine("RevealHandOpenAnimation");
			BuySolutionWithticketData();
		};

		Singleton<OGNativeHelper>.Instance.ShowAlert(title, message, cancelButtonText, otherButtonText, dismissDelegate);
	}

	// 
	// Coroutines
	//

	IEnumerator PlayShowSolutionPanelAnimation()
	{
		// The background fades to 0.9 over 0.4 s. A solution that is bought, from the previous
		// stage or opened from the solution button fades in. Otherwise the panel slides up from y
		// -1573 to 0 over 0.4 s, with a 0.5 s wait. Only after that does an unlocked solution
		// start animating.
		float time = 0.4f;

		LeanTween.alpha(BackgroungImage.GetComponent<RectTransform>(), 0.9f, 0.4f).setEase(LeanTweenType.easeInOutSine);
		SolutionPanel.SetActive(true);
		IsShowLockImage();

		if (GM.StageData.Get().hasUsedSolution || isPrevSolution || GM.GameMgr.IsSolutionBtnClick)
		{
			SolutionFadeIn();
			yield return new WaitForSeconds(time);
		}
		else if (GM.GameMgr.IsSolutionBtnClick == false && !isPrevSolution)
		{
			SetSolutionAlpha(1);
			SolutionPanel.transform.localPosition = new Vector3(0, -1573, 0);
			time = 0.4f;

			SolutionPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.down * 1573;
			LeanTween.moveLocalY(SolutionPanel, 0, time).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.5f);
		}

		GM.GameMgr.IsSolutionBtnClick = false;

		if (isSolutionLock == false)
		{
			m_currentStagePanel.GetComponent<SolutionStagePanel>().PlaySolutionAnimation();
			LeanTween.textAlpha(SolutionText.GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);
		}
	}

	/// <summary>
	/// Closes the scene through GameMgr, hides the panel and destroys the prefab instance.
	/// </summary>
	IEnumerator PlayHideSolutionPanelAnimation()
	{
		GM.GameMgr.CloseLikeScene();
		GM.GameMgr.CloseSolutionScene();
		SolutionPanel.SetActive(false);
		CloseAllSolution();

		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// A short shake: the hands spread to ±590 while tilting 10°, return over another 0.25 s, and
	/// then there is a further 0.1 s pause. Touch comes back before the choice is made. Tickets
	/// lead to the ticket alert. Too few coins lead to the free-coin popup, or to the no-coin alert
	/// if that has not been shown yet. Otherwise the purchase confirmation appears.
	/// </summary>
	IEnumerator RevealFakeHandOpenAnimation()
	{
		float time = 0.25f;

		LeanTween.moveX(LockSolutionGroup.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>(), -590, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.rotateZ(LockSolutionGroup.transform.GetChild(0).GetChild(0).gameObject, 10, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveX(LockSolutionGroup.transform.GetChild(0).GetChild(1).GetComponent<RectTransform>(), 590, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.rotateZ(LockSolutionGroup.transform.GetChild(0).GetChild(1).gameObject, -10, time).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(time);

		LeanTween.moveX(LockSolutionGroup.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>(), -510, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.rotateZ(LockSolutionGroup.transform.GetChild(0).GetChild(0).gameObject, 0, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveX(LockSolutionGroup.transform.GetChild(0).GetChild(1).GetComponent<RectTransform>(), 510, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.rotateZ(LockSolutionGroup.transform.GetChild(0).GetChild(1).gameObject, 0, time).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(time + 0.1f);

		EnableTouch();

		if (GameDb.numOfSolutionRemain > 0)
		{
			ShowTicketRevealAlert();
		}
		else if (GameDb.TotalCoins < GM.GameMgr.SolutionCostCoin())
		{
			if (GameDb.hasShownNoCoinAlert)
			{
				GM.GameMgr.PopUpFreeCoinScene(true);
			}
			else
			{
				GM.GameMgr.ShowNoCoinAlert("Solution");
			}
		}
		else if (GameDb.TotalCoins >= GM.GameMgr.SolutionCostCoin())
		{
			ShowEnoughCoinsRevealAlert();
		}
	}

	IEnumerator RevealHandOpenAnimation()
	{
		// Touch is disabled again because the alert paths can reach here with touch enabled.
		DisableTouch();

		float time = 0.8f;

		yield return new WaitForSeconds(time);

		// After a 0.8 s pause, the hands swing off-screen to ±1300 rotating ±50°, while the cost
		// badge and lock buttons fade out over the same 0.8 s.
		LeanTween.moveX(LockSolutionGroup.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>(), -1300, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.rotateZ(LockSolutionGroup.transform.GetChild(0).GetChild(0).gameObject, 50, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveX(LockSolutionGroup.transform.GetChild(0).GetChild(1).GetComponent<RectTransform>(), 1300, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.rotateZ(LockSolutionGroup.transform.GetChild(0).GetChild(1).gameObject, -50, time).setEase(LeanTweenType.easeInOutSine);

		foreach (Image img in CostCoinValueImage.GetComponentsInChildren<Image>())
		{
			LeanTween.alpha(img.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
		}

		foreach (Text txt in CostCoinValueImage.GetComponentsInChildren<Text>())
		{
			LeanTween.textAlpha(txt.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
		}

		foreach (Image img in LockBtnGroup.GetComponentsInChildren<Image>())
		{
			LeanTween.alpha(img.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
		}

		foreach (Text txt in LockBtnGroup.GetComponentsInChildren<Text>())
		{
			LeanTween.textAlpha(txt.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
		}

		yield return new WaitForSeconds(time);

		m_currentStagePanel.GetComponent<SolutionStagePanel>().PlaySolutionAnimation();
		LeanTween.textAlpha(SolutionText.GetComponent<RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);
		LockSolutionGroup.SetActive(false);

		EnableTouch();
	}

	/// <summary>
	/// An unlocked solution starts playing at once. The "Q" label stays for 1.3 s, fades over 0.05
	/// s and is then deactivated. PrepareStageNumView restores its alpha on the next navigation.
	/// </summary>
	IEnumerator HideStageNumAnimation()
	{
		float time = 0.05f;

		if (isSolutionLock == false)
		{
			m_currentStagePanel.GetComponent<SolutionStagePanel>().PlaySolutionAnimation();
			LeanTween.textAlpha(SolutionText.GetComponent<RectTransform>(), 1, 0.5f).setEase(LeanTweenType.easeInOutSine);
		}

		yield return new WaitForSeconds(1.3f);
		LeanTween.alpha(StageNumImage.GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.textAlpha(StageNumImage.transform.GetChild(0).GetComponent<RectTransform>(), 0, time).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(time);
		StageNumImage.SetActive(false);
	}

	/// <summary>
	/// The badges start below, at y -500, placed early among their siblings. After 0.3 s
	/// PrepareCostPrice activates the right one. They rise to -370 over 0.2 s, move to last sibling
	/// so they draw on top, and settle at -403.
	/// </summary>
	IEnumerator CostCoinValueShowAnimation()
	{
		CostCoinValueImage.transform.SetSiblingIndex(1);
		FreeRemainImage.transform.SetSiblingIndex(1);

		CostCoinValueImage.GetComponent<RectTransform>().localPosition = new Vector3(CostCoinValueImage.GetComponent<RectTransform>().localPosition.x, -500);
		FreeRemainImage.GetComponent<RectTransform>().localPosition = new Vector3(FreeRemainImage.GetComponent<RectTransform>().localPosition.x, -500);

		float time = 0.4f;

		yield return new WaitForSeconds(0.3f);

		PrepareCostPrice();

		yield return new WaitForSeconds(0.1f);

		time = 0.2f;
		LeanTween.moveY(CostCoinValueImage.GetComponent<RectTransform>(), -370, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveY(FreeRemainImage.GetComponent<RectTransform>(), -370, time).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(time);

		CostCoinValueImage.transform.SetAsLastSibling();
		FreeRemainImage.transform.SetAsLastSibling();
		LeanTween.moveY(CostCoinValueImage.GetComponent<RectTransform>(), -403, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveY(FreeRemainImage.GetComponent<RectTransform>(), -403, time).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Switches the hand overlay on and off. The hands are reset to their closed pose first, so a
	/// previously opened lock shows correctly.
	/// </summary>
	public void OnLockHandBtnClick()
	{
		isGameHackHideHand = !isGameHackHideHand;
		PrepareLockSolutionView();
		LockSolutionGroup.SetActive(isGameHackHideHand);
	}
}

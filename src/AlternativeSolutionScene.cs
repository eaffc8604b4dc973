/*
 * Shows an animated like prompt for the current stage and then moves the game on. On enable it
 * finds the stage's remote entry by sku. Only if that entry has a like URL does it raise this
 * canvas one sorting step above the Solution canvas, or above the Stage canvas when there is none,
 * and run ShowLikeButton, which also ends by advancing. A like press stops that timeline,
 * registers a one-shot pause-complete handler and opens the URL. That handler's alert then
 * advances the game and grants coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AlternativeSolutionScene : BaseScene
{
	public GameObject m_likeButton;
    public GameObject m_likePanel;
    public GameObject m_likeText;
    public GameObject m_closeButton;
	private int stageNum { get { return GameMgr.AlternativeSolutionNum; } }

	public override void Init()
	{
	}

	protected override void OnViewEnable()
	{
		// Hidden before the URL checks, so a stage with no remote entry or an empty like URL
		// returns with the button and panel still hidden.
		m_likeButton.SetActive(false);
		m_likePanel.SetActive(false);
		m_likeText.GetComponent<Text>().text = "\"Like This Question\"";
		var remoteData = Remote.Config.StageRemoteData.Find(x => x.sku == StageData.Get(stageNum).sku);
		if (remoteData == null) return;
		var url = remoteData.likeUrl;
		if (string.IsNullOrEmpty(url)) return;
		// Clears tweens and coroutines left from an earlier showing, so a second enable never runs
		// two intro timelines at once.
		LeanTween.cancel(m_likeButton);
		StopAllCoroutines();
		// One above the canvas beneath keeps this prompt drawn on top; for example, a Solution
		// canvas at order 5 puts this one at 6.
		if (scenes.Solution != null) {
			m_canvas.GetComponent<Canvas>().sortingOrder = scenes.Solution.m_canvas.GetComponent<Canvas>().sortingOrder + 1;
		} else {
			m_canvas.GetComponent<Canvas>().sortingOrder = scenes.Stage.m_canvas.GetComponent<Canvas>().sortingOrder + 1;
		}
		StartCoroutine("ShowLikeButton");
		AnalyticsDmz.LogAlternativeSolutionBtnShowEvent(stageNum);
	}

	protected override void OnViewDisable()
	{
		LeanTween.cancel(m_likeButton);
		LeanTween.cancel(m_likePanel);
		LeanTween.cancel(m_likeText);
		StopAllCoroutines();
	}

	/// <summary>
	/// Runs in 0.25 s steps: fly in while growing to 2x, grow to 4x, settle at the start position
	/// at 1.8x, then fade in the panel and text, 1 s in all. The close button fades in at 2 s, and
	/// GoToNextStage runs at 7 s unless the coroutine is stopped first.
	/// </summary>
	private IEnumerator ShowLikeButton()
	{
		var time = 0.25f;
		m_likeButton.SetActive(true);
		m_likePanel.SetActive(true);
		// Images start fully clear; for text, subtracting Color.black (0,0,0,1) lowers only alpha,
		// so opaque text turns invisible but keeps its colour for the later fade-in.
		foreach (var child in m_likePanel.GetComponentsInChildren<Image>()) child.color = Color.clear;
		foreach (var child in m_likePanel.GetComponentsInChildren<Text>()) child.color = child.color - Color.black;
		foreach (var child in m_closeButton.GetComponentsInChildren<Image>()) child.color = Color.clear;
		foreach (var child in m_closeButton.GetComponentsInChildren<Text>()) child.color = child.color - Color.black;
		var initPos = m_likeButton.GetComponent<RectTransform>().anchoredPosition;
		m_likeButton.GetComponent<RectTransform>().anchoredPosition = initPos + new Vector2(1000, -500);
		// The button ignores taps while it flies in and takes them again only after the panel fade
		// ends.
		m_likeButton.GetComponent<Image>().raycastTarget = false;
		m_likeButton.transform.localScale = Vector3.zero;
		LeanTween.move(m_likeButton.GetComponent<RectTransform>(), initPos + new Vector2(0, 500), time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scale(m_likeButton, Vector3.one * 2, time).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(time);
		LeanTween.scale(m_likeButton, Vector3.one * 4, time).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds(time);
		LeanTween.move(m_likeButton.GetComponent<RectTransform>(), initPos, time).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scale(m_likeButton, Vector3.one * 1.8f, time).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds(time);
		LeanTween.alpha(m_likePanel.GetComponent<RectTransform>(), 0.75f, time);
		LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 1f, time);
		yield return new WaitForSeconds(time);
		m_likeButton.GetComponent<Image>().raycastTarget = true;
		StartCoroutine("ShakeLikeButton");
        StartCoroutine("ChangeText");
        yield return new WaitForSeconds(1f);
		foreach (var child in m_closeButton.GetComponentsInChildren<Image>()) LeanTween.alpha(child.GetComponent<RectTransform>(), 0.75f, time);
		foreach (var child in m_closeButton.GetComponentsInChildren<Text>()) LeanTween.textAlpha(child.GetComponent<RectTransform>(), 1f, time);
		yield return new WaitForSeconds(5f);
		GoToNextStage();
    }

    private IEnumerator ShakeLikeButton()
    {
        while (true)
        {
            LeanTween.rotate(m_likeButton.GetComponent<RectTransform>(), -10, 0.1f);
            yield return new WaitForSeconds(0.1f);
            LeanTween.rotate(m_likeButton.GetComponent<RectTransform>(), 20, 0.1f);
            yield return new WaitForSeconds(0.1f);
            LeanTween.rotate(m_likeButton.GetComponent<RectTransform>(), -10, 0.1f);
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// After a 1 s delay, swaps the label between the coin offer and the like request. Each swap is
    /// a 0.2 s fade out, a text change and a 0.2 s fade in, 2.8 s per full cycle, and the coin
    /// value is read again every cycle.
    /// </summary>
    private IEnumerator ChangeText()
    {
        yield return new WaitForSeconds(1f);
        while(true)
        {
            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 0f, 0.2f);
            yield return new WaitForSeconds(0.2f);
            m_likeText.GetComponent<Text>().text = "Free " + Remote.Config.FacebookLikeUsStageCoinValue + " coins";
            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 1f, 0.2f);
            yield return new WaitForSeconds(1.2f);
            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 0f, 0.2f);
            yield return new WaitForSeconds(0.2f);
            m_likeText.GetComponent<Text>().text = "\"Like This Question\"";
            LeanTween.textAlpha(m_likeText.GetComponent<RectTransform>(), 1f, 0.2f);
            yield return new WaitForSeconds(1.2f);
        }
    }

	public void OnCloseButtonDown()
	{
		GoToNextStage();
	}

	public void OnLikeButtonDown()
	{
		// Stopping all coroutines cancels the pending automatic advance, so after a like press
		// only the alert callback moves the game on.
		StopAllCoroutines();
		var remoteData = Remote.Config.StageRemoteData.Find(x => x.sku == StageData.Get(stageNum).sku);
		if (remoteData == null) return;
		var url = remoteData.likeUrl;
		if (string.IsNullOrEmpty(url)) return;
		AnalyticsDmz.LogAlternativeSolutionBtnClickEvent(stageNum);
		// Subscribed before the URL opens so the reward alert shows on return. The handler
		// unsubscribes itself, and an earlier press's subscription is removed first, so it fires once.
		GameMgr.onApplicationPauseComplete -= OnOpenUrlComplete;
		GameMgr.onApplicationPauseComplete += OnOpenUrlComplete;
		// Only the first press ever shows this alert, and its callback opens the URL whatever
		// button index it gets. The saved flag makes later presses open the URL directly.
		if (!Datastore.GameDb.hasShownFacebookLikeAlertInStage)
		{
			Datastore.GameDb.hasShownFacebookLikeAlertInStage = true;
			NativeHelper.ShowAlert("Like this Question?", "LIKE this question on our facebook page to trick others too!", "Open Facebook Page",
				btnIdx => Application.OpenURL(url));
			Datastore.SaveGameDbToDisk();
		}
		else
		{
			Application.OpenURL(url);
		}
	}

	private void OnOpenUrlComplete()
	{
		GameMgr.onApplicationPauseComplete -= OnOpenUrlComplete;
        // GoToNextStage runs before EarnCoins inside the OK callback, so coins are credited only
        // when the player dismisses the alert.
        NativeHelper.ShowAlert("Thank you for Sharing", "We added " + Remote.Config.FacebookLikeUsStageCoinValue + " coins for you! Try testing your friends to see if they will be tricked by this game too!", "OK", btnIdx =>
		{
			GoToNextStage();
			GameMgr.EarnCoins("FacebookLikeUsStage");
		});
	}

	private void GoToNextStage()
	{
		// Past the last stage, for example CurStageNum 31 with 30 stages, the Stage scene shows
		// its ending alert; otherwise all stages close and the menu opens the next one.
		if (GameMgr.CurStageNum > StageData.TotalStageNum)
		{
			scenes.Stage.ShowGameEndingAlert();
		}
		else
		{
			scenes.Stage.CloseAllStage();
			GameMgr.GoToMenuScene();
			scenes.Menu.MenuGoToNextStage();
		}
	}
}

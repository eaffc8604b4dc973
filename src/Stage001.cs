/*
 * Each drag event adds one to Count, and every 20 drags hides another layer of lottery cover. At
 * 60 drags the last two covers go, drags stop counting and the stage passes. On a first clear, the
 * configured coin reward is credited and the stage is marked solved. Coroutines then run one after
 * another: the coin icon pulses and flies off, the coin label counts up, and a coin explanation
 * panel slides in whose OK button calls AnswerRight. On a replay, only the second child of
 * RewardGroup pulses before AnswerRight.
 */
using UnityEngine;

using System.Collections;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage001 : BaseStage,IDragHandler
{
	
	/********** メンバ変数 ***********/
	
	public GameObject ExplainText;
	public GameObject RewardGroup;
    public GameObject CoinIconImage;
    public GameObject ThankText;
    public GameObject LotteryCover0Image;
	public GameObject LotteryCover1Image;
	public GameObject LotteryCover2Image;
	public GameObject LotteryCover3Image;
    public GameObject TotalCoinText;
    public GameObject CoinExplainGroup;
    public GameObject CoinExplainBgImage;
    public Text CoinExplainText;
    /// <summary>
    /// Cached from TotalCoinText in PrepareView. CoinAnimation both parses and rewrites it, so
    /// PrepareView must run before any drag can pass the stage.
    /// </summary>
    private Text CoinText;

    /// <summary>
    /// Set once the 60th drag is counted. From then on OnDrag returns at once, so PassStage runs a
    /// single time.
    /// </summary>
    private bool isPassStage = false;

	/// <summary>
	/// Drag events counted so far. It is compared against multiples of passCount.
	/// </summary>
	public int Count;

    /// <summary>
    /// Drags per cover step. With 20, cover 0 goes at 20 drags, cover 1 at 40, and covers 2 and 3
    /// at 60, which passes the stage.
    /// </summary>
    int passCount = 20;

    /********** クラス ***********/
    
    public override void PrepareView ()
	{
        IsShowPassAnimation = true;
        // The first child's Text shows the reward, e.g. "+ 50" when the config value is 50.
        CoinIconImage.transform.GetChild (0).GetComponent<Text> ().text = "+ " + OG.Remote.Config.PassStage001CoinValue;
        CoinExplainText.text = string.Format(I2.Loc.ScriptLocalization.Get("Stage001_CoinExplainText"), OG.Remote.Config.PassStage001CoinValue);
        // Only an unsolved stage shows the coin icon; a solved one shows the thank text instead,
        // which matches PassStage paying coins only once.
        if (GM.StageData.Get().isSolved) {
            ThankText.SetActive (true);
        } else {
            CoinIconImage.SetActive (true);
        }
        CoinText = TotalCoinText.GetComponent<Text> ();
        // N0 uses the current culture's group separator, e.g. 12345 becomes "12,345" in an English
        // culture.
        CoinText.text = string.Format ("{0:N0}", OG.Datastore.GameDb.TotalCoins);
        // Only for Traditional Chinese, the first child text of "Lottery Bg Image" is lowered by
        // 10 units on y.
        if (I2.Loc.LocalizationManager.CurrentLanguage == "ChineseTraditional") {
            Text lotteryText = m_view.transform.Find ("Lottery Bg Image").GetChild (0).GetComponent<Text> ();
            lotteryText.transform.localPosition = new Vector3 (lotteryText.transform.localPosition.x, lotteryText.transform.localPosition.y - 10f);
        }

		
    }
    
    public override void ShowExplain ()
	{
		ExplainText.SetActive(true);
	}

    private void DisableTouchEvents()
    {
        isPassStage = true;
    }

	/********** インターフェース ***********/
	
	public void OnDrag (PointerEventData eventData) 
	{

        if (isPassStage)
        {
            return;
        }

		Count++;
		// These checks are not else-if, so a drag past a later threshold also re-hides the earlier
		// covers. That has no further effect, since they are already inactive.
		if (Count >= passCount) 
		{
			LotteryCover0Image.SetActive(false);
		} 
		if(Count >= passCount * 2)
		{
			LotteryCover1Image.SetActive(false);
		}
		if(Count >= passCount * 3)
		{
			LotteryCover2Image.SetActive(false);
			LotteryCover3Image.SetActive(false);

            // The flag is set before PassStage, so drags arriving during the animations are
            // ignored.
            DisableTouchEvents();

            PassStage();
		}
	}

    private void PassStage()
    {
        // Coins are credited and isSolved set only when the stored stage is not yet solved; a
        // replay takes the else branch with no reward.
        if (!GM.StageData.Get().isSolved) {
            GM.GameMgr.EarnCoinsAndRefreshCoinText ("PassStage001");
            GM.StageData.SetCurr ().isSolved = true;
            // The coroutine is started by name so that it can be found again by the same string.
            StartCoroutine ("PassStageAnimationWithCoin");
        } else {
            StartCoroutine ("PassStageAnimation");
        }
        
    }

    private void ShowLotteryCoinExplainAlert()
    {
        // Stopping before starting means a second call restarts the slide-in instead of running
        // two at once.
        StopCoroutine ("CoinExplainAnimation");
        StartCoroutine ("CoinExplainAnimation");

    }

    /// <summary>
    /// Handler for the OK button of the coin explanation panel. On the first-clear path, the stage
    /// finishes only when the player presses it.
    /// </summary>
    public void OnCoinExplainOKBtnDown()
    {
        CoinExplainGroup.SetActive (false);
        AnswerRight ();
    }
	
	/********** Serializable ***********/
	
	private IEnumerator PassStageAnimation()
	{
        // Child 1 of RewardGroup grows to 1.7 times its size over 0.2 s, then shrinks back over
        // 0.1 s. AnswerRight follows 0.8 s after the start.
        LeanTween.scale (RewardGroup.transform.GetChild (1).GetComponent<RectTransform> (), Vector3.one * 1.7f, 0.2f);
        yield return new WaitForSeconds (0.2f);
        LeanTween.scale (RewardGroup.transform.GetChild (1).GetComponent<RectTransform> (), Vector3.one * 1f, 0.1f);
        yield return new WaitForSeconds (0.6f);
        AnswerRight();
    }

    private IEnumerator PassStageAnimationWithCoin()
    {
        // Yielding on StartCoroutine waits for each nested coroutine to finish. ScaleCoinAnimation
        // waits about 1.5 s in all, the count-up about 0.5 s, then 0.6 s more before the panel.
        yield return StartCoroutine ("ScaleCoinAnimation");
        yield return StartCoroutine ("CoinAnimation", OG.Remote.Config.PassStage001CoinValue);
        yield return new WaitForSeconds (0.6f);
        ShowLotteryCoinExplainAlert ();

    }

    private IEnumerator CoinAnimation(int addCoin)
    {
        float animationTimeSec = 0.5f;
        float timeIntervalSec = 0.1f;
        // Commas are stripped before parsing, so the N0 text written in PrepareView can be read
        // back.
        float currCoin = int.Parse (CoinText.text.Replace (",", string.Empty), NumberStyles.AllowThousands, CultureInfo.CurrentCulture);
        float tagertCoin = currCoin + addCoin;
        // The count-up uses 0.5 / 0.1 = 5 steps, so with addCoin 100 each step adds 20 and a 1,000
        // label reaches 1,100 in five 0.1 s waits.
        float coinDelta = addCoin / (animationTimeSec / timeIntervalSec);
        // When addCoin is 0 the target equals the start, so the loop is skipped and only the final
        // assignment runs.
        while (currCoin < tagertCoin) {
            currCoin += coinDelta;
            CoinText.text = string.Format ("{0:F0}", currCoin);
            yield return new WaitForSeconds (timeIntervalSec);
        }
        // The exact target is written last, so any overshoot from the final float step never stays
        // on screen.
        CoinText.text = string.Format ("{0:F0}", tagertCoin);
    }

    private IEnumerator ScaleCoinAnimation()
    {
        yield return new WaitForSeconds (0.7f);
        // Child 0 of RewardGroup pulses to 1.7 and back, turns orange (255, 182, 7), moves toward
        // the fixed point (479, 868, 0), then shrinks to zero.
        LeanTween.scale (RewardGroup.transform.GetChild (0).GetComponent<RectTransform> (), Vector3.one * 1.7f, 0.2f);
        yield return new WaitForSeconds (0.2f);
        LeanTween.scale (RewardGroup.transform.GetChild (0).GetComponent<RectTransform> (), Vector3.one * 1f, 0.1f);
        yield return new WaitForSeconds (0.2f);
        RewardGroup.transform.GetChild (0).GetChild (0).GetComponent<Text> ().color = new Color32 (255, 182, 7, 255);
        RewardGroup.transform.GetChild (0).GetComponent<Image> ().color = new Color32 (255, 182, 7, 255);
        LeanTween.move (RewardGroup.transform.GetChild (0).GetComponent<RectTransform> (), new Vector3 (479, 868, 0), 0.3f);

        yield return new WaitForSeconds(0.2f);
        LeanTween.scale (RewardGroup.transform.GetChild (0).GetComponent<RectTransform> (), Vector3.one * 0, 0.2f);
        yield return new WaitForSeconds (0.2f);

    }

    private IEnumerator CoinExplainAnimation() {
        float time = 0.5f;
        CoinExplainGroup.SetActive (true);
        // The panel starts 2000 units above and eases down to y 0 over 0.5 s; the coroutine ends
        // when the tween is due to finish.
        CoinExplainBgImage.GetComponent<RectTransform> ().localPosition = new Vector2 (0, 2000);
        LeanTween.moveY (CoinExplainBgImage.GetComponent<RectTransform> (), 0, time).setEase (LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds (time);
    }
}

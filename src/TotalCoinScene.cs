/*
 * Keeps a label in step with the saved coin total and plays a spend animation. Enabling the view
 * redraws the total. ShowSpendCoinAnimation restarts a coroutine that slides a "-amount" label and
 * a coin icon in from above. It then counts the total label down one coin at a time, paced to take
 * about a second, and hides the slide-in items at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

public class TotalCoinScene : BaseScene {

	/********** メンバ変数 ***********/
	public Text TotalCoinText;
	public Text SpendCoinText;
	public GameObject SpendIconCoinImage;

	/********** クラス ***********/

    	protected override void OnViewEnable()
        	{
		// Each time the view is enabled, the label is redrawn from saved data.
		PrepareView();
    	}
    
	protected override void OnViewDisable(){}

	/// <summary>
	/// PrepareView.
	/// </summary>
	private void PrepareView(){

		RefreshCoinText();
	}

	/// <summary>
	/// レフレッシュテキスト
	/// </summary>
	public void RefreshCoinText(){
        // Any total of 0 or less is shown as "0".
        if(OG.Datastore.GameDb.TotalCoins > 0){
            TotalCoinText.text = string.Format("{0:N0}",OG.Datastore.GameDb.TotalCoins);
        } else{
            TotalCoinText.text = "0";
        }
	}

    public void ShowSpendCoinAnimation(int spendCoinValue) {
		// Stopping first makes a second spend restart the animation, so two countdowns never run
		// at once.
		StopCoroutine("SpendCoinAnimation");
		StartCoroutine("SpendCoinAnimation",spendCoinValue);

    }

    private IEnumerator SpendCoinAnimation(int spendCoinValue) {
        float time = 0.4f;
        // The start value is read back from the label, not from saved data. The label must hold a
        // whole number whose separators are those of the current culture, as written by RefreshCoinText.
        int totalCoin = int.Parse(TotalCoinText.text, NumberStyles.AllowThousands, CultureInfo.CurrentCulture);
        SpendCoinText.text = "-" + spendCoinValue.ToString();
        // Both items are placed 1000 units above, then slide to y -200 over 0.4 s before the
        // countdown.
        SpendCoinText.GetComponent<RectTransform>().localPosition = new Vector2(SpendCoinText.GetComponent<RectTransform>().localPosition.x, 1000);
        SpendIconCoinImage.GetComponent<RectTransform>().localPosition = new Vector2(SpendIconCoinImage.GetComponent<RectTransform>().localPosition.x, 1000);
        SpendCoinText.gameObject.SetActive(true);
        SpendIconCoinImage.SetActive(true);
        LeanTween.moveY(SpendCoinText.GetComponent<RectTransform>(), -200,time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveY(SpendIconCoinImage.GetComponent<RectTransform>(), -200, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        float startTime = Time.time;
        // Counts from totalCoin - 1 down to totalCoin - spendCoinValue; a spend of 0 skips the
        // loop. Step k is due k / spendCoinValue s after the start, so the whole countdown takes
        // about one second. With 50 coins, steps fall 0.02 s apart.
        for (int count = totalCoin - 1; count >= totalCoin - spendCoinValue; count--) {
            TotalCoinText.text = string.Format("{0:N0}", count);
            float due = startTime + (totalCoin - count) / (float)spendCoinValue;
            // A step that is already late does not wait, so slow frames let several values be
            // written in one frame and the countdown catches up.
            if (Time.time < due) {
                yield return new WaitForSeconds(due - Time.time);
            }
        }
        // The label and icon are hidden only after the countdown ends.
        SpendCoinText.gameObject.SetActive(false);
        SpendIconCoinImage.SetActive(false);
    }
}

/*
 * Runs the coin shop popup: on show it blurs and pauses the game, slides the popup in from above,
 * writes coin amounts and store prices onto the pack buttons, and starts a looping wobble on a
 * dialog image unless the player has the paid version or has already bought coins. Each buy button
 * checks network reachability and hands a product id string to EngineDmz. Pointer down and up
 * events show and hide a highlight child under the pressed pack button.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.EventSystems;

public class ShopScene : BaseScene 
{
    public GameObject PopUpBgImage;
    public GameObject DialogImage;
    public Text Coin099_ValueText;
    public Text Coin199_ValueText;
    public Text Coin299_ValueText;  

    protected override void OnViewEnable()
    {
		GameMgr.EnableBlur ();
		GameMgr.Pause ();
        PrepareView();

        // The image is only deactivated; the wobble coroutine below is still started.
        if (OGKey.IsPaidVersion || GameDb.hasBoughtCoin) {
            DialogImage.SetActive(false);
        }

        // Stopped and restarted by name, so reopening the shop never leaves two wobble loops
        // running.
        StopCoroutine("DialogAnimation");
        StartCoroutine("DialogAnimation");
    }

    protected override void OnViewDisable()
    {
        GameMgr.DisableBlur();
        GameMgr.Resume();
    }


    /// <summary>
    /// One cycle tweens -10, 20 and -10 degrees at 0.1 s each, then rests 0.5 s, for 0.8 s per
    /// cycle; the loop never exits on its own.
    /// </summary>
    IEnumerator DialogAnimation()
    {
        while (true) {
            LeanTween.rotate(DialogImage.GetComponent<RectTransform>(), -10f, 0.1f);
            yield return new WaitForSeconds(0.1f);

            LeanTween.rotate(DialogImage.GetComponent<RectTransform>(), 20f, 0.1f);
            yield return new WaitForSeconds(0.1f);

            LeanTween.rotate(DialogImage.GetComponent<RectTransform>(), -10f, 0.1f);
            yield return new WaitForSeconds(0.1f);

            yield return new WaitForSeconds(0.5f);
        }
    }

    void PrepareView()
    {
        ShowShop();

        //Set Product Price and Coin Value
        this.Coin099_ValueText.text = Config.IapCoinPack099CoinValue.ToString();
        this.Coin199_ValueText.text = Config.IapCoinPack199CoinValue.ToString();
        this.Coin299_ValueText.text = Config.IapCoinPack299CoinValue.ToString();

        foreach (var item in PopUpBgImage.GetComponentsInChildren<Button>())
        {
            // Each button is matched against every product id enum name; a button whose name
            // contains the name gets that product's price.
            foreach (OGKey.IapProductID product_id in System.Enum.GetValues(typeof(OGKey.IapProductID)).Cast<OGKey.IapProductID>().ToList())
            {
                if (item.gameObject.name.Contains(System.Enum.GetName(typeof(OGKey.IapProductID), product_id)))
                {
					// Find returns null when the store has no entry for the id; the exception that
					// follows is caught below.
					OGIapProductData product = OG.Iap.ProductDataList.Find(x => x.productId == System.Enum.GetName(typeof(OGKey.IapProductID), product_id));
                    try
                    {
                        // The price string is split after three characters: for "USD1.99", child 2
                        // gets "USD" and child 3 gets "1.99". A null product or a string shorter
                        // than three characters throws, the error is logged, and the button's
                        // texts are left unchanged.
                        item.gameObject.transform.GetChild(2).GetComponent<Text>().text = product.priceString.Substring(0, 3);
                        item.gameObject.transform.GetChild(3).GetComponent<Text>().text = product.priceString.Substring(3);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("ConvertStringtoStringArray exception: " + e.Message);
                    }
                }   
            }
        }
    }

	public void ShowShop()
	{
		StopCoroutine ("ShowShopAnimation");
		StartCoroutine ("ShowShopAnimation");
	}

	public override void OnBackBtnClick()
	{   
		GameMgr.GoToHomeScene ();
	}

	public void OnCoin100BtnClick()
	{
		// The three buy handlers share this pattern, differing only in the product id passed.
		if (Application.internetReachability != NetworkReachability.NotReachable)
			EngineDmz.ShopScene_OnBuyCoinButtonClick (OGKey.IapProductID.trick_coins_100.ToString ());
		else
			ShowNoNetworkAlert ();
	}

	public void OnCoin300BtnClick()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
			EngineDmz.ShopScene_OnBuyCoinButtonClick (OGKey.IapProductID.trick_coins_300.ToString ());
		else
			ShowNoNetworkAlert ();
	}

	public void OnCoin900BtnClick()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
			EngineDmz.ShopScene_OnBuyCoinButtonClick (OGKey.IapProductID.trick_coins_900.ToString ());
		else
			ShowNoNetworkAlert ();
	}

    public void OnBtnPointerDown(BaseEventData eventData)
    {
        var pointer = (PointerEventData)eventData;

        var product = pointer.pointerEnter;
        // The pointer may be over a child of the button; when the name lacks "trick_coin_" the
        // parent is taken as the button.
        if (product.name.Contains("trick_coin_"))
        {
          
        }
        else
        {
            product = product.transform.parent.gameObject;
        }

        Debug.Log(product.name);

        foreach (var item in PopUpBgImage.GetComponentsInChildren<Button>())
        {
            if (item.name == product.name)
            {
                // Turns on the first grandchild as the pressed highlight; OnBtnPointerUp turns it
                // off on every button.
                product.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    public void OnBtnPointerUp()
    {
        foreach (var item in PopUpBgImage.GetComponentsInChildren<Button>())
        {
            item.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
    }

    public void ShowNoNetworkAlert()
    {
        string title = ScriptLocalization.Get ("Alert_NoNetworkTitleText");
		string message = ScriptLocalization.Get ("Alert_NoNetWorkMessageText");
		string btn_title = ScriptLocalization.Get ("Alert_OkButtonText");
        NativeHelper.ShowAlert (title, message, btn_title);
    }

    IEnumerator ShowShopAnimation()
    {
        float time = 0.3f;
        // Starts the popup at y = 1000 and eases it to y = 132 over 0.3 s; the coroutine then
        // waits 0.6 s in total and ends.
        PopUpBgImage.GetComponent<RectTransform>().localPosition = new Vector2(0, 1000);
        LeanTween.moveY(PopUpBgImage.GetComponent<RectTransform>(), 132f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        yield return new WaitForSeconds(time);
    
    }

}

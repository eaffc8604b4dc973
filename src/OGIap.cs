using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// STAND-IN for the in-app billing plug-in (Google Play / App Store). There is no store here:
/// every purchase and every restore is answered "not paid" on the next frame, through
/// OnPurchaseProductComplete / OnRestoreProductComplete with isSuccess false. Nothing in this
/// class can make a purchase succeed.
/// </summary>
public class OGIap : Singleton<OGIap>, IOGIap
{
	private bool m_logEnabled = false;
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	private List<OGIapProductData> m_productDataList = new List<OGIapProductData>();
	public List<OGIapProductData> ProductDataList { get { return m_productDataList; } set { m_productDataList = value; } }

	public OGIapDelegate OnPurchaseProductComplete { get; set; }
	public OGIapDelegate OnRestoreProductComplete { get; set; }

	public void Init(string base64EncodedPublicKey)
	{
		if (m_logEnabled) Debug.Log("[OGIap] Init (stand-in, no store)");
	}

	public void UpdateCurrencyFromStore()
	{
	}

	public void PurchaseProduct(string productId, bool isConsumable)
	{
		Debug.LogFormat("[OGIap] Purchase [ {0} ] : not paid (no store)", productId);
		StartCoroutine(AnswerNotPaid(productId, false));
	}

	public void RestoreProduct(string productId, bool isConsumable = false)
	{
		Debug.LogFormat("[OGIap] Restore [ {0} ] : nothing to restore (no store)", productId);
		StartCoroutine(AnswerNotPaid(productId, true));
	}

	public void ResetConsumableProduct(string productId, bool isConsumable)
	{
		Debug.LogFormat("[OGIap] Reset [ {0} ]", productId);
	}

	private IEnumerator AnswerNotPaid(string productId, bool isRestore)
	{
		yield return null;
		OGIapDelegate callback = isRestore ? OnRestoreProductComplete : OnPurchaseProductComplete;
		if (callback != null) callback(productId, false);
	}

	public void _RegisterBackdoor()
	{
	}
}

/// <summary>
/// A store product: its id, whether it can be bought again, and its display price ("USD $0.99").
/// </summary>
public class OGIapProductData
{
	public string productId;
	public bool isConsumable;
	public string priceString;
}

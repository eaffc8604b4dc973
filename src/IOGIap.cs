/*
 * In-app purchase contract. Purchase and restore each report the product ID and a success flag
 * through OGIapDelegate. A restore is treated as non-consumable unless stated otherwise.
 */
using System.Collections.Generic;

public delegate void OGIapDelegate(string productId, bool isSuccess);

public interface IOGIap {

	List<OGIapProductData> ProductDataList { get; set; }

	void UpdateCurrencyFromStore();

	void PurchaseProduct(string productId, bool isConsumable);

	void RestoreProduct(string productId, bool isConsumable = false);

	OGIapDelegate OnPurchaseProductComplete { get; set; }

	OGIapDelegate OnRestoreProductComplete { get; set; }
}

/*
 * Promotion code redemption. Redeem reports through a single callback carrying the code and a
 * success flag, plus optional details: used, other SKU, disabled, exceeded, expired, and reward
 * quantity and currency.
 */
using UnityEngine;

public delegate void OGPromotionDel(string promotion_code, bool isSuceess, bool isUsed = false, bool isDifferentSku = false, bool isDisableCode = false, bool isExceed = false, int code_redemption_quantity = 0, bool isExpired = false, string promotion_expiry_date = "", int reward_quantity = 1, string reward_currency = "coin");

public interface IOGPromotion {

	void Init();

	void Redeem(OGPromotionDel callback);
}

/*
 * Redeems promotion codes. Redeem stores the caller's callback and opens the native keyboard. The
 * entered code is checked against PlayerPrefs, and if it is not yet used locally, the RedeemApi
 * coroutine posts it to the server. ApiResponse parses the JSON reply and reports one outcome
 * through the stored callback, then records a successful code so later attempts skip the request.
 * m_callback is shared across these steps and is cleared when the coroutine finishes;
 * _RegisterBackdoor adds debug buttons whose redemption result HandleOGPromotionDel shows as a
 * localized alert.
 */
using OGAdMgr_MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class OGPromotion : Singleton<OGPromotion>, IOGPromotion {

	/// <summary>
	/// Callback for the redemption in progress: Redeem sets it, every result path reads it, and
	/// RedeemApi nulls it at the end. A second Redeem before the first finishes replaces it.
	/// </summary>
	private OGPromotionDel m_callback;

	/// <summary>
	/// When true, RedeemApi logs the request URL and ApiResponse logs the raw response body.
	/// </summary>
	public bool LogEnabled { get; set; }

	public void Init()
	{
	}

	public void Redeem(OGPromotionDel callback)
	{
		m_callback = callback;

		// In the editor the keyboard opens prefilled with a fixed code for testing; on devices it
		// opens empty.
		string _default = String.Empty;

		if (Application.isEditor) {
			_default = "XRH7UZZH";
		}

		OGNativeHelper.Instance.OpenKeyboard (_default, this.HandleOnKeyboardDoneEvent);
	}

	private void HandleOnKeyboardDoneEvent (string text)
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a code never seen before reads as
		// unused. The key is uppercased to match what ApiResponse stores after a success.
		bool isUsed = Convert.ToBoolean (PlayerPrefs.GetInt (text.ToUpper ()));

		if (isUsed) {
			if (m_callback != null) {
				// Reports isUsed without contacting the server; the code passed back is the text
				// as typed, not uppercased.
				m_callback.Invoke(text, false, true, false, false, false, 0, false, String.Empty, 1, "coin");
			}
		} else {
			// Stopping by name before starting keeps at most one request running. The string form
			// of StartCoroutine is what lets StopCoroutine find it by that name.
			base.StopCoroutine ("RedeemApi");
			base.StartCoroutine ("RedeemApi", text.ToUpper ());
		}
	}

	private IEnumerator RedeemApi(string promotion_code)
	{
		string url = OGKey.OGServerApiPath + "/promotion/redeem";

		WWWForm form = new WWWForm ();
		form.AddField ("sku", OGKey.Sku);
		form.AddField ("promotion_code", promotion_code);

		// Starts from the form's own headers, such as its content type, and adds the API key
		// header.
		var headers = new Dictionary<string, string>(form.headers);
		headers.Add ("api_key", OGKey.OGServerApiKey);

		using (WWW www = new WWW (url, form.data, headers)) {

			if (LogEnabled) {
				Debug.Log (url);
			}

			// Suspends until the request finishes; the checks below separate network errors, empty
			// bodies and real responses.
			yield return www;

			// Network errors and empty bodies both report a plain failure with every flag false,
			// which the alert handler shows as an invalid code.
			if (!String.IsNullOrEmpty (www.error)) {
				Debug.LogError ("[OGPromotion] :: VerifyPromotion - HTTP www.error = " + www.error);
				if (m_callback != null) {
					m_callback.Invoke(promotion_code, false, false, false, false, false, 0, false, String.Empty, 1, "coin");
				}
			} else if (String.IsNullOrEmpty (www.text)) {
				Debug.LogError ("[OGPromotion] :: VerifyPromotion - no HTTP response");
				if (m_callback != null) {
					m_callback.Invoke(promotion_code, false, false, false, false, false, 0, false, String.Empty, 1, "coin");
				}
			} else {
				ApiResponse (promotion_code, www.text);
			}
		}

		// Runs only after the request completes; if the coroutine is stopped early by a new
		// redemption, this line is skipped.
		m_callback = null;

		yield return null;
	}

	private void ApiResponse (string promotion_code, string httpRes)
	{
		if (LogEnabled) {
			Debug.Log (httpRes);
		}

		// Returns null for malformed text or a top-level value that is not an object, and both
		// cases are reported as a plain failure.
		Dictionary<string, object> jsonDict = Json.Deserialize (httpRes) as Dictionary<string, object>;

		if (jsonDict == null) {
			Debug.LogError ("[OGPromotion] :: VerifyPromotion - Json Deserialize Fail");
			if (m_callback != null) {
				m_callback.Invoke (promotion_code, false, false, false, false, false, 0, false, String.Empty, 1, "coin");
			}
			return;
		}

		// Each field read catches missing keys, null and format errors, logs a warning and keeps
		// the default, so a partial response still yields a result.
		bool isSuceess = false;
		try {
			isSuceess = Convert.ToBoolean (jsonDict ["isSuceess"]);
		} catch (KeyNotFoundException exception) {
			Debug.LogWarning (exception.ToString ());
		} catch (NullReferenceException exception) {
			Debug.LogWarning(exception.ToString());
		} catch (FormatException exception) {
			Debug.LogWarning(exception.ToString());
		}

		// Failure reasons are tested in a fixed order: different SKU, disabled, exceeded, then
		// expired. Only the first true one is reported, and if none is set a generic failure is
		// sent.
		if (!isSuceess) {
			bool isDifferentSku = false;
			try {
				isDifferentSku = Convert.ToBoolean(jsonDict["isDifferentSku"]);
			} catch (KeyNotFoundException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (NullReferenceException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (FormatException exception) {
				Debug.LogWarning(exception.ToString());
			}

			if (isDifferentSku) {
				if (m_callback != null) {
					m_callback.Invoke(promotion_code, false, false, true, false, false, 0, false, String.Empty, 1, "coin");
				}
				return;
			}

			bool isDisableCode = false;
			try {
				isDisableCode = Convert.ToBoolean(jsonDict["isDisableCode"]);
			} catch (KeyNotFoundException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (NullReferenceException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (FormatException exception) {
				Debug.LogWarning(exception.ToString());
			}

			if (isDisableCode) {
				if (m_callback != null) {
					m_callback.Invoke(promotion_code, false, false, false, true, false, 0, false, String.Empty, 1, "coin");
				}
				return;
			}

			bool isExceed = false;
			try {
				isExceed = Convert.ToBoolean(jsonDict["isExceed"]);
			} catch (KeyNotFoundException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (NullReferenceException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (FormatException exception) {
				Debug.LogWarning(exception.ToString());
			}

			// Example: a reply with isSuceess false, isExceed true and code_redemption_quantity
			// 100 reports isExceed with 100, which the handler formats into the exceeded message.
			if (isExceed) {
				int code_redemption_quantity = 0;
				try {
					code_redemption_quantity = Convert.ToInt32(jsonDict["code_redemption_quantity"]);
				} catch (KeyNotFoundException exception) {
					Debug.LogWarning(exception.ToString());
				} catch (NullReferenceException exception) {
					Debug.LogWarning(exception.ToString());
				} catch (FormatException exception) {
					Debug.LogWarning(exception.ToString());
				}
				if (m_callback != null) {
					m_callback.Invoke(promotion_code, false, false, false, false, true, code_redemption_quantity, false, String.Empty, 1, "coin");
				}
				return;
			}
				
			bool isExpired = false;
			try {
				isExpired = Convert.ToBoolean(jsonDict["isExpired"]);
			} catch (KeyNotFoundException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (NullReferenceException exception) {
				Debug.LogWarning(exception.ToString());
			} catch (FormatException exception) {
				Debug.LogWarning(exception.ToString());
			}

			if (isExpired) {
				string promotion_expiry_date = String.Empty;
				try {
					promotion_expiry_date = Convert.ToString(jsonDict["promotion_expiry_date"]);
				} catch (KeyNotFoundException exception) {
					Debug.LogWarning(exception.ToString());
				} catch (NullReferenceException exception) {
					Debug.LogWarning(exception.ToString());
				} catch (FormatException exception) {
					Debug.LogWarning(exception.ToString());
				}
				if (m_callback != null) {
					m_callback.Invoke(promotion_code, false, false, false, false, false, 0, true, promotion_expiry_date, 1, "coin");
				}
				return;
			}

			if (m_callback != null) {
				m_callback.Invoke(promotion_code, false, false, false, false, false, 0, false, String.Empty, 1, "coin");
			}
			return;
		}

		// Defaults of 1 and coin apply when the success response omits reward_quantity or
		// reward_currency.
		int reward_quantity = 1;
		try {
			reward_quantity = Convert.ToInt32(jsonDict["reward_quantity"]);
		} catch (KeyNotFoundException exception) {
			Debug.LogWarning(exception.ToString());
		} catch (NullReferenceException exception) {
			Debug.LogWarning(exception.ToString());
		} catch (FormatException exception) {
			Debug.LogWarning(exception.ToString());
		}

		string reward_currency = "coin";
		try {
			reward_currency = Convert.ToString(jsonDict["reward_currency"]);
		} catch (KeyNotFoundException exception) {
			Debug.LogWarning(exception.ToString());
		} catch (NullReferenceException exception) {
			Debug.LogWarning(exception.ToString());
		} catch (FormatException exception) {
			Debug.LogWarning(exception.ToString());
		}

		if (m_callback != null) {
			m_callback.Invoke(promotion_code, true, false, false, false, false, 0, false, String.Empty, reward_quantity, reward_currency);
		}

		// Stores the uppercase code as used after the callback has run, so
		// HandleOnKeyboardDoneEvent rejects it locally next time. Save writes it out immediately.
		PlayerPrefs.SetInt (promotion_code, 1);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Adds a debug menu section; the log toggle acts on the singleton instance, and the redeem
	/// button acts on this object.
	/// </summary>
	public void _RegisterBackdoor() {
		OG.Backdoor.AddTitle("[ OGPromotion ]");
		OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
			Singleton<OGPromotion>.Instance.LogEnabled = !Singleton<OGPromotion>.Instance.LogEnabled;
			OG.Backdoor.SetStatus("Promotion Log Enabled = " + Singleton<OGPromotion>.Instance.LogEnabled);
		});
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Promotion Code", delegate {
			// Runs a full redemption with the built-in alert handler below.
			Redeem(this.HandleOGPromotionDel);
		});
		OG.Backdoor.AddSpacing();
	}

	private void HandleOGPromotionDel(string promotion_code, bool isSuceess, bool isUsed = false, bool isDifferentSku = false, bool isDisableCode = false, bool isExceed = false, int code_redemption_quantity = 0, bool isExpired = false, string promotion_expiry_date = "", int reward_quantity = 1, string reward_currency = "coin")
	{
		// Failures are checked as exceeded, expired, used, then anything else, so different-SKU
		// and disabled codes fall to the generic invalid alert.
		if (!isSuceess) {
			if (isExceed) {
				OGNativeHelper.Instance.ShowAlert(ScriptLocalization.Get("Alert_PromoteNoLongerRedeemableText"), string.Format(ScriptLocalization.Get("Alert_PromoteExceededMessageText"), code_redemption_quantity) + "\n" + ScriptLocalization.Get("Alert_PromoteStayTuneToFBText"), ScriptLocalization.Get("Alert_OkButtonText"), null);
			} else if (isExpired) {
				OGNativeHelper.Instance.ShowAlert(ScriptLocalization.Get("Alert_PromoteNoLongerRedeemableText"), string.Format(ScriptLocalization.Get("Alert_PromoteExpiredMessageText"), promotion_expiry_date) + "\n" + ScriptLocalization.Get("Alert_PromoteStayTuneToFBText"), ScriptLocalization.Get("Alert_OkButtonText"), null);
			} else if (isUsed) {
				OGNativeHelper.Instance.ShowAlert(ScriptLocalization.Get("Alert_PromoteRedeemedTitleText"), ScriptLocalization.Get("Alert_PromoteRedeemedMessageText") + "\n" + ScriptLocalization.Get("Alert_PromoteStayTuneToFBText"), ScriptLocalization.Get("Alert_OkButtonText"), null);
			} else {
				OGNativeHelper.Instance.ShowAlert(ScriptLocalization.Get("Alert_PromoteInvalidTitleText"), ScriptLocalization.Get("Alert_PromoteInvalidMessageText") + "\n" + ScriptLocalization.Get("Alert_PromoteStayTuneToFBText"), ScriptLocalization.Get("Alert_OkButtonText"), null);
			}
		} else {
			// The comparison is case-sensitive, so only the exact value Coin uses the coin
			// message. Any other currency, including the lowercase default, uses the message that
			// also names the currency.
			if (reward_currency == "Coin") {
				OGNativeHelper.Instance.ShowAlert(ScriptLocalization.Get("Alert_PromoteRedemptionSuccessfulText"), ScriptLocalization.Get("Alert_PromoteSuccessfulText") + "\n" + string.Format(ScriptLocalization.Get("Alert_PromoteCoinSuccessfulMessageText"), reward_quantity) + " " + ScriptLocalization.Get("Alert_PromoteEnjoyText"), ScriptLocalization.Get("Alert_OkButtonText"), null);
			} else {
				OGNativeHelper.Instance.ShowAlert(ScriptLocalization.Get("Alert_PromoteRedemptionSuccessfulText"), ScriptLocalization.Get("Alert_PromoteSuccessfulText") + " " + string.Format(ScriptLocalization.Get("Alert_PromoteOtherSuccessfulMessageText"), reward_quantity, reward_currency) + " " + ScriptLocalization.Get("Alert_PromoteEnjoyText"), ScriptLocalization.Get("Alert_OkButtonText"), null);
			}
		}
	}
}

using UnityEngine;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public enum CsAppStatus {
	PreparingAd,
	ReadyToServe,
	LimitReached,
	Installed,
	NotAvailable
}

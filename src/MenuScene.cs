using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

#if UNITY_5_0
using UnityEngine.SceneManagement;
#endif

using I2.Loc;
using System;

public class MenuScene : BaseScene
{
	[HideInInspector]
	public int MenuMiddleStageNum = 1;
	Color BGColor = OGGameUtil.HexToColor ("FFB708FF");
	Color LightTextColor = OGGameUtil.HexToColor ("2C2C2CFF");
	Color DarkTextColor = OGGameUtil.HexToColor ("2C2C2C96");
	int stageNumDistance = 150;
	int stageNumDistanceInMid = 400;

	public GameObject StageNumGroup;
	public GameObject BgImage;
	public GameObject RewindCircleImage;
	public GameObject CheckImage;
	public GameObject RewindImage;
	public GameObject RewindLineGroup;
	public GameObject[] MenuStageNumGroup;
	public GameObject TotalStageNumText;
	public Text CurStageNameText;
	public GameObject CumulativeTimeText;
	public GameObject LastStageAccumTimeText;
	
	[Header ("Reward Group")]
	public GameObject RewardGroup;
	public GameObject CoinCollectGroup;
	public GameObject IconCoinTemplate;

	bool CanClickBonus = false;
	bool StopSelectPresent = false;
	bool IsFinishBonusAnimation = false;
	bool IsTryMissAlready = false;
	bool isFinishPartBActive = false;

	protected override void OnViewEnable ()
	{
		GM.GameMgr.Pause ();
	}

	protected override void OnViewDisable ()
	{
		GM.GameMgr.Resume ();
		OG.AdMgr.OnVideoComplete -= OnReslectPresentVideoComplete;
		OG.AdMgr.OnVideoComplete -= OnDoubleCoinsVideoComplete;
	}

	public void PrepareGoNextStageView ()
	{
		TotalStageNumText.GetComponent<Text> ().text = string.Format (ScriptLocalization.Get ("Menu_TotalStageNumText"), GM.StageData.TotalStageNum);
		CurStageNameText.text = "\"" + ScriptLocalization.Get (string.Format ("Menu{0}_CurStageNameText", GM.StageData.Get().sku)) + "\"";
		
		BgImage.GetComponent<Image> ().color = BGColor;
		CheckImage.GetComponent<RectTransform> ().localPosition = new Vector2 (0, -600);
		CheckImage.GetComponent<RectTransform> ().localScale = Vector3.zero;
		RewindCircleImage.SetActive (false);
		RewindImage.GetComponent<RectTransform> ().localScale = Vector3.zero;

		TotalStageNumText.SetActive (false);
		CurStageNameText.gameObject.SetActive (false);
		CumulativeTimeText.SetActive (true);
		CumulativeTimeText.GetComponent<RectTransform> ().localPosition = new Vector3 (0, -250, 0);
		LastStageAccumTimeText.GetComponent<RectTransform> ().localPosition = new Vector3 (0, -400, 0);
		LastStageAccumTimeText.GetComponent<RectTransform> ().localScale = Vector3.zero;
		ResetBonusValue ();
		SetCumulativeTimeView ();
	}

	public void PrepareBackStageView ()
	{
		BgImage.GetComponent<Image> ().color = new Color32 (217, 217, 217, 255);
		MenuStageNumGroup [MenuMiddleStageNum - 1].GetComponent<Text> ().color = Color.white;
		CheckImage.GetComponent<RectTransform> ().localPosition = new Vector2 (0, -600);
		CheckImage.GetComponent<RectTransform> ().localScale = Vector3.zero;
		RewindCircleImage.SetActive (true);
		RewindImage.GetComponent<RectTransform> ().localScale = Vector3.zero;
		TotalStageNumText.SetActive (false);
		CurStageNameText.gameObject.SetActive (false);
		CumulativeTimeText.SetActive (false);
		LastStageAccumTimeText.GetComponent<RectTransform> ().localScale = Vector3.zero;
	}

	public void GetMenuStageNumList ()
	{
		MenuStageNumGroup = new GameObject[GM.StageData.TotalStageNum];

		int textIndex = StageNumGroup.transform.childCount + 1;
		while (StageNumGroup.transform.childCount < GM.StageData.TotalStageNum) {
			GameObject labelObject = Instantiate (Resources.Load ("Prefabs/MenuScene/NumText") as GameObject);
			labelObject.transform.SetParent (StageNumGroup.transform);
			labelObject.transform.SetAsLastSibling ();
			labelObject.name = textIndex.ToString () + " Text";
			labelObject.transform.GetComponent<Text> ().text = textIndex.ToString ();
			textIndex++;
		}

		int stageNumGroupIndex = 0;
		Text[] stageNumTexts = StageNumGroup.GetComponentsInChildren<Text> ();
		foreach (Text text in stageNumTexts) {
			MenuStageNumGroup [stageNumGroupIndex] = text.gameObject;
			stageNumGroupIndex++;
		}
	}

	public void SortStageNumberPosition (int MidNum, bool isRewind)
	{
		if (MidNum < 1) {
			MidNum = 1;
		}

		if (!GM.SceneMgr.GetScene<StageScene> ().IsTestFriendsMode) {
			for (int i = 0; i < MenuStageNumGroup.Length; i++) {
				if ((i + 1) % OG.Remote.Config.RewardShowIntervalStage == 0 && i >= OG.Datastore.GameDb.highestStageNum) {
					if (MenuStageNumGroup [i].transform.Find ("Present Image") != null) {
						MenuStageNumGroup [i].transform.Find ("Present Image").gameObject.SetActive (true && !GM.SceneMgr.GetScene<StageScene> ().IsTestFriendsMode);
					}

					if (MenuStageNumGroup [i].transform.Find ("Present Image").Find ("Shadow For Present Image") != null) {
						MenuStageNumGroup [i].transform.Find ("Present Image").Find ("Shadow For Present Image").gameObject.SetActive (true);
					}
				} else {
					if (MenuStageNumGroup [i].transform.Find ("Present Image") != null) {
						MenuStageNumGroup [i].transform.Find ("Present Image").gameObject.SetActive (false);
					}

					if (MenuStageNumGroup [i].transform.Find ("Present Image").Find ("Shadow For Present Image").gameObject != null) {
						MenuStageNumGroup [i].transform.Find ("Present Image").Find ("Shadow For Present Image").gameObject.SetActive (false);
					}
				}
			}
		}

		int offset = 0;
		int distanceParmeter = -stageNumDistanceInMid;

		MenuMiddleStageNum = MidNum;
		MenuStageNumGroup [MidNum - 1].GetComponent<RectTransform> ().localPosition = new Vector3 (0, 130, 0);
		MenuStageNumGroup [MidNum - 1].GetComponent<RectTransform> ().localScale = Vector3.one * 2.3f;

		for (int i = MidNum - 2; i >= 0; i--) {
			SetStageNumDistanceInMid (i);

			distanceParmeter = -stageNumDistanceInMid;
			distanceParmeter += offset;
			MenuStageNumGroup [i].GetComponent<RectTransform> ().localPosition = new Vector3 (distanceParmeter, 0, 0);
			MenuStageNumGroup [i].GetComponent<RectTransform> ().localScale = Vector3.one;

			SetStageNumDistance (i);
			offset = offset - stageNumDistance;
		}

		distanceParmeter = stageNumDistanceInMid;
		offset = 0;
		for (int i = MidNum; i < MenuStageNumGroup.Length; i++) {
			SetStageNumDistanceInMid (i);
			distanceParmeter = stageNumDistanceInMid;
			distanceParmeter += offset;
			MenuStageNumGroup [i].GetComponent<RectTransform> ().localPosition = new Vector3 (distanceParmeter, 0, 0);
			MenuStageNumGroup [i].GetComponent<RectTransform> ().localScale = Vector3.one;

			SetStageNumDistance (i);
			offset = offset + stageNumDistance;
		}

		if (MidNum == 12) {
			for (int i = 0; i < 10; i++) {
				float shiftedX = MenuStageNumGroup [i].GetComponent<RectTransform> ().localPosition.x - 100;
				MenuStageNumGroup [i].GetComponent<RectTransform> ().localPosition = new Vector3 (shiftedX, 0, 0);
			}
		}

		for (int i = 0; i < MenuStageNumGroup.Length; i++) {
			if (i < MenuMiddleStageNum - 1) {
				MenuStageNumGroup [i].GetComponent<Text> ().color = (isRewind) ? Color.white : LightTextColor;
			} else {
				MenuStageNumGroup [i].GetComponent<Text> ().color = (isRewind) ? DarkTextColor : Color.white;
			}

			if (i != MenuMiddleStageNum - 1) {
				Color tempColor = MenuStageNumGroup [i].GetComponent<Text> ().color;
				tempColor.a = 1f;
				MenuStageNumGroup [i].GetComponent<Text> ().color = tempColor;
			}
		}
	}

	public void SetStageNumDistance (int j)
	{
		if (int.Parse (MenuStageNumGroup [j].GetComponent<Text> ().text) > 19) {
			stageNumDistance = 350;
		} else if (int.Parse (MenuStageNumGroup [j].GetComponent<Text> ().text) > 9) {
			stageNumDistance = 250;
		} else {
			stageNumDistance = 200;
		}
	}

	public void SetStageNumDistanceInMid (int MidNum)
	{
		if (MidNum > 9) {
			stageNumDistanceInMid = 500;
		} else {
			stageNumDistanceInMid = 350;
		}
	}

	public void SetCumulativeTimeView ()
	{
		GameDb.Stage lastStage = OG.Datastore.GameDb.stages.Find (x => x.order == (GM.GameMgr.CurStageNum - 1));
		float cumulativeTimeStage = OG.Datastore.GameDb.gameTimeInSecond - lastStage.accumTimeInSecond;
		TimeSpan cTimeCumlativeSpan = TimeSpan.FromSeconds (cumulativeTimeStage);
		TimeSpan lTimeAccumlativeSpan = TimeSpan.FromSeconds (lastStage.accumTimeInSecond);

		if (lastStage.accumTimeInSecond > 59) {
			LastStageAccumTimeText.GetComponent<Text> ().text = string.Format ("+ " + ScriptLocalization.Get ("Menu_CumulativeTimeText1"), lTimeAccumlativeSpan.Minutes, lTimeAccumlativeSpan.Seconds);
		} else {
			LastStageAccumTimeText.GetComponent<Text> ().text = string.Format ("+ " + ScriptLocalization.Get ("Menu_CumulativeTimeText2"), lTimeAccumlativeSpan.Seconds);
		}

		TimeSpan aTimeCumlativeSpan = TimeSpan.FromSeconds (OG.Datastore.GameDb.gameTimeInSecond);

		if (OG.Datastore.GameDb.gameTimeInSecond > 59) {
			CumulativeTimeText.GetComponent<Text> ().text = string.Format (ScriptLocalization.Get ("Menu_CumulativeTimeText1"), aTimeCumlativeSpan.Minutes, aTimeCumlativeSpan.Seconds);
		}
	}

	public void MenuGoToNextStage ()
	{
		PrepareGoNextStageView ();
		SortStageNumberPosition (GM.GameMgr.CurStageNum - 1, false);
		StartCoroutine ("MenuGoToNextStageAnimation");
	}

	public void MenuRewind ()
	{
		PrepareBackStageView ();
		SortStageNumberPosition (GM.GameMgr.CurStageNum, true);
		StartCoroutine ("MenuRewindAnimation");
	}

	IEnumerator MenuFadeInAnimation ()
	{
		float time = 0.4f;
		float alpha = 1;

		foreach (Image image in m_canvas.GetComponentsInChildren<Image>()) {
			if (image.gameObject.tag == "Fade20%") {
				alpha = 0.2f;
			} else if (image.gameObject.tag == "Fade60%") {
				alpha = 0.6f;
			} else if (image.gameObject.tag == "Fade90%") {
				alpha = 0.9f;
			} else {
				alpha = 1f;
			}

			image.color = new Color (image.color.r, image.color.g, image.color.b, 0);
			LeanTween.alpha (image.GetComponent<RectTransform> (), alpha, time).setEase (LeanTweenType.easeInOutSine);
		}

		foreach (Text text in m_canvas.GetComponentsInChildren<Text>()) {
			if (text.gameObject.tag == "Fade20%") {
				alpha = 0.2f;
			} else if (text.gameObject.tag == "Fade60%") {
				alpha = 0.6f;
			} else if (text.gameObject.tag == "Fade90%") {
				alpha = 0.9f;
			} else {
				alpha = 1f;
			}

			text.color = new Color (text.color.r, text.color.g, text.color.b, 0);
			LeanTween.textAlpha (text.GetComponent<RectTransform> (), alpha, time).setEase (LeanTweenType.easeInOutSine);
		}

		LeanTween.textAlpha (MenuStageNumGroup [MenuMiddleStageNum - 1].GetComponent<RectTransform> (), 1, time).setEase (LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds (time);
	}

	IEnumerator MenuFadeOutAnimation ()
	{
		float time = 0.4f;
		float alpha = 1;

		foreach (Image image in m_canvas.GetComponentsInChildren<Image>()) {
			if (image.gameObject.tag == "Fade20%") {
				alpha = 0.2f;
			} else if (image.gameObject.tag == "Fade60%") {
				alpha = 0.6f;
			} else if (image.gameObject.tag == "Fade90%") {
				alpha = 0.9f;
			} else {
				alpha = 1f;
			}

			image.color = new Color (image.color.r, image.color.g, image.color.b, alpha);
			LeanTween.alpha (image.GetComponent<RectTransform> (), 0, time).setEase (LeanTweenType.easeInOutSine);
		}

		foreach (Text text in m_canvas.GetComponentsInChildren<Text>()) {
			if (text.gameObject.tag == "Fade20%") {
				alpha = 0.2f;
			} else if (text.gameObject.tag == "Fade60%") {
				alpha = 0.6f;
			} else if (text.gameObject.tag == "Fade90%") {
				alpha = 0.9f;
			} else {
				alpha = 1f;
			}

			text.color = new Color (text.color.r, text.color.g, text.color.b, alpha);
			LeanTween.textAlpha (text.GetComponent<RectTransform> (), 0, time).setEase (LeanTweenType.easeInOutSine);
		}

		yield return new WaitForSeconds (time);
	}

	IEnumerator MenuGoToNextStageAnimation ()
	{
		yield return StartCoroutine ("MenuFadeInAnimation");

		float time = 0.3f;

		CheckImage.SetActive (true);
		LeanTween.scale (CheckImage.GetComponent<RectTransform> (), Vector3.one, time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.textColor (MenuStageNumGroup [MenuMiddleStageNum - 1].GetComponent<RectTransform> (), LightTextColor, time).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);

		OGAudioMgr.Instance.PlaySfx (GM.GameMgr.Audios.MenuBlackTickSfx);

		yield return new WaitForSeconds (0.1f);

		for (int i = MenuMiddleStageNum - 1; i >= 0; i--) {
			SetStageNumDistanceInMid (i);
			if (i == MenuMiddleStageNum - 1) {				
				LeanTween.move (MenuStageNumGroup [i].GetComponent<RectTransform> (), new Vector3 (-stageNumDistanceInMid, 0, 0), time).setEase (LeanTweenType.easeInOutSine);
				LeanTween.scale (MenuStageNumGroup [i], Vector3.one, time).setEase (LeanTweenType.easeInOutSine);
			} else {
				int delta = -stageNumDistanceInMid + (i - MenuMiddleStageNum + 1) * stageNumDistance;
				SetStageNumDistance (i);
				if (MenuMiddleStageNum == 11) {
					delta = -stageNumDistanceInMid + (i - MenuMiddleStageNum + 1) * stageNumDistance - 100;
				} else {
					delta = -stageNumDistanceInMid + (i - MenuMiddleStageNum + 1) * stageNumDistance;		
				}
				LeanTween.moveX (MenuStageNumGroup [i].GetComponent<RectTransform> (), delta, time).setEase (LeanTweenType.easeInOutSine);
			}
			LeanTween.textColor (MenuStageNumGroup [i].GetComponent<RectTransform> (), LightTextColor, time).setEase (LeanTweenType.easeInOutSine);
		}

		for (int i = MenuMiddleStageNum; i < MenuStageNumGroup.Length; i++) {			
			if (i == MenuMiddleStageNum) {
				LeanTween.move (MenuStageNumGroup [i].GetComponent<RectTransform> (), new Vector3 (0, 130, 0), time).setEase (LeanTweenType.easeInOutSine);
				LeanTween.scale (MenuStageNumGroup [i], Vector3.one * 2.3f, time).setEase (LeanTweenType.easeInOutSine);
				LeanTween.textAlpha (MenuStageNumGroup [i].GetComponent<RectTransform> (), 1, time).setEase (LeanTweenType.easeInOutSine);
			} else {
				SetStageNumDistance (i);
				SetStageNumDistanceInMid (i);
				LeanTween.moveX (MenuStageNumGroup [i].GetComponent<RectTransform> (), stageNumDistanceInMid + (i - MenuMiddleStageNum - 1) * stageNumDistance, time).setEase (LeanTweenType.easeInOutSine);
			}
		}

		SetStageNumDistanceInMid (MenuMiddleStageNum);
		LeanTween.moveX (CheckImage.GetComponent<RectTransform> (), -stageNumDistanceInMid, time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.scale (CheckImage.GetComponent<RectTransform> (), new Vector3 (0.5f, 0.5f, 0.5f), time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveX (CumulativeTimeText.GetComponent<RectTransform> (), -stageNumDistanceInMid, time).setEase (LeanTweenType.easeInOutSine);

		ResetBonusValue ();
		yield return new WaitForSeconds (time * 2);
		if (GM.GameMgr.CurStageNum >= OG.Remote.Config.RewardShowIntervalStage && GM.GameMgr.CurStageNum % OG.Remote.Config.RewardShowIntervalStage == 0 && !GM.StageData.Get(GM.GameMgr.CurStageNum).isSolved && !GM.SceneMgr.GetScene<StageScene>().IsTestFriendsMode) {
			StopCoroutine ("BonusAnimation");
			StartCoroutine ("BonusAnimation");
			yield return new WaitUntil (() => IsFinishBonusAnimation);
			RewardGroup.SetActive (false);
			yield return new WaitForSeconds (0.5f);
		}

		CheckImage.SetActive (false);
		CumulativeTimeText.SetActive (false);

		LastStageAccumTimeText.GetComponent<RectTransform> ().localScale = Vector3.zero;

		TotalStageNumText.GetComponent<Text> ().color = Color.clear;
		CurStageNameText.color = Color.clear;

		TotalStageNumText.SetActive (true);
		CurStageNameText.gameObject.SetActive (true);

		LeanTween.textColor (TotalStageNumText.GetComponent<RectTransform> (), new Color (217, 217, 217, 255), time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.textColor (CurStageNameText.GetComponent<RectTransform> (), new Color (217, 217, 217, 255), time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.color (BgImage.GetComponent<RectTransform> (), DarkTextColor, time).setEase (LeanTweenType.easeInOutSine);

		for (int i = 0; i < MenuStageNumGroup.Length; i++) {
			if (i == MenuMiddleStageNum) {
				LeanTween.textColor (MenuStageNumGroup [i].GetComponent<RectTransform> (), BGColor, time).setEase (LeanTweenType.easeInOutSine);
			} else {
				LeanTween.textAlpha (MenuStageNumGroup [i].GetComponent<RectTransform> (), 0f, time).setEase (LeanTweenType.easeInOutSine);
				LeanTween.alpha (MenuStageNumGroup [i].transform.GetChild (0).GetComponent<RectTransform> (), 0, time).setEase (LeanTweenType.easeInOutSine);
				if (MenuStageNumGroup [i].transform.Find ("Present Image").Find ("Shadow For Present Image") != null) {
					LeanTween.alpha (MenuStageNumGroup [i].transform.Find ("Present Image").Find ("Shadow For Present Image").GetComponent<RectTransform> (), 0, time).setEase (LeanTweenType.easeInOutSine);
					LeanTween.alpha (MenuStageNumGroup [i].transform.Find ("Present Image").GetComponent<RectTransform> (), 0, time).setEase (LeanTweenType.easeInOutSine);
				}
			}
		}

		yield return new WaitForSeconds (time + 1);
		if (!GM.SceneMgr.GetScene<StageScene> ().IsTestFriendsMode) {
			OG.EngineDmz.GameMgr_GameOverAfterSetScore ();
		}
		if (GM.SceneMgr.GetScene<StageScene> ().StagePanel.transform.childCount < 1 && GM.GameMgr.CurStageNum <= GM.StageData.TotalStageNum) {
			GM.SceneMgr.GetScene<StageScene> ().PrepareStageView ();
		}

		MenuMiddleStageNum++;
		yield return StartCoroutine ("MenuFadeOutAnimation");

		OG.Datastore.SaveModelToDisk<OGStatsDb> ();
		GM.GameMgr.Play ();
		MenuStageNumGroup [MenuMiddleStageNum - 1].GetComponent<Text> ().color = LightTextColor;

		yield return new WaitForEndOfFrame ();
	}

	IEnumerator MenuRewindAnimation ()
	{
		yield return StartCoroutine ("MenuFadeInAnimation");

		float time = 0.3f;

		LeanTween.scale (RewindImage.GetComponent<RectTransform> (), Vector3.one, time).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);

		StartCoroutine ("LineShow", 4f);
		yield return new WaitForSeconds (0.5f);

		time = 0.2f;

		if (GM.GameMgr.CurStageNum > 15) {
			GM.GameMgr.Rewind (OG.Remote.Config.RewindStageNumAfter15Stage);
		} else {
			GM.GameMgr.Rewind (3);
		}

		for (int j = MenuMiddleStageNum; j > GM.GameMgr.CurStageNum; j--) {
			for (int i = 0; i < MenuStageNumGroup.Length; i++) {
				if (i == j - 1) {
					SetStageNumDistanceInMid (i);
					LeanTween.move (MenuStageNumGroup [i].GetComponent<RectTransform> (), new Vector3 (stageNumDistanceInMid, 0, 0), time).setEase (LeanTweenType.easeInOutSine);
					if (j == MenuMiddleStageNum) {					
						LeanTween.scale (MenuStageNumGroup [i].GetComponent<RectTransform> (), Vector3.one, time).setEase (LeanTweenType.easeInOutSine);
					}
				} else if (i == j - 2) {
					if (j == MenuMiddleStageNum) {
						LeanTween.scale (MenuStageNumGroup [i].GetComponent<RectTransform> (), Vector3.one * 2.7f, time).setEase (LeanTweenType.easeInOutSine);
						LeanTween.move (MenuStageNumGroup [i].GetComponent<RectTransform> (), new Vector3 (0, 130, 0), time).setEase (LeanTweenType.easeInOutSine);
						LeanTween.textAlpha (MenuStageNumGroup [i].GetComponent<RectTransform> (), 1, time).setEase (LeanTweenType.easeInOutSine);
					} else {
						LeanTween.move (MenuStageNumGroup [i].GetComponent<RectTransform> (), Vector3.zero, time).setEase (LeanTweenType.easeInOutSine);					
					}
				} else {
					float delta = MenuStageNumGroup [i].GetComponent<RectTransform> ().localPosition.x + stageNumDistance;
					SetStageNumDistance (i);
					if (MenuMiddleStageNum == 13 && i < 10) {
						delta = MenuStageNumGroup [i].GetComponent<RectTransform> ().localPosition.x + stageNumDistance - 100;					
					} else {
						delta = MenuStageNumGroup [i].GetComponent<RectTransform> ().localPosition.x + stageNumDistance;
					}
					LeanTween.moveX (MenuStageNumGroup [i].GetComponent<RectTransform> (), delta, time).setEase (LeanTweenType.easeInOutSine);
				}
			}
			yield return new WaitForSeconds (time);
			MenuMiddleStageNum--;
		}

		yield return new WaitForSeconds (1.5f);
		OGAudioMgr.Instance.StopSFX (GM.GameMgr.Audios.RewindSfX);
		yield return StartCoroutine ("MenuFadeOutAnimation");

		GM.GameMgr.Revive ();
		for (int i = 0; i < RewindLineGroup.transform.childCount; i++) {
			RewindLineGroup.transform.GetChild (i).gameObject.SetActive (false);
		}
		StopCoroutine ("LineShow");
		yield return new WaitForEndOfFrame ();
		GM.GameMgr.EnableStageTouch ();
		GM.GameMgr.Play ();
	}

	IEnumerator LineShow (float T)
	{
		for (int j = 0; j < T; j++) {
			for (int i = 0; i < RewindLineGroup.transform.childCount; i++) {
				RewindLineGroup.transform.GetChild (i).GetComponent<RectTransform> ().localPosition = new Vector3 (UnityEngine.Random.Range (600, -600), 0, 0);
				OGAnimation.Instance.Shake (RewindLineGroup.transform.GetChild (i).gameObject, UnityEngine.Random.Range (0.5f, 1.3f), T);
				RewindLineGroup.transform.GetChild (i).gameObject.SetActive (true);
				yield return new WaitForSeconds (UnityEngine.Random.Range (0.3f, 0.8f));
			}
		}
	}

	public void OnClickToStop (Image button)
	{
		if (CanClickBonus) {
			StopSelectPresent = true;
			OGAudioMgr.Instance.PlaySfx (GM.GameMgr.Audios.RouletteStopSFX);

			LeanTween.scale (button.GetComponent<RectTransform> (), Vector3.one * 0.9f, 0.1f).setEase (LeanTweenType.easeInOutSine).setOnComplete (() => {
				LeanTween.delayedCall (0.3f, () => {
					button.gameObject.SetActive (false);
				});
			});
		}
	}

	public void OnReSelectPresent (Image button)
	{
		if (button.name == "Yes Button Image") {
			StopCoroutine ("RePresentSelectAnimation");
			StopCoroutine ("YesButtonAnimation");
			StopCoroutine ("PresentAnimation");
			StopCoroutine ("PresentSelectAnimation");

			LeanTween.cancel (RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").gameObject);

			CanClickBonus = false;
			StopSelectPresent = false;

			OG.AdMgr.OnVideoComplete -= OnReslectPresentVideoComplete;
			OG.AdMgr.OnVideoComplete += OnReslectPresentVideoComplete;
			OG.AdMgr.ShowVideo ();		
		} else {
			StopCoroutine ("FinishAnimationPartB");
			StartCoroutine ("FinishAnimationPartB", true);
		}
	}

	public void OnClickDoubleCoinsButton ()
	{
		StopCoroutine ("DoubleCoinButtonAnimation");
		StopCoroutine ("GetBigPresentAnimation");

		LeanTween.cancel (RewardGroup.transform.Find ("Time Scale BG Image").Find ("Double Coin Button Image").gameObject);
		LeanTween.cancel (RewardGroup.transform.Find ("Time Scale BG Image").gameObject);

		RewardGroup.transform.Find ("Time Scale BG Image").Find ("Double Coin Button Image").localRotation = Quaternion.identity;
		RewardGroup.transform.Find ("Time Scale BG Image").localScale = Vector3.one;

		RewardGroup.transform.Find ("Time Scale BG Image").gameObject.SetActive (false);

		OG.AdMgr.OnVideoComplete -= OnDoubleCoinsVideoComplete;
		OG.AdMgr.OnVideoComplete += OnDoubleCoinsVideoComplete;
		OG.AdMgr.OnVideoHide -= OnDoubelCoinsVideoHide;
		OG.AdMgr.OnVideoHide += OnDoubelCoinsVideoHide;
		OG.AdMgr.ShowVideo ();
	}

	void OnDoubelCoinsVideoHide ()
	{
		OG.AdMgr.OnVideoHide -= OnDoubelCoinsVideoHide;

		LeanTween.delayedCall (0.5f, () => {
			if (!isFinishPartBActive) {
				StartCoroutine ("FinishAnimationPartB", false);
			}
		});
	}

	IEnumerator BonusAnimation ()
	{
		Debug.Log ("RewardGroup.SetActive (true);");
		RewardGroup.SetActive (true);
		LeanTween.alpha (RewardGroup.transform.Find ("Reward BG Image").GetComponent<RectTransform> (), 0.95f, 0.3f);
		LeanTween.alpha (RewardGroup.transform.Find ("Present Image").GetComponent<RectTransform> (), 1f, 0.3f).setOnComplete (() => {
			if (MenuStageNumGroup [GM.GameMgr.CurStageNum - 1].transform.Find ("Present Image") != null) {
				MenuStageNumGroup [GM.GameMgr.CurStageNum - 1].transform.Find ("Present Image").gameObject.SetActive (false);
			}

			if (MenuStageNumGroup [GM.GameMgr.CurStageNum - 1].transform.Find ("Present Image").Find ("Shadow For Present Image") != null) {
				MenuStageNumGroup [GM.GameMgr.CurStageNum - 1].transform.Find ("Present Image").Find ("Shadow For Present Image").gameObject.SetActive (false);
			}
		});
		yield return new WaitForSeconds (0.3f);

		LeanTween.moveLocal (RewardGroup.transform.Find ("Present Image").gameObject, new Vector3 (0, -2.4f), 0.5f).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (0.5f);

		LeanTween.moveLocal (RewardGroup.transform.Find ("Present Image").gameObject, new Vector3 (0, -30), 0.1f).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (0.1f);

		LeanTween.moveLocal (RewardGroup.transform.Find ("Present Image").gameObject, new Vector3 (0, 350f), 0.3f).setEase (LeanTweenType.easeOutBack);
		LeanTween.scale (RewardGroup.transform.Find ("Present Image").gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.3f);

		LeanTween.scale (RewardGroup.transform.Find ("Present Bar Image").gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBounce);
		LeanTween.scale (RewardGroup.transform.Find ("Present Select Image").gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds (0.6f);

		StartCoroutine ("PresentBarScaleAnimation");
	}

	IEnumerator PresentBarScaleAnimation ()
	{
		RewardGroup.transform.Find ("Present Bar Image").gameObject.SetActive (false);
		RewardGroup.transform.Find ("Present Bar Cover Image").gameObject.SetActive (true);

		LeanTween.value (RewardGroup.transform.Find ("Present Bar Cover Image").gameObject, (float objWidth) => {
			RewardGroup.transform.Find ("Present Bar Cover Image").GetComponent<RectTransform> ().sizeDelta = new Vector2 (objWidth, RewardGroup.transform.Find ("Present Bar Cover Image").GetComponent<RectTransform> ().sizeDelta.y);
		}, RewardGroup.transform.Find ("Present Bar Cover Image").GetComponent<RectTransform> ().sizeDelta.x, 206f, 0.3f).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (0.6f);

		LeanTween.moveLocal (RewardGroup.transform.Find ("Present Image").gameObject, new Vector3 (0f, 550f), 0.3f).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (0.1f);

		LeanTween.scale (RewardGroup.transform.Find ("Present Bar Cover Image").gameObject, Vector3.one * 2.6f, 0.3f).setEase (LeanTweenType.easeOutBack);
		LeanTween.scale (RewardGroup.transform.Find ("Present Select Image").gameObject, Vector3.one * 3f, 0.3f).setEase (LeanTweenType.easeOutBack);
		LeanTween.moveLocal (RewardGroup.transform.Find ("Present Bar Cover Image").gameObject, new Vector3 (0, -50), 0.3f).setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveLocal (RewardGroup.transform.Find ("Present Select Image").gameObject, new Vector3 (0, -50), 0.3f).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (0.8f);

		StartCoroutine ("PresentSelectAnimation");
	}

	IEnumerator PresentSelectAnimation ()
	{
		float moveDistance = 10;
		bool isMiss = false;
		bool isBigPresent = false;
		float ringSFXInterval = 0;
		while (true) {	
			RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition -= new Vector3 (moveDistance, 0);
			RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition -= new Vector3 (moveDistance, 0);				
			RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").transform.localPosition -= new Vector3 (moveDistance, 0);
			RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").transform.localPosition -= new Vector3 (moveDistance, 0);

			ringSFXInterval += moveDistance;
			if (ringSFXInterval % 160 == 0) {
				OGAudioMgr.Instance.PlaySfx (GM.GameMgr.Audios.RouletteSFX);
			}

			if (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x <= -875) {
				RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition = new Vector3 (125, -12);
				RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition = new Vector3 (1125, -12);
				RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").transform.localPosition = new Vector3 (125, -12);
				RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").transform.localPosition = new Vector3 (1125, -12);
				if (moveDistance < 20) {
					moveDistance += 10;
				}		
			}

			if (moveDistance >= 20 && !CanClickBonus) {
				CanClickBonus = true;
				StartCoroutine ("PresentAnimation");
				RewardGroup.transform.Find ("Stop Button").gameObject.SetActive (true);
				LeanTween.scale (RewardGroup.transform.Find ("Stop Button").gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeInOutSine);
			}

			if (StopSelectPresent) {
				break;
			}
			yield return null;
		}

		if (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x <= 125 && RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x >= -515) {
			float groupDistance01 = 0;		
			float groupDistance02 = 0;						
			if (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x <= 125 && RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x > -9) {
				RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().text = OG.Remote.Config.RewardMediumPrizeCoinValue.ToString ();
				groupDistance01 = 125;
				groupDistance02 = 1125;	
			} else if (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x <= -9 && RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x > -237) {
				RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().text = OG.Remote.Config.RewardLargePrizeCoinValue.ToString ();
				isBigPresent = true;
				groupDistance01 = -125;
				groupDistance02 = 875;	
			} else if (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x <= -237 && RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition.x >= -515) {
				RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().text = "0";
				isMiss = true;
				groupDistance01 = -375;
				groupDistance02 = 625;	
			}

			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").gameObject, groupDistance01, 0.5f).setEase (LeanTweenType.easeInOutSine);
			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").gameObject, groupDistance02, 0.5f).setEase (LeanTweenType.easeInOutSine);
			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").gameObject, groupDistance01, 0.5f).setEase (LeanTweenType.easeInOutSine);
			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").gameObject, groupDistance02, 0.5f).setEase (LeanTweenType.easeInOutSine);
		} else {
			float groupDistance01 = 0;
			float groupDistance02 = 0;
			if (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition.x <= 484 && RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition.x > 262) {
				RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().text = OG.Remote.Config.RewardSmallPrizeCoinValue.ToString ();
				groupDistance01 = -625;
				groupDistance02 = 375;	
			} else if (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition.x <= 262 && RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition.x >= 125) {
				RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().text = OG.Remote.Config.RewardMediumPrizeCoinValue.ToString ();
				groupDistance01 = -875;
				groupDistance02 = 125;
			}

			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").gameObject, groupDistance01, 0.5f).setEase (LeanTweenType.easeInOutSine);
			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").gameObject, groupDistance02, 0.5f).setEase (LeanTweenType.easeInOutSine);
			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").gameObject, groupDistance01, 0.5f).setEase (LeanTweenType.easeInOutSine);
			LeanTween.moveLocalX (RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").gameObject, groupDistance02, 0.5f).setEase (LeanTweenType.easeInOutSine);
		}

		yield return new WaitForSeconds (0.5f);

		StopCoroutine ("PresentAnimation");
		LeanTween.cancel (RewardGroup.transform.Find ("Present Image").gameObject);

		RewardGroup.transform.Find ("Present Image").localRotation = Quaternion.identity;
		if (GM.GameMgr.CurStageNum > OG.Remote.Config.RewardShowIntervalStage) {
			if (isMiss) {
				int precentOfShowAds = UnityEngine.Random.Range (0, 100);
				if (precentOfShowAds <= OG.Remote.Config.ProbabilityOfShowBonusAdsWhenMiss && OG.AdMgr.HasVideo() && OG.Datastore.GameDb.videoDailyQuatus > 0 && !IsTryMissAlready) {
					IsTryMissAlready = true;
					StopCoroutine ("RePresentSelectAnimation");
					StartCoroutine ("RePresentSelectAnimation");
				} else {
					yield return StartCoroutine ("FinishAnimationPartA");
					StartCoroutine ("FinishAnimationPartB", true);
				}
			} else {
				yield return StartCoroutine ("FinishAnimationPartA");
				int precentOfShowAds = UnityEngine.Random.Range (0, 100);
				if (isBigPresent && precentOfShowAds <= OG.Remote.Config.ProbabilityOfShowBonusAdsWhenDouble && OG.AdMgr.HasVideo() && OG.Datastore.GameDb.videoDailyQuatus > 0) {
					StopCoroutine ("GetBigPresentAnimation");
					StartCoroutine ("GetBigPresentAnimation");
				} else {
					StartCoroutine ("FinishAnimationPartB", false);
				}				
			}
		} else {
			if (isMiss) {				
				yield return StartCoroutine ("FinishAnimationPartA");
				StartCoroutine ("FinishAnimationPartB", true);
			} else {
				yield return StartCoroutine ("FinishAnimationPartA");
				StartCoroutine ("FinishAnimationPartB", false);
			}
		}	
	}

	void OnReslectPresentVideoComplete ()
	{
		OG.AdMgr.OnVideoComplete -= OnReslectPresentVideoComplete;
		RewardGroup.transform.Find ("One More Time Group").gameObject.SetActive (false);
		RewardGroup.transform.Find ("One More Time Group").Find ("One More Time Text").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").transform.localScale = Vector3.zero;

		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition = new Vector3 (125, -12);
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition = new Vector3 (1125, -12);
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").transform.localPosition = new Vector3 (125, -12);
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").transform.localPosition = new Vector3 (1125, -12);

		StartCoroutine ("PresentSelectAnimation");
	}

	void OnDoubleCoinsVideoComplete ()
	{
		OG.AdMgr.OnVideoComplete -= OnDoubleCoinsVideoComplete;

		RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().text = (OG.Remote.Config.RewardLargePrizeCoinValue * 2).ToString ();
		StartCoroutine ("FinishAnimationPartB", false);
	}

	IEnumerator GetBigPresentAnimation ()
	{
		RewardGroup.transform.Find ("Time Scale BG Image").gameObject.SetActive (true);
		LeanTween.moveLocal (RewardGroup.transform.Find ("Time Scale BG Image").gameObject, new Vector3 (0, 733), 0.2f).setEase (LeanTweenType.easeOutSine);
		LeanTween.scale (RewardGroup.transform.Find ("Time Scale BG Image").gameObject, Vector3.one * 2, 0.2f).setEase (LeanTweenType.easeOutSine);
		yield return new WaitForSeconds (0.2f);

		LeanTween.scale (RewardGroup.transform.Find ("Time Scale BG Image").gameObject, Vector3.one * 2.5f, 0.2f).setEase (LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds (0.4f);

		LeanTween.moveLocal (RewardGroup.transform.Find ("Time Scale BG Image").gameObject, new Vector3 (0, -427), 0.3f).setEase (LeanTweenType.easeInOutSine);
		LeanTween.scale (RewardGroup.transform.Find ("Time Scale BG Image").gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (0.5f);

		StartCoroutine ("DoubleCoinButtonAnimation");

		while (RewardGroup.transform.Find ("Time Scale BG Image").Find ("Time Scale Image").GetComponent<Image> ().fillAmount < 1) {
			RewardGroup.transform.Find ("Time Scale BG Image").Find ("Time Scale Image").GetComponent<Image> ().fillAmount += 0.0055555557f;
			yield return null;
		}

		yield return new WaitForEndOfFrame ();
		StartCoroutine ("FinishAnimationPartB", false);
	}

	IEnumerator FinishAnimationPartA ()
	{
		StopCoroutine ("PresentAnimation");
		LeanTween.cancel (RewardGroup.transform.Find ("Present Image").gameObject);
		RewardGroup.transform.Find ("Present Image").localRotation = Quaternion.identity;
		RewardGroup.transform.Find ("Reward BG Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFB708FF");
		yield return new WaitForSeconds (0.5f);

		LeanTween.scale (RewardGroup.transform.Find ("Stop Button").gameObject, Vector3.zero, 0.1f).setEase (LeanTweenType.easeInOutSine);
		LeanTween.scale (RewardGroup.transform.Find ("Present Bar Image").gameObject, Vector3.zero, 0.1f).setEase (LeanTweenType.easeOutBounce);
		LeanTween.scale (RewardGroup.transform.Find ("Present Bar Cover Image").gameObject, Vector3.zero, 0.1f).setEase (LeanTweenType.easeOutBounce);
		LeanTween.scale (RewardGroup.transform.Find ("Present Select Image").gameObject, Vector3.zero, 0.1f).setEase (LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds (0.1f);

		RewardGroup.transform.Find ("Light Group").gameObject.SetActive (true);
		LeanTween.scale (RewardGroup.transform.Find ("Light Group").gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutSine);
		RewardGroup.transform.Find ("Present Image").gameObject.SetActive (false);

		RewardGroup.transform.Find ("Get Coin Group").gameObject.SetActive (true);

		isFinishPartBActive = false;
		yield return new WaitForSeconds (0.5f);

	}

	IEnumerator FinishAnimationPartB (bool isFromMiss)
	{
		isFinishPartBActive = true;
		yield return new WaitForEndOfFrame ();

		RewardGroup.transform.Find ("Time Scale BG Image").gameObject.SetActive (false);
		if (!isFromMiss) {
			yield return new WaitForSeconds (0.5f);
			RewardGroup.transform.Find ("Get Coin Group").gameObject.SetActive (false);
			GM.GameMgr.EarnCoinsAndRefreshCoinText (int.Parse (RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().text));
			OG.Datastore.SaveGameDbToDiskImmediately ();
			LeanTween.rotateAround (RewardGroup.transform.Find ("Light Group").gameObject, Vector3.back, 720, 9f).setEase (LeanTweenType.easeInOutSine);
			OGAudioMgr.Instance.PlaySfx (GM.GameMgr.Audios.ExplodeCoinsSFX);
			for (int i = 0; i < 30; i++) {
				Vector3 coinTemplatePosition = new Vector3 (UnityEngine.Random.Range (500f, -500f), UnityEngine.Random.Range (200f, -200f));
				GameObject coinTemplateGameObject = Instantiate (IconCoinTemplate, CoinCollectGroup.transform);
				coinTemplateGameObject.transform.localPosition = coinTemplatePosition;
				coinTemplateGameObject.GetComponent<RectTransform> ().localScale = Vector3.one;
				coinTemplateGameObject.SetActive (true);
				coinTemplateGameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (UnityEngine.Random.Range (-20f, 20f), 0));
				coinTemplateGameObject.GetComponent<CoinCollect> ().ShowCoinCollect ();
			}
			yield return new WaitForSeconds (1);
		} else {
			RewardGroup.transform.Find ("Sorry Text").gameObject.SetActive (true);
			yield return new WaitForSeconds (1);
		}
		IsFinishBonusAnimation = true;
	}

	IEnumerator DoubleCoinButtonAnimation ()
	{
		for (int i = 0; i < 3; i++) {
			if (i >= 1) {
				yield return new WaitForSeconds (1.8f);
			}
			LeanTween.rotateAround (RewardGroup.transform.Find ("Time Scale BG Image").Find ("Double Coin Button Image").gameObject, Vector3.forward, -20, 0.1f).setEase (LeanTweenType.easeInOutSine).setLoopPingPong (2);
		}
	}

	IEnumerator RePresentSelectAnimation ()
	{
		RewardGroup.transform.Find ("One More Time Group").gameObject.SetActive (true);
		RewardGroup.transform.Find ("Stop Button").gameObject.SetActive (false);
		LeanTween.scale (RewardGroup.transform.Find ("One More Time Group").Find ("One More Time Text").gameObject, Vector3.one, 0.1f);
		yield return new WaitForSeconds (0.5f);

		LeanTween.scale (RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.25f);

		LeanTween.scale (RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (0.8f);

		StopCoroutine ("YesButtonAnimation");
		StartCoroutine ("YesButtonAnimation");
	}

	IEnumerator YesButtonAnimation ()
	{
		while (true) {
			for (int i = 0; i < 2; i++) {
				LeanTween.scale (RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").gameObject, Vector3.one * 1.15f, 0.1f).setEase (LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds (0.1f);
				LeanTween.scale (RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").gameObject, Vector3.one, 0.1f).setEase (LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds (0.1f);					
			}
			yield return new WaitForSeconds (1);
		}
	}

	IEnumerator PresentAnimation ()
	{
		RewardGroup.transform.Find ("Present Image").localRotation = Quaternion.identity;
		yield return new WaitForSeconds (2.5f);
		while (true) {
			LeanTween.rotateAround (RewardGroup.transform.Find ("Present Image").gameObject, Vector3.forward, 10, 0.05f).setEase (LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds (0.05f);

			for (int i = 0; i < 2; i++) {
				LeanTween.rotateAround (RewardGroup.transform.Find ("Present Image").gameObject, Vector3.forward, -20, 0.1f).setEase (LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds (0.1f);
				LeanTween.rotateAround (RewardGroup.transform.Find ("Present Image").gameObject, Vector3.forward, 20, 0.1f).setEase (LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds (0.1f);					
			}
							
			LeanTween.rotateAround (RewardGroup.transform.Find ("Present Image").gameObject, Vector3.forward, -10, 0.05f).setEase (LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds (3.05f);
		}
	}

	void ResetBonusValue ()
	{
		RewardGroup.SetActive (false);
		CanClickBonus = false;
		StopSelectPresent = false;
		IsFinishBonusAnimation = false;
		IsTryMissAlready = false;
		foreach (Image image in CoinCollectGroup.GetComponentsInChildren<Image>()) {
			Destroy (image.gameObject);
		}

		RewardGroup.transform.Find ("Reward BG Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("2C2C2C00");
		foreach (Image image in RewardGroup.transform.Find ("Light Group").GetComponentsInChildren<Image>()) {
			image.color = OGGameUtil.HexToColor ("FFC536FF");			
		}
			
		RewardGroup.transform.Find ("Present Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");
		RewardGroup.transform.Find ("Present Bar Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");
		RewardGroup.transform.Find ("Present Select Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");
		RewardGroup.transform.Find ("Stop Button").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");
		RewardGroup.transform.Find ("Present Bar Cover Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");

		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").Find ("S Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").Find ("M Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").Find ("L Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").Find ("Miss Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");

		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").Find ("S Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").Find ("M Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").Find ("L Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").Find ("Miss Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");

		RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").Find ("S Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").Find ("M Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").Find ("L Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").Find ("Miss Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");

		RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").Find ("S Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").Find ("M Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").Find ("L Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").Find ("Miss Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");

		RewardGroup.transform.Find ("Get Coin Group").Find ("Get Coin Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Get Coin Group").Find ("Coin Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");

		RewardGroup.transform.Find ("One More Time Group").Find ("One More Time Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").Find ("No Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").Find ("Next Stage Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("EEEEEEFF");
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").Find ("Next Stage Text").Find ("Rewind Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("EEEEEEFF");

		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").Find ("Yes Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").Find ("Watch Video Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").Find ("Watch Video Text").Find ("Video Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("2C2C2CFF");

		RewardGroup.transform.Find ("Time Scale BG Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("2C2C2C53");
		RewardGroup.transform.Find ("Time Scale BG Image").Find ("Double Coin Button Image").Find ("Video AD Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFB708FF");
		RewardGroup.transform.Find ("Time Scale BG Image").Find ("Double Coin Button Image").Find ("Double Coin Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("FFB708FF");
		RewardGroup.transform.Find ("Time Scale BG Image").Find ("Double Coin Button Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Time Scale BG Image").Find ("Time Scale Image").GetComponent<Image> ().color = OGGameUtil.HexToColor ("FFFFFFFF");

		RewardGroup.transform.Find ("Sorry Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");
		RewardGroup.transform.Find ("Sorry Text").Find ("Tilde Text").GetComponent<Text> ().color = OGGameUtil.HexToColor ("2C2C2CFF");

		RewardGroup.transform.Find ("Present Image").transform.localPosition = new Vector3 (194.6f, 16.5f);
		RewardGroup.transform.Find ("Present Bar Image").transform.localPosition = new Vector3 (0, -100);
		RewardGroup.transform.Find ("Present Bar Cover Image").transform.localPosition = new Vector3 (0, -100);
		RewardGroup.transform.Find ("Present Select Image").transform.localPosition = new Vector3 (0, -100);
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 01").transform.localPosition = new Vector3 (125, -12);
		RewardGroup.transform.Find ("Present Bar Image").Find ("Group 02").transform.localPosition = new Vector3 (1125, -12);
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 01").transform.localPosition = new Vector3 (125, -12);
		RewardGroup.transform.Find ("Present Select Image").Find ("Group 02").transform.localPosition = new Vector3 (1125, -12);
		RewardGroup.transform.Find ("Stop Button").transform.localPosition = new Vector3 (0, -584);
		RewardGroup.transform.Find ("One More Time Group").Find ("One More Time Text").transform.localPosition = new Vector3 (0, -289);
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").transform.localPosition = new Vector3 (0, -786f);
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").transform.localPosition = new Vector3 (0, -485f);
		RewardGroup.transform.Find ("Time Scale BG Image").transform.localPosition = new Vector3 (1093, 0);

		RewardGroup.transform.Find ("Present Image").gameObject.SetActive (true);
		RewardGroup.transform.Find ("Present Bar Image").gameObject.SetActive (true);
		RewardGroup.transform.Find ("Present Bar Cover Image").gameObject.SetActive (false);
		RewardGroup.transform.Find ("Get Coin Group").gameObject.SetActive (false);
		RewardGroup.transform.Find ("Light Group").gameObject.SetActive (false);
		RewardGroup.transform.Find ("One More Time Group").gameObject.SetActive (false);
		RewardGroup.transform.Find ("One More Time Group").Find ("One More Time Text").gameObject.SetActive (false);
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").gameObject.SetActive (true);
		RewardGroup.transform.Find ("Time Scale BG Image").gameObject.SetActive (false);
		RewardGroup.transform.Find ("Sorry Text").gameObject.SetActive (false);

		RewardGroup.transform.Find ("Present Image").transform.localScale = Vector3.one * 0.4335f;
		RewardGroup.transform.Find ("Present Bar Image").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("Present Bar Cover Image").transform.localScale = Vector3.one;
		RewardGroup.transform.Find ("Present Select Image").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("Stop Button").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("Light Group").localScale = Vector3.zero;
		RewardGroup.transform.Find ("One More Time Group").Find ("One More Time Text").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("No Button Image").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("One More Time Group").Find ("Retry Button Group").Find ("Yes Button Image").transform.localScale = Vector3.zero;
		RewardGroup.transform.Find ("Time Scale BG Image").transform.localScale = Vector3.zero;

		RewardGroup.transform.Find ("Light Group").localRotation = Quaternion.identity;
		RewardGroup.transform.Find ("Time Scale BG Image").Find ("Double Coin Button Image").localRotation = Quaternion.identity;

		RewardGroup.transform.Find ("Time Scale BG Image").Find ("Time Scale Image").GetComponent<Image> ().fillAmount = 0;
		RewardGroup.transform.Find ("Present Bar Cover Image").GetComponent<RectTransform> ().sizeDelta = new Vector3 (713, 207);
	}
}

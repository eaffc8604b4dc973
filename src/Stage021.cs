/*
 * Reports taps on wrong answers to AnswerWrong, giving their position on the canvas. ShowExplain
 * restarts ExplainAni, which hides the sun and moon and swaps in the second localized question
 * text. It then fills the US highlight, the arrow and the cloud highlight in turn, showing the
 * distance text before the cloud starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;
using System;

public class Stage021 : BaseStage {

	public Image m_highLightCloudImage;
	public Image m_highLightUSImage;
	public Image m_arrowImage;
	public Text m_distanceText;
	public Text m_questionText;
	public Image m_sunImage;
	public Image m_moonImage;

	public override void PrepareView ()
	{
		IsShowPassAnimation = true;
		m_sunImage.gameObject.SetActive (true);
		m_moonImage.gameObject.SetActive (true);
	}

	public override void StartStage ()
	{
		base.StartStage ();
	}

	public void OnWrongBtnClicked(BaseEventData eventData){
		PointerEventData pData = (PointerEventData)eventData;
		// GameHelper.ToCanvasPoint converts the screen-pixel pointer position before it is passed
		// on.
		AnswerWrong (GameHelper.ToCanvasPoint (pData.position));
	}


	public override void ShowExplain ()
	{
		StopCoroutine ("ExplainAni");
		StartCoroutine ("ExplainAni");
	}

	IEnumerator ExplainAni(){
		m_sunImage.gameObject.SetActive (false);
		m_moonImage.gameObject.SetActive (false);
		m_questionText.text = ScriptLocalization.Get ("Stage021_QuestionText02");
		// The zh-TW layout enlarges and moves the US highlight and lifts the arrow before any
		// filling starts.
		if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains ("zh-TW")) {
			m_highLightUSImage.transform.localScale = Vector3.one * 2f;
			m_highLightUSImage.transform.localPosition = new Vector3 (3, 812);
			m_arrowImage.transform.localPosition = new Vector3 (m_arrowImage.transform.localPosition.x,220);
		}
		// Image clamps fillAmount to 1, so each loop ends. From an empty fill, the highlight takes
		// 17 frames (17 × 0.06 = 1.02), the arrow 20 and the cloud 25.
		while (m_highLightUSImage.fillAmount < 1) {
			m_highLightUSImage.fillAmount += 0.06f;
			yield return new WaitForEndOfFrame ();
		}

		while (m_arrowImage.fillAmount < 1) {
			m_arrowImage.fillAmount += 0.05f;
			yield return new WaitForEndOfFrame ();
		}

		m_distanceText.gameObject.SetActive (true);
		while (m_highLightCloudImage.fillAmount < 1) {
			m_highLightCloudImage.fillAmount += 0.04f;
			yield return new WaitForEndOfFrame ();
		}
	}
}

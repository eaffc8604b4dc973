/*
 * Runs a three-choice question that option C passes, but only after the third light-ball image has
 * been held for 1.5 s. Each light ball shifts 40 units in y while pressed and returns on release.
 * Holding the third one starts SetFrameImageVisable, which sets isShowHot and shows a shaking
 * frame, and releasing early cancels it. A and B always score wrong, and C scores wrong until
 * isShowHot is set. Wrong picks made before that also fade in an alert text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage095 : BaseStage
{
	// Handler
	public GameObject FrameImage;
	public GameObject LightBallOnImage1;
	public GameObject LightBallOnImage2;
	public GameObject LightBallOnImage3;

	public GameObject ButtonGroup;
	public GameObject ExplainText;
	private float LightBallOnImagePosY, LightBallOnImage2PosY, LightBallOnImage3PosY;

	private bool isShowHot = false;
	public Text m_showAlertText;

	private float moveY=40;
	public override void PrepareView()
	{
		IsShowPassAnimation = true;
		FrameImage.SetActive(false);
		// The first image's y serves as the rest height for all three light balls in
		// MoveLightBallOnImagePos.
		LightBallOnImagePosY = LightBallOnImage1.GetComponent<RectTransform>().localPosition.y;
		isShowHot = false;
		m_showAlertText.color = new Color(
			m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
		ButtonGroup.SetActive(true);
		// ExplainText shows only while ButtonGroup is inactive, so it starts hidden here.
		ExplainText.SetActive(!ButtonGroup.activeSelf);
	}
	public override void StartStage()
	{
		base.StartStage();
	}
	public override void ShowExplain()
	{
		base.ShowExplain();
		FrameImage.SetActive(false);
		m_showAlertText.gameObject.SetActive(false);
		ExplainText.SetActive(!ButtonGroup.activeSelf);
	}

	#region Button
	//選項按鈕
	public void OnClickButtonA(BaseEventData data)
	{
		if(IsGameOver)
			return;

		FrameImage.SetActive(false);
		AnswerWrong(data);
		// Once isShowHot is set, A and B still score wrong but skip the alert.
		if (isShowHot == true)
			return;

		ShowWrongAction();
	}

	public void OnClickButtonB(BaseEventData data)
	{
		if(IsGameOver)
			return;

		FrameImage.SetActive(false);
		AnswerWrong(data);
		if (isShowHot == true)
			return;

		ShowWrongAction();
	}

	public void OnClickButtonC(BaseEventData data)
	{
		if(IsGameOver)
			return;

		FrameImage.SetActive(false);
		if (isShowHot == false)
		{
			AnswerWrong(data);

			ShowWrongAction();
		}
		else
			AnswerRight(data);
	}

	//LightBallOnImage按鈕
	public void OnClickDownLightBallOnImage1(BaseEventData data)
	{
		MoveLightBallOnImagePos(LightBallOnImage1, moveY);
	}
	public void OnClickUpLightBallOnImage1(BaseEventData data)
	{
		MoveLightBallOnImagePos(LightBallOnImage1, 0f);
	}

	public void OnClickDownLightBallOnImage2(BaseEventData data)
	{
		MoveLightBallOnImagePos(LightBallOnImage2, moveY);
	}
	public void OnClickUpLightBallOnImage2(BaseEventData data)
	{
		MoveLightBallOnImagePos(LightBallOnImage2,0f);
	}

	public void OnClickDownLightBallOnImage3(BaseEventData data)
	{
		MoveLightBallOnImagePos(LightBallOnImage3, moveY);
		this.StopCoroutine("SetFrameImageVisable");
		this.StartCoroutine("SetFrameImageVisable");
	}
	public void OnClickUpLightBallOnImage3(BaseEventData data)
	{
		MoveLightBallOnImagePos(LightBallOnImage3, 0f);
		// Releasing before 1.5 s cancels the wait, so isShowHot stays false; a later release hides
		// the frame but leaves isShowHot set.
		this.StopCoroutine("SetFrameImageVisable");
		FrameImage.SetActive(false);
	}
	#endregion

	#region Function
	//移動按鈕上下的function
	void MoveLightBallOnImagePos(GameObject obj, float offsetY)
	{
		// Cancelling first lets a quick press and release retarget the 0.1 s tween rather than run
		// against an older one.
		LeanTween.cancel(obj);
		LeanTween.moveY(obj.GetComponent<RectTransform>(), LightBallOnImagePosY + offsetY, 0.1f);
	}

	//開始答題後過幾秒時間按鈕會亮
	IEnumerator SetFrameImageVisable()
	{
		yield return new WaitForSeconds(1.5f);
		isShowHot = true;
		FrameImage.SetActive(true);
		OGAnimation.Instance.Shake(FrameImage, 0.3f, 0.3f, false);
	}

	void ShowWrongAction()
	{

		this.StopCoroutine("showTextAnimation");
		this.StartCoroutine("showTextAnimation");
	}

	/// <summary>
	/// Fades the alert in over 0.5 s, holds until 4.5 s after the start, then fades it out over 0.1
	/// s.
	/// </summary>
	IEnumerator showTextAnimation()
	{
		LeanTween.cancel(m_showAlertText.gameObject);
		m_showAlertText.color = new Color(
			m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);

		LeanTween.textAlpha(m_showAlertText.rectTransform, 1f, 0.5f).setEase(LeanTweenType.easeInSine);
		yield return new WaitForSeconds(4.5f);
		LeanTween.textAlpha(m_showAlertText.rectTransform, 0f, 0.1f).setEase(LeanTweenType.easeInSine);
	}
	#endregion
}

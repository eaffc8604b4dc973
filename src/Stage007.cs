/*
 * A stage answered by ResumeStage: while the stage runs, the battery image blinks, shown and
 * hidden for 0.5 s each. The first resume while the stage is running and no video is being watched
 * stops the blink, shows the image in solid green and calls AnswerRight 0.5 s later. ShowExplain
 * reveals the explanation text after 0.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage007 : BaseStage
{
	public Image m_batteryCapacityImage;

	public Text m_explainText;

	private bool isGameRunning;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;
		isGameRunning = true;
		m_explainText.gameObject.SetActive(false);
	}

	public override void StartStage()
	{
		base.StartStage();
		StopCoroutine("BatteryShineAnimation");
		StartCoroutine("BatteryShineAnimation");
	}

	public override void ResumeStage()
	{
		base.ResumeStage();
		if (isGameRunning && !GameMgr.isWatchingVideo)
		{
			// Cleared first so a later resume cannot answer the stage a second time.
			isGameRunning = false;
			StopCoroutine("BatteryShineAnimation");
			m_batteryCapacityImage.gameObject.SetActive(true);
			m_batteryCapacityImage.color = new Color(OGGameUtil.HexToColor("95D549").r, OGGameUtil.HexToColor("95D549").g, OGGameUtil.HexToColor("95D549").b, 255);
			LeanTween.delayedCall(0.5f, () => { AnswerRight(); });
		}
	}

	public override void ShowExplain()
	{
		base.ShowExplain();
		StopCoroutine("ExplainAni");
		StartCoroutine("ExplainAni");
	}

	private IEnumerator BatteryShineAnimation()
	{
		var time = 0.5f;
		while (true)
		{
			m_batteryCapacityImage.gameObject.SetActive(false);
			yield return new WaitForSeconds(time);
			m_batteryCapacityImage.gameObject.SetActive(true);
			yield return new WaitForSeconds(time);
		}
	}

	private IEnumerator ExplainAni()
	{
		yield return new WaitForSeconds(0.3f);
		m_explainText.gameObject.SetActive(true);
	}
}

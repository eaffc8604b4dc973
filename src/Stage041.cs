/*
 * A cutting puzzle: tapping the cherry, carrot or pineapple splits that group's pieces apart and
 * labels it with its cut order. OK is right only if the carrot is uncut, the cherry was cut first
 * and at least two cuts were made, which means cherry and then pineapple. Any other OK plays
 * AnswerWrong, and 0.5 s later PrepareView resets pieces, labels and flags. m_isStagewrong blocks
 * taps and OK until 0.1 s after that reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage041 : BaseStage
{
	public GameObject m_cherryGroup;
	public GameObject m_carrotGroup;
	public GameObject m_pineappleGroup;

	public Text m_cherryNameText;
	public Text m_carrotNameText;
	public Text m_pineappleNameText;

	public Text m_explainText;
	public Image m_explainCircleImage;

	/// <summary>
	/// Cuts so far; also the order number shown on the group just cut.
	/// </summary>
	private int m_count;
	private bool m_isCutCherry;
	private bool m_isCutCarrot;
	private bool m_isCutPineapple;
	/// <summary>
	/// Set only when the cherry is cut with no earlier cut.
	/// </summary>
	private bool m_isCherryCutFirst;
	/// <summary>
	/// Latched during the wrong-answer delay so taps and OK do nothing until the reset finishes.
	/// </summary>
	private bool m_isStagewrong;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		// Names go back to their localized text at size 60.
		m_cherryNameText.text = I2.Loc.ScriptLocalization.Get ("Stage041_CherryNameText");
		m_carrotNameText.text = I2.Loc.ScriptLocalization.Get ("Stage041_CarrotNameText");
		m_pineappleNameText.text = I2.Loc.ScriptLocalization.Get ("Stage041_PineappleNameText");

		m_cherryNameText.fontSize = 60;
		m_carrotNameText.fontSize = 60;
		m_pineappleNameText.fontSize = 60;

		// Children 0 and 1 are the pieces a cut moves; this puts them at (1,1,1) with no rotation.
		m_cherryGroup.transform.GetChild (0).transform.localPosition = Vector3.one;
		m_cherryGroup.transform.GetChild (1).transform.localPosition = Vector3.one;
		m_cherryGroup.transform.GetChild (0).transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);
		m_cherryGroup.transform.GetChild (1).transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);

		m_carrotGroup.transform.GetChild (0).transform.localPosition = Vector3.one;
		m_carrotGroup.transform.GetChild (1).transform.localPosition = Vector3.one;
		m_carrotGroup.transform.GetChild (0).transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);
		m_carrotGroup.transform.GetChild (1).transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);

		m_pineappleGroup.transform.GetChild (0).transform.localPosition = Vector3.one;
		m_pineappleGroup.transform.GetChild (1).transform.localPosition = Vector3.one;
		m_pineappleGroup.transform.GetChild (0).transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);
		m_pineappleGroup.transform.GetChild (1).transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);

		m_count = 0;
		m_isCutCherry = false;
		m_isCutCarrot = false;
		m_isCutPineapple = false;
		m_isCherryCutFirst = false;
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnObjectPointerDown(BaseEventData eventData)
	{
		if (m_isStagewrong)
			return;
		
		PointerEventData pointerEventData = (PointerEventData)eventData;
		GameObject touchedObj = pointerEventData.pointerEnter;
		float time = 0.5f;
		GameObject fruitGroup = null;
		
		// Each fruit can be cut once; a repeat tap leaves fruitGroup null and returns.
		if (touchedObj.name.Contains ("Cherry") && !m_isCutCherry)
		{
			fruitGroup = m_cherryGroup;
			// m_count <= 0 means no cut has happened yet in this attempt.
			if (m_count <= 0)
			{
				m_isCherryCutFirst = true;
			}
			m_isCutCherry = true;
		}
		else if (touchedObj.name.Contains ("Carrot") && !m_isCutCarrot)
		{
			fruitGroup = m_carrotGroup;
			m_isCutCarrot = true;
		}
		else if (touchedObj.name.Contains ("Pineapple") && !m_isCutPineapple)
		{
			fruitGroup = m_pineappleGroup;
			m_isCutPineapple = true;
		}

		if (fruitGroup == null)
			return;

		// Cherry pieces spread evenly to +100 and -100 with opposite 45 degree turns; other fruits
		// use an uneven split.
		if (touchedObj.name.Contains ("Cherry"))
		{
			LeanTween.moveLocalX(fruitGroup.transform.GetChild(0).gameObject, 100f, time).setEase(LeanTweenType.easeOutSine);
			LeanTween.rotateAround(fruitGroup.transform.GetChild(0).gameObject, Vector3.forward, -45f, time).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocalX(fruitGroup.transform.GetChild(1).gameObject, -100f, time).setEase(LeanTweenType.easeOutSine);
			LeanTween.rotateAround(fruitGroup.transform.GetChild(1).gameObject, Vector3.forward, 45f, time).setEase(LeanTweenType.easeOutSine);

			m_count++;
			// Child 2 holds the label for this cut's order, for example 1 for the first cut.
			fruitGroup.transform.GetChild(2).GetComponentInChildren<Text>().text = string.Format("{0}", m_count);
			fruitGroup.transform.GetChild(2).GetComponentInChildren<Text> ().fontSize = 120;
		}
		else
		{
			LeanTween.moveLocalX(fruitGroup.transform.GetChild(0).gameObject, 30f, time).setEase(LeanTweenType.easeOutSine);
			LeanTween.rotateAround(fruitGroup.transform.GetChild(0).gameObject, Vector3.forward, 40f, time).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocalX(fruitGroup.transform.GetChild(1).gameObject, -100f, time).setEase(LeanTweenType.easeOutSine);
			LeanTween.rotateAround(fruitGroup.transform.GetChild(1).gameObject, Vector3.forward, 60f, time).setEase(LeanTweenType.easeOutSine);

			m_count++;
			fruitGroup.transform.GetChild(2).GetComponentInChildren<Text>().text = string.Format("{0}", m_count);
			fruitGroup.transform.GetChild(2).GetComponentInChildren<Text> ().fontSize = 120;
		}
	}

	bool IsMatchInIgnitionOnCandlePanel(RectTransform panel, Vector3 pos)
	{
		bool isInPanel = false;
		if (pos.x >= panel.transform.position.x - panel.rect.width * 0.5f * 0.01f)
		{
			if (pos.x < panel.transform.position.x + panel.rect.width * 0.5f * 0.01f)
			{
				if (pos.y >= panel.transform.position.y - panel.rect.height * 0.5f * 0.01f)
				{
					if (pos.y < panel.transform.position.y + panel.rect.height * 0.5f * 0.01f)
					{
						isInPanel = true;
					}
				}
			}
		}

		return isInPanel;
	}

	public void OnOKButtonPointerDown()
	{
		if (m_isStagewrong)
			return;
		
		// 吃了紅蘿蔔則失敗
		if (m_isCutCarrot)
		{
			m_isStagewrong = true;
			StopCoroutine ("DelayWrong");
			StartCoroutine ("DelayWrong");
		}
		else if (m_isCherryCutFirst && m_count >= 2)
		{
			AnswerRight ();
		}
		else
		{
			m_isStagewrong = true;
			StopCoroutine ("DelayWrong");
			StartCoroutine ("DelayWrong");
		}
	}

	IEnumerator DelayWrong()
	{
		// AnswerWrong runs at once; the 0.5 s pause lets it show before PrepareView resets the
		// fruit.
		AnswerWrong ();
		yield return new WaitForSeconds (0.5f);
		PrepareView ();
		yield return new WaitForSeconds (0.1f);
		m_isStagewrong = false;
	}

	public override void ShowExplain()
	{
		StopCoroutine ("ExplainAnimation");
		StartCoroutine ("ExplainAnimation");
	}

	IEnumerator ExplainAnimation()
	{
		// Fills the circle by 0.1 per frame, about 10 frames, then fades in the text half a second
		// later.
		while (m_explainCircleImage.fillAmount < 1)
		{
			m_explainCircleImage.fillAmount += 0.1f;
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds (0.5f);
		LeanTween.textAlpha (m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
	}
}

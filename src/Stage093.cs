/*
 * Runs a tap counter that passes the stage at 121. Each press normally adds one. Once the dragged
 * object has been moved into m_enterPanel, the next press jumps straight to 121, swaps the explain
 * text and finishes the stage. OnDrag stops moving anything after that hit, and CheckIsInZone
 * supplies the overlap test.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage093 : BaseStage
{
	// Widget
	public Text m_explainText;
	public Text m_counterNumberText;
	public Text m_hundredText;
	public GameObject m_buttonGroup;
	public RectTransform m_enterPanel;

	// Flag
	private bool m_isPlaying = true;
	private bool m_isInTheButton;

	// Temp
	private int m_answerIndex;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		m_isPlaying = true;
		m_isInTheButton = false;

		// 解題細節
		m_explainText.text = ScriptLocalization.Get("Stage093_ExplainText01");

		// For zh-TW only, the hundred text's x is moved to 119 while its y is kept.
		if(LocalizationManager.CurrentLanguageCode.Contains("zh-TW"))
		{
			m_hundredText.transform.localPosition = new Vector3(119f, m_hundredText.transform.localPosition.y);			
		}
	}

	public override void StartStage()
	{
		base.StartStage();
	}

	public override void ShowExplain()
	{
		// Set text
		LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
	}

	public void OnButtonPointerDown(BaseEventData baseEventData)
	{
		if(!m_isPlaying || m_answerIndex >= 121) { return; }

		// Check is in the trigger tmage
		if(m_isInTheButton)
		{
			// Setting 121 here lets the check below end the stage on this same press.
			m_answerIndex = 121;
			m_explainText.text = ScriptLocalization.Get("Stage093_ExplainText02");
		}
		else
		{
			m_answerIndex++;
		}
		m_counterNumberText.text = string.Format("{0}", m_answerIndex);

		if(m_answerIndex >= 121)
		{
			// 遊戲完成
			m_isPlaying = false;
			AnswerRight();
		}
	}

	public void OnDrag(BaseEventData baseEventData)
	{
		if(!m_isPlaying || m_isInTheButton) { return; }

		PointerEventData eventData = (PointerEventData)baseEventData;
		RectTransform gameObjTrans = eventData.pointerDrag.GetComponent<RectTransform>();

		gameObjTrans.anchoredPosition = GameHelper.ToCanvasPoint(eventData.position);

		// 如果碰觸到遊戲完成區域，就加入暫停的部分
		if(CheckIsInZone(m_enterPanel, gameObjTrans))
		{
			m_isInTheButton = true;
			// With raycasts off, the hundred text stops receiving pointer events, and
			// m_isInTheButton makes OnDrag return early from now on.
			m_hundredText.raycastTarget = false;
			m_hundredText.color = OGGameUtil.HexToColor("2C2C2C");
			LeanTween.moveLocal(m_hundredText.gameObject, new Vector3(23f, -60f), 0.1f).setEase(LeanTweenType.easeOutSine);
		}
	}

	/// <summary>
	/// Tests axis-aligned overlap of two rects, treating anchoredPosition as each rect's centre,
	/// and touching edges count. Example: a zone at x 0 with width 200 against a rect at x 150 with
	/// width 100 gives -100 &lt;= 200 and 100 &gt;= 100, so they overlap on x.
	/// </summary>
	private bool CheckIsInZone(RectTransform passZone, RectTransform trans)
	{
		bool isInTheZone = false;

		if(passZone.anchoredPosition.x - passZone.rect.width * 0.5f <= trans.anchoredPosition.x + trans.rect.width * 0.5f)
		{
			if(passZone.anchoredPosition.x + passZone.rect.width * 0.5f >= trans.anchoredPosition.x - trans.rect.width * 0.5f)
			{
				if(passZone.anchoredPosition.y - passZone.rect.height * 0.5f <= trans.anchoredPosition.y + trans.rect.height * 0.5f)
				{
					if(passZone.anchoredPosition.y + passZone.rect.height * 0.5f >= trans.anchoredPosition.y - trans.rect.height * 0.5f)
					{
						isInTheZone = true;
					}
				}
			}
		}

		return isInTheZone;
	}
}

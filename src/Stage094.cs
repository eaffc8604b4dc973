/*
 * Runs a balloon stage in which each of four balloon groups is dragged by a child and pops when
 * its Detect Panel reaches m_acupuncturePanel. A pop sets m_isAnimation, which blocks drags and
 * releases until BrokenAnimation hides that group. After the third pop the remaining balloon
 * glides to the local origin, the layout loop stops, and AnswerRight runs a second later. A
 * release that did not end in a pop snaps the balloon back to its PrepareView position and scores
 * a wrong answer. CheckShownAD repositions the panel and corner image every frame according to
 * banner state.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage094 : BaseStage
{
	#region Widget

	public Text m_explainText;
	public GameObject m_redBalloonGroup;
	public GameObject m_yellowBalloonGroup;
	public GameObject m_orangeBalloonGroup;
	public GameObject m_blueBalloonGroup;
	public RectTransform m_acupuncturePanel;
	public RectTransform m_redBalloonDetectPanel;
	public RectTransform m_orangeBalloonDetectPanel;
	public RectTransform m_yellowBalloonDetectPanel;
	public RectTransform m_blueBalloonDetectPanel;
	public Image m_cornerImage;
	public Text m_showAlertText;

	#endregion
	#region Flag

	private bool m_isAnimation;
	private bool m_isPassGame;
	/// <summary>
	/// Once any balloon has popped, later wrong releases no longer show the alert text.
	/// </summary>
	private bool m_isFirstBalloonBroken;

	#endregion

	// Temp
	private int m_brokenBalloonCount;
	private Vector3 m_originalRedBalloonGroupPosition;
	private Vector3 m_originalYellowBalloonGroupPosition;
	private Vector3 m_originalOrangeBalloonGroupPosition;
	private Vector3 m_originalBlueBalloonGroupPosition;

	private bool m_isRedBroken;
	private bool m_isYellowBroken;
	private bool m_isOrangeBroken;
	private bool m_isBlueBroken;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		m_brokenBalloonCount = 0;

		m_isAnimation = false;
		m_isPassGame = false;
		m_isFirstBalloonBroken = false;

		m_isRedBroken = false;
		m_isYellowBroken = false;
		m_isOrangeBroken = false;
		m_isBlueBroken = false;

		m_originalRedBalloonGroupPosition = m_redBalloonGroup.transform.localPosition;
		m_originalYellowBalloonGroupPosition = m_yellowBalloonGroup.transform.localPosition;
		m_originalOrangeBalloonGroupPosition = m_orangeBalloonGroup.transform.localPosition;
		m_originalBlueBalloonGroupPosition = m_blueBalloonGroup.transform.localPosition;
	}

	public override void StartStage()
	{
		base.StartStage();

		// StartCoroutine runs the loop's first pass at once, so the localPosition set just below
		// replaces that pass's panel placement until the loop runs again at the end of the frame.
		StartCoroutine("CheckShownAD");

		// With a banner ready, not yet animated and available, the panel sits 200 units higher at
		// -936; otherwise it sits at -1136.
		if(GM.GameMgr.IsBannerReadyToShow && !GameDb.hasShownBannerTimeCountAnimation && AdMgr.HasBannerAd)
		{
			m_acupuncturePanel.transform.localPosition = new Vector3(m_acupuncturePanel.transform.localPosition.x, -936f);
		}
		else
		{
			m_acupuncturePanel.transform.localPosition = new Vector3(m_acupuncturePanel.transform.localPosition.x, -1136f);
		}
	}

	public override void ShowExplain()
	{
		// Set text
		LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
	}

	#region Button Function

	public void OnDragBalloon(BaseEventData baseEventData)
	{
		if(m_isAnimation || m_isPassGame) { return; }

		PointerEventData eventData = (PointerEventData)baseEventData;
		RectTransform balloon =
			eventData.pointerDrag.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();
		balloon.anchoredPosition = GameHelper.ToCanvasPoint(eventData.position);

		// A scale of 0.01 shrinks both half-sizes a hundredfold, so the two centres must nearly
		// coincide.
		if(CheckIsInZone(m_acupuncturePanel, balloon.transform.Find("Detect Panel").GetComponent<RectTransform>(), 0.01f))
		{
			// 判斷哪個氣球被戳破
			if(balloon.name.Contains("Red Balloon Group"))
			{
				m_isRedBroken = true;
			}
			else if(balloon.name.Contains("Orange Balloon Group"))
			{
				m_isOrangeBroken = true;
			}
			else if(balloon.name.Contains("Yellow Balloon Group"))
			{
				m_isYellowBroken = true;
			}
			else if(balloon.name.Contains("Blue Balloon Group"))
			{
				m_isBlueBroken = true;
			}

			// m_isAnimation makes a release before the pop animation ends be ignored rather than
			// scored wrong.
			m_isAnimation = true;
			m_isFirstBalloonBroken = true;
			m_brokenBalloonCount++;
			StartCoroutine("BrokenAnimation", balloon);

			if(m_brokenBalloonCount >= 3)
			{
				// 把剩餘的氣球傳送到皮膚上以完成遊戲
				if(!m_isRedBroken)
				{
					LeanTween.moveLocal(m_redBalloonGroup, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
				}
				else if(!m_isOrangeBroken)
				{
					LeanTween.moveLocal(m_orangeBalloonGroup, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
				}
				else if(!m_isYellowBroken)
				{
					LeanTween.moveLocal(m_yellowBalloonGroup, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
				}
				else if(!m_isBlueBroken)
				{
					LeanTween.moveLocal(m_blueBalloonGroup, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
				}

				// 遊戲完成
				m_isPassGame = true;
				this.StopCoroutine("CheckShownAD");
				LeanTween.delayedCall(1f, delegate ()
				{
					AnswerRight();
				});
			}
		}
	}

	#endregion

	/// <summary>
	/// Loops at the end of every frame until stopped. The corner image is shown when both the clue
	/// and the solution for stage 094 were used, or when the current stage is not the highest
	/// reached; this loop never hides it again. A shown banner with an ad and no coin purchase
	/// lifts the panel to y 215 and the corner to y 300; otherwise they sit at 0 and 68.25.
	/// </summary>
	private IEnumerator CheckShownAD()
	{
		while(true)
		{
			// 顯示右下角免看廣告
			if(GameDb.stages.Find(x => x.sku == "094").hasUsedClue &&
				GameDb.stages.Find(x => x.sku == "094").hasUsedSolution)
			{
				m_cornerImage.gameObject.SetActive(true);
			}

			if(GameDb.highestStageNum != GM.GameMgr.CurStageNum)
			{
				m_cornerImage.gameObject.SetActive(true);
			}

			// 沒有廣告時，移到最下面
			if(GameDb.hasShownBannerTimeCountAnimation && AdMgr.HasBannerAd && !GameDb.hasBoughtCoin)
			{
				Debug.Log("Has Banner");
				m_acupuncturePanel.anchoredPosition = new Vector2(0f, 215f);
				m_cornerImage.rectTransform.anchoredPosition = new Vector2(68.95001f, 300f);
			}
			else
			{
				Debug.Log("Show Banner");
				m_acupuncturePanel.anchoredPosition = Vector2.zero;
				m_cornerImage.rectTransform.anchoredPosition = new Vector2(68.95001f, 68.25f);
			}

			yield return new WaitForEndOfFrame();
		}
	}

	public void OnPointerUp(BaseEventData baseEventData)
	{
		if(m_isAnimation || m_isPassGame) { return; }

		PointerEventData eventData = (PointerEventData)baseEventData;
		RectTransform balloon =
			eventData.pointerDrag.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();

		if(!m_isFirstBalloonBroken)
		{
			this.StopCoroutine("ShowTextAnimation");
			this.StartCoroutine("ShowTextAnimation");
		}

		// 讓該氣球返回原位
		if(balloon.name.Contains("Red Balloon Group"))
		{
			m_redBalloonGroup.transform.localPosition = m_originalRedBalloonGroupPosition;
		}
		else if(balloon.name.Contains("Yellow Balloon Group"))
		{
			m_yellowBalloonGroup.transform.localPosition = m_originalYellowBalloonGroupPosition;
		}
		else if(balloon.name.Contains("Orange Balloon Group"))
		{
			m_orangeBalloonGroup.transform.localPosition = m_originalOrangeBalloonGroupPosition;
		}
		else if(balloon.name.Contains("Blue Balloon Group"))
		{
			m_blueBalloonGroup.transform.localPosition = m_originalBlueBalloonGroupPosition;
		}

		// Every release that reaches here scores wrong, including one that simply ends an ordinary
		// drag.
		AnswerWrong();
	}

	/// <summary>
	/// Swaps child 0 for child 1 and fades child 1 out over 0.3 s a frame later, then hides the
	/// whole group and unblocks input.
	/// </summary>
	private IEnumerator BrokenAnimation(RectTransform balloon)
	{
		balloon.GetChild(0).gameObject.SetActive(false);
		balloon.GetChild(1).gameObject.SetActive(true);

		yield return new WaitForEndOfFrame();

		// 破掉後就立刻關掉
		LeanTween.alpha(balloon.GetChild(1).GetComponent<RectTransform>(), 0f, 0.3f).setEase(LeanTweenType.easeOutSine);

		yield return new WaitForSeconds(0.3f);

		balloon.gameObject.SetActive(false);
		m_isAnimation = false;
	}

	/// <summary>
	/// Resets the alert to transparent, fades it in over 0.3 s, holds until 2.3 s after the start,
	/// then fades it out over 0.1 s.
	/// </summary>
	private IEnumerator ShowTextAnimation()
	{
		LeanTween.cancel(m_showAlertText.gameObject);
		m_showAlertText.color = new Color(
			m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);

		LeanTween.textAlpha(m_showAlertText.rectTransform, 1f, 0.3f).setEase(LeanTweenType.easeInSine);
		yield return new WaitForSeconds(2.3f);
		LeanTween.textAlpha(m_showAlertText.rectTransform, 0f, 0.1f).setEase(LeanTweenType.easeInSine);
	}

	/// <summary>
	/// Overlap test using world transform.position as each centre and each rect's half-size times
	/// scaleSize. Example: a zone width of 400 and a panel width of 100 at scale 0.01 give
	/// half-widths of 2 and 0.5, so the centres must be within 2.5 on x.
	/// </summary>
	private bool CheckIsInZone(RectTransform passZone, RectTransform trans, float scaleSize = 1f)
	{
		bool isInTheZone = false;

		if(passZone.transform.position.x - passZone.rect.width * 0.5f * scaleSize <= trans.transform.position.x + trans.rect.width * 0.5f * scaleSize)
		{
			if(passZone.transform.position.x + passZone.rect.width * 0.5f * scaleSize >= trans.transform.position.x - trans.rect.width * 0.5f * scaleSize)
			{
				if(passZone.transform.position.y - passZone.rect.height * 0.5f * scaleSize <= trans.transform.position.y + trans.rect.height * 0.5f * scaleSize)
				{
					if(passZone.transform.position.y + passZone.rect.height * 0.5f * scaleSize >= trans.transform.position.y - trans.rect.height * 0.5f * scaleSize)
					{
						isInTheZone = true;
					}
				}
			}
		}

		return isInTheZone;
	}
}

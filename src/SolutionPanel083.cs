/*
 * Chooses a language-specific layout before returning the solution 083 text. GetSolutionText shows
 * the EN or ZH group and points m_HandImage at that group's hand. The animation then flips that
 * hand between its pressed and normal sprites in a loop. GetSolutionText must run before
 * PlaySolutionAnimation for the animated hand to match the visible group.
 */
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel083 : SolutionStagePanel
{
	[Header("Text")]
	public Text QuestionText;

	public Text SolutionText;

	[Header("EN Group")]
	public GameObject ENGroup;

	public Image HandENImage;

	[Header("ZH Group")]
	public GameObject ZHGroup;

	public Image HandZHImage;

	[Header("Sprite")]
	public Image m_HandImage;

	public Sprite m_HandSprite;

	public Sprite m_HandPressSprite;

	public override string GetSolutionText()
	{
		this.ENGroup.SetActive(false);
		this.ZHGroup.SetActive(false);
		// A language code containing neither "en" nor "zh" leaves both groups hidden and
		// m_HandImage at its previous value.
		if (LocalizationManager.CurrentLanguageCode.Contains("en"))
		{
			this.m_HandImage = this.HandENImage;
			this.ENGroup.SetActive(true);
		}
		else if (LocalizationManager.CurrentLanguageCode.Contains("zh"))
		{
			this.m_HandImage = this.HandZHImage;
			this.ZHGroup.SetActive(true);
		}
		// Copies this panel's font onto the shared scene's solution text.
		GM.SceneMgr.GetScene<SolutionScene>().SolutionText.GetComponent<Text>().font = this.SolutionText.font;
		return ScriptLocalization.Get("Solution083_SolutionText");
	}

	public override void PlaySolutionAnimation()
	{
		base.PlaySolutionAnimation();
		// Stopping first ensures repeated plays never run two hand loops at once.
		base.StopCoroutine("HandAction");
		this.m_HandImage.sprite = this.m_HandSprite;
		base.StartCoroutine("HandAction");
	}

	public override void StopSolutionAnimation()
	{
		base.StopSolutionAnimation();
		base.StopCoroutine("HandAction");
	}

	private IEnumerator HandAction()
	{
		for (;;)
		{
			yield return new WaitForSeconds(0.1f);
			this.m_HandImage.sprite = this.m_HandPressSprite;
			yield return new WaitForSeconds(0.1f);
			this.m_HandImage.sprite = this.m_HandSprite;
			yield return new WaitForSeconds(0.5f);
		}
		yield break;
	}
}

/*
 * Loops a staggered fade-in of every Text under m_operationGroup, inactive ones included. Each
 * fades to full alpha over 0.5 s, and the next starts 0.5 s later. All of them hold for 3 s, then
 * snap transparent, and the cycle restarts. The coroutine is started and stopped by its name
 * string.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel076 : SolutionStagePanel
{
	public GameObject m_operationGroup;

	public override string GetSolutionText()
	{
		return ScriptLocalization.Get("Solution076_SolutionText");
	}

	public override void PlaySolutionAnimation()
	{
		base.StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation()
	{
		base.StopCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		for (;;)
		{
			Text[] texts = this.m_operationGroup.GetComponentsInChildren<Text>(true);
			foreach (Text text in texts)
			{
				LeanTween.textAlpha(text.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds(0.5f);
			}
			yield return new WaitForSeconds(3f);
			texts = this.m_operationGroup.GetComponentsInChildren<Text>(true);
			foreach (Text text in texts)
			{
				// Zeroing alpha here gives the next pass's fades a start point of 0.
				text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
			}
			yield return new WaitForSeconds(0.5f);
		}
		yield break;
	}
}

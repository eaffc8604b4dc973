/*
 * Grows the relationship image's fill from 0.12 to full, adding 0.01 at each end of frame, then
 * stops. Unlike the looping panels, it plays once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel082 : SolutionStagePanel
{
	public Image m_relationshipImage;

	public override string GetSolutionText()
	{
		return I2.Loc.ScriptLocalization.Get("Solution082_SolutionText");
	}

	public override void PlaySolutionAnimation()
	{
		this.m_relationshipImage.fillAmount = 0.12f;
		base.StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation()
	{
		base.StopCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		// Starting from 0.12, roughly 88 frames pass before the fill reaches 1.
		while (this.m_relationshipImage.fillAmount < 1f)
		{
			this.m_relationshipImage.fillAmount += 0.01f;
			yield return new WaitForEndOfFrame();
		}
		yield break;
	}
}

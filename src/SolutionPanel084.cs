/*
 * Loops a switch-off sequence. The hand slides left and pushes the power switch. The owl then
 * squashes flat, widens slightly and shrinks to nothing. After 3 s every object snaps back to its
 * start pose, and the cycle repeats after 0.5 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel084 : SolutionStagePanel
{
	public Image m_powerSwitchImage;

	public Image m_handImage;

	public Image m_owlImage;

	public override string GetSolutionText()
	{
		return I2.Loc.ScriptLocalization.Get("Solution084_SolutionText");
	}

	public override void PlaySolutionAnimation()
	{
		// This start pose is repeated at the end of each loop, so both places must change
		// together.
		this.m_powerSwitchImage.transform.localPosition = new Vector3(100f, 90f);
		this.m_handImage.transform.localPosition = new Vector3(350f, 50f);
		this.m_owlImage.transform.localScale = Vector3.one;
		base.StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation()
	{
		base.StopCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		// Sets the duration of each owl scale step and the wait after each of the first two.
		float time = 0.1f;
		for (;;)
		{
			LeanTween.moveLocalX(this.m_handImage.gameObject, 283f, 0.3f).setEase(LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.2f);
			// Starts 0.2 s into the 0.3 s hand move, so the switch moves as the hand arrives.
			LeanTween.moveLocalX(this.m_powerSwitchImage.gameObject, 87.5f, 0.1f).setEase(LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.1f);
			LeanTween.scale(this.m_owlImage.gameObject, new Vector3(1f, 0.03f), time).setEase(LeanTweenType.easeInSine);
			yield return new WaitForSeconds(time);
			LeanTween.scale(this.m_owlImage.gameObject, new Vector3(1.1f, 0.03f), time).setEase(LeanTweenType.easeInSine);
			yield return new WaitForSeconds(time);
			LeanTween.scale(this.m_owlImage.gameObject, new Vector3(0f, 0.03f), time).setEase(LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(3f);
			this.m_powerSwitchImage.transform.localPosition = new Vector3(100f, 90f);
			this.m_handImage.transform.localPosition = new Vector3(350f, 50f);
			this.m_owlImage.transform.localScale = Vector3.one;
			yield return new WaitForSeconds(0.5f);
		}
		yield break;
	}
}

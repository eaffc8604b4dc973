/*
 * Loops a two-image fade for this stage's solution. The first cover fades in, then cross-fades
 * into the second, both are cleared, and the cycle repeats until StopSolutionAnimation halts it by
 * the coroutine's string name.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel070 : SolutionStagePanel {

	//
	// Field
	//
	public RectTransform m_cover1Image;
	public RectTransform m_cover2Image;

	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution070_SolutionText");
	}

	public override void PlaySolutionAnimation() {
		StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation() {
		StopCoroutine("PlayAnimation");
	}

	/// <summary>
	/// One pass lasts 2.0 s (0.4 + 1.5 + 0.1). The 0.01 s fades clear both covers almost at once
	/// before the next pass.
	/// </summary>
	IEnumerator PlayAnimation(){
		while (true) {
			LeanTween.alpha(m_cover1Image, 1f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.4f);

			LeanTween.alpha(m_cover1Image, 0f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.alpha(m_cover2Image, 1f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(1.5f);

			LeanTween.alpha(m_cover1Image, 0f, 0.01f);
			LeanTween.alpha(m_cover2Image, 0f, 0.01f);
			yield return new WaitForSeconds(0.1f);
		}
	}
}

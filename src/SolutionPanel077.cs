/*
 * Provides this stage's localized solution text. PlayAnimation only waits for one end-of-frame and
 * then finishes.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel077 : SolutionStagePanel {

	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution077_SolutionText");
	}

	public override void PlaySolutionAnimation() {
		StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation() {
		StopCoroutine("PlayAnimation");
	}

	IEnumerator PlayAnimation(){
		yield return new WaitForEndOfFrame();
	}

	public override void SetSolutionTextPosition () {
		// Only Y changes, to 45. A missing SolutionScene makes FindObjectOfType return null, and
		// the next line then throws.
		var solutionScene = FindObjectOfType<SolutionScene>();
		solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
	}
}

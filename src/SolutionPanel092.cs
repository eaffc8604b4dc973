/*
 * Returns the localized text for this stage's solution. No animation plays, since PlayAnimation
 * ends after one end-of-frame wait.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel092 : SolutionStagePanel {

	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution092_SolutionText");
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
		// Keeps the current X and sets local Y to 45. Without a SolutionScene the lookup yields
		// null and the next line throws.
		var solutionScene = FindObjectOfType<SolutionScene>();
		solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
	}
}

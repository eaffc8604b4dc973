/*
 * Gives the stage's localized solution text, runs a coroutine that ends after one end-of-frame
 * wait, and shifts the solution text to local Y 45.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel093 : SolutionStagePanel {

	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution093_SolutionText");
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
		// Only the Y coordinate changes. If no SolutionScene exists, FindObjectOfType returns null
		// and the next line throws.
		var solutionScene = FindObjectOfType<SolutionScene>();
		solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
	}
}

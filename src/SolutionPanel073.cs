/*
 * Supplies the localized solution text for this stage and plays no animation, since the coroutine
 * only waits for the end of one frame.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel073 : SolutionStagePanel {

	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution073_SolutionText");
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
		// Keeps X and sets local Y to 45. If no SolutionScene exists, FindObjectOfType returns
		// null and the next line throws.
		var solutionScene = FindObjectOfType<SolutionScene>();
		solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
	}
}

/*
 * Supplies this stage's localized solution text with no animation, and lifts the scene's shared
 * solution text to local Y 45 while keeping its X.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel074 : SolutionStagePanel {

	//
	// Field
	//
	[Header("Text")]
	public Text SolutionText;


	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution074_SolutionText");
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
		// This moves the SolutionScene's text, not the SolutionText field declared on this panel.
		// With no SolutionScene present the lookup is null and the next line throws.
		var solutionScene = FindObjectOfType<SolutionScene>();
		solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
	}
}

/*
 * Supplies this stage's localized solution text and moves the scene's solution text to y 45,
 * keeping its x. The coroutine has no visible steps; it ends after one end-of-frame wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SolutionPanel064 : SolutionStagePanel {
    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution064_SolutionText");
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        yield return new WaitForEndOfFrame();
    }

    public override void SetSolutionTextPosition()
    {
        var scene = FindObjectOfType<SolutionScene>();
        scene.SolutionText.transform.localPosition = new Vector3(scene.SolutionText.transform.localPosition.x, 45);
    }
}

/*
 * Supplies the localized solution text for stage 026. When asked to place the text, it moves the
 * scene's solution text to y = 45 and keeps its x. Its coroutine waits to the end of one frame and
 * then ends, so Play and Stop change nothing on screen.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;

public class SolutionPanel026 : SolutionStagePanel
{
    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution026_SolutionText");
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

    public override void SetSolutionTextPosition() {
        var scene = FindObjectOfType<SolutionScene>();

        scene.SolutionText.transform.localPosition = new Vector3(scene.SolutionText.transform.localPosition.x, 45);
    }
}

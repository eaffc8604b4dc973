/*
 * Supplies the localized solution text for stage 017. Its animation coroutine only waits for the
 * end of one frame and then ends, so Play and Stop change nothing on screen.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class SolutionPanel017 : SolutionStagePanel
{
    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution017_SolutionText");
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
}

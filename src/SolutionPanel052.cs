/*
 * Supplies this stage's localized solution text and moves the scene's solution text to a fixed
 * height. Its animation coroutine only waits for the end of one frame and then ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;

public class SolutionPanel052 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution052_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        yield return new WaitForEndOfFrame();
    }

    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();
        // Keeps the current x and sets y to 45. The two-argument Vector3 constructor sets z to 0.
        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45.0f);
    }
}

/*
 * Returns the stage 005 solution text. Its coroutine waits one frame and ends, and its
 * SetSolutionTextPosition override moves the SolutionScene text to y 45.
 */
using System.Collections;
using UnityEngine;

public class SolutionPanel005 : SolutionStagePanel 
{
	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution005_SolutionText");
	}

    public override void PlaySolutionAnimation ()
	{
		StartCoroutine ("PlayAnimation");
	}

	public override void StopSolutionAnimation ()
	{
		StopCoroutine ("PlayAnimation");
	}

	IEnumerator PlayAnimation()
	{
        yield return new WaitForEndOfFrame();
	}

    public override void SetSolutionTextPosition()
    {
        SolutionScene solutionScene = FindObjectOfType<SolutionScene>();
        // Keeps the text's x and sets y to 45, and z becomes 0.
        solutionScene.SolutionText.transform.localPosition = new Vector3(solutionScene.SolutionText.transform.localPosition.x, 45);
    }
}

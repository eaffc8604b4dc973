/*
 * Gives this stage an empty solution text and leaves playing and stopping the animation to the
 * base panel's behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SolutionPanel068 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return string.Empty;
    }

    public override void PlaySolutionAnimation()
    {
        base.PlaySolutionAnimation();
    }

    public override void StopSolutionAnimation()
    {
        base.StopSolutionAnimation();
    }
}

/*
 * Unity component whose virtual solution-text and animation hooks have empty default bodies, so
 * any real behavior must come from overrides.
 */
using UnityEngine;
using UnityEngine.UI;

public class SolutionStagePanel : MonoBehaviour
{
    public SolutionStagePanel()
    {
    }

    public virtual string GetSolutionText()
    {
        return string.Empty;
    }

    public virtual void PlaySolutionAnimation()
    {
    }

    public virtual void SetSolutionTextPosition()
    {
    }

    public virtual void StopSolutionAnimation()
    {
    }
}

/// <summary>
/// Supplies the localized solution text and passes play and stop straight to the base
/// SolutionStagePanel implementations.
/// </summary>
public class SolutionPanel042 : SolutionStagePanel
{
    [UnityEngine.HeaderAttribute("Text")]
    public UnityEngine.UI.Text SolutionText;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution042_SolutionText");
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

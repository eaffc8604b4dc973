/// <summary>
/// Returns a fixed, unlocalized string as the solution text and uses the base SolutionStagePanel
/// play and stop behaviour unchanged.
/// </summary>
public class SolutionPanel046 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return "909.";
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

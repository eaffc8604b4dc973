/// <summary>
/// Supplies the localized solution text and a placeholder animation whose coroutine only waits for
/// the end of one frame and then ends.
/// </summary>
public class SolutionPanel032 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution032_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    System.Collections.IEnumerator PlayAnimation()
    {
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}

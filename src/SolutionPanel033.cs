/// <summary>
/// Supplies the localized solution text. Playing shows m_solutionObject, then the coroutine waits
/// one frame and ends. Stopping does not hide the object again.
/// </summary>
public class SolutionPanel033 : SolutionStagePanel
{
    [UnityEngine.HeaderAttribute("Text")]
    public UnityEngine.UI.Text SolutionText;

    [UnityEngine.HeaderAttribute("View")]
    public UnityEngine.GameObject m_solutionObject;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution033_SolutionText");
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
        // The object is shown at once, before the first yield.
        m_solutionObject.SetActive(true);

        yield return new UnityEngine.WaitForEndOfFrame();
    }
}

/// <summary>
/// Waits 1.5 s, then loops a quick flicker of m_explainBText. It is hidden, shown, hidden and shown
/// at 0.05 s steps, then left visible for 3.5 s.
/// </summary>
public class SolutionPanel041 : SolutionStagePanel
{
    public UnityEngine.UI.Text m_explainBText;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution041_SolutionText");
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

        yield return new UnityEngine.WaitForSeconds(1.5f);

        while (true)
        {
            // A flicker takes 0.15 s, so one loop cycle lasts 3.65 s.
            m_explainBText.gameObject.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.05f);

            m_explainBText.gameObject.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(0.05f);

            m_explainBText.gameObject.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.05f);

            m_explainBText.gameObject.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(3.5f);
        }
    }
}

/// <summary>
/// Returns a fixed, unlocalized equation as the solution text and has an empty animation.
/// SetSolutionTextPosition is overridden to move the scene's solution text to local y 0.
/// </summary>
public class SolutionPanel035 : SolutionStagePanel
{
    public override string GetSolutionText()
    {
        return "7 + (7÷7) + (7×7) - 7 = 50";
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

    public override void SetSolutionTextPosition()
    {
        // FindObjectOfType searches the loaded scene for a SolutionScene. Only y is changed, and x
        // is kept.
        SolutionScene solutionScene = UnityEngine.GameObject.FindObjectOfType<SolutionScene>();

        solutionScene.SolutionText.transform.localPosition = new UnityEngine.Vector3(solutionScene.SolutionText.transform.localPosition.x, 0);
    }
}

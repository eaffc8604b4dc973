/// <summary>
/// After one physics step, loops: the phone image turns -90 degrees about its local z axis over 1.5
/// s, then m_angleGroup shows for 3.5 s. Both are reset before a 0.5 s pause.
/// </summary>
public class SolutionPanel045 : SolutionStagePanel
{
    public UnityEngine.UI.Image m_phoneImage;

    public UnityEngine.GameObject m_angleGroup;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution045_SolutionText");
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
        yield return new UnityEngine.WaitForFixedUpdate();

        while (true)
        {
            // The wait below equals the tween length, so the angle group appears only after the
            // turn ends.
            LeanTween.rotateAroundLocal(m_phoneImage.gameObject, UnityEngine.Vector3.forward, -90, 1.5f).setEase(LeanTweenType.easeOutSine);

            yield return new UnityEngine.WaitForSeconds(1.5f);

            m_angleGroup.gameObject.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(3.5f);

            // The rotation snaps back to identity instead of turning back, so each pass begins
            // from the same angle.
            m_phoneImage.transform.localRotation = UnityEngine.Quaternion.identity;

            m_angleGroup.gameObject.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }
}

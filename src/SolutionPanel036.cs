/// <summary>
/// After a 0.5 s delay, loops an animation that fills an arrow image and then turns the phone image
/// -180 degrees about its local z axis. The result is held, then the arrow fill and the phone's
/// rotation are reset before the next pass.
/// </summary>
public class SolutionPanel036 : SolutionStagePanel
{
    [UnityEngine.HeaderAttribute("Text")]
    public UnityEngine.UI.Text SolutionText;

    [UnityEngine.HeaderAttribute("View")]
    public UnityEngine.UI.Image m_phoneImage;

    public UnityEngine.UI.Image m_arrowImage;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution036_SolutionText");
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
        yield return new UnityEngine.WaitForSeconds(0.5f);

        while (true)
        {
            // Adds 0.03 of fill per frame, about 34 frames from empty.
            while (m_arrowImage.fillAmount < 1)
            {
                m_arrowImage.fillAmount += 0.03f;

                yield return new UnityEngine.WaitForEndOfFrame();
            }

            yield return new UnityEngine.WaitForSeconds(0.5f);

            m_arrowImage.gameObject.SetActive(false);

            // The turn takes 1.5 s. The 3 s wait covers the turn and then holds it for another 1.5
            // s.
            LeanTween.rotateAroundLocal(m_phoneImage.gameObject, UnityEngine.Vector3.forward, -180, 1.5f).setEase(LeanTweenType.easeOutSine);

            yield return new UnityEngine.WaitForSeconds(3.0f);

            m_arrowImage.fillAmount = 0;

            m_arrowImage.gameObject.SetActive(true);

            // Rotation is set straight back to identity, so the phone snaps upright instead of
            // turning back. Together with the arrow refilling from 0, this lets each pass start
            // the same way.
            m_phoneImage.transform.localRotation = UnityEngine.Quaternion.identity;

            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }
}

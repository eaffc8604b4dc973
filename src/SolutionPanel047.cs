/// <summary>
/// Loops a shake animation. The shake text and arrow are shown, then the phone image is pulled down
/// to local y -70 and back to 0 five times, followed by a 2 s rest.
/// </summary>
public class SolutionPanel047 : SolutionStagePanel
{
    public UnityEngine.UI.Image m_phoneImage;

    public UnityEngine.UI.Image m_arrowImage;

    public UnityEngine.UI.Text m_shakeText;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution047_SolutionText");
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
        // Counts the down-and-up cycles of the current pass.
        int count = 0;

        while (true)
        {
            m_shakeText.gameObject.SetActive(true);
            m_arrowImage.gameObject.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(0.5f);

            // Five cycles of 0.2 s each give about 1 s of shaking.
            while (count < 5)
            {
                // The tween length equals the wait, so each move finishes before the next one
                // starts.
                LeanTween.moveLocalY(m_phoneImage.gameObject, -70, 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield return new UnityEngine.WaitForSeconds(0.1f);

                LeanTween.moveLocalY(m_phoneImage.gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);

                yield return new UnityEngine.WaitForSeconds(0.1f);

                count++;
            }

            yield return new UnityEngine.WaitForSeconds(2.0f);

            // Reset so the next pass shakes five times again. The text and arrow stay shown
            // between passes.
            count = 0;
        }
    }
}

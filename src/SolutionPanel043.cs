/// <summary>
/// Loops an animation in which a hand presses three times. Each press slides the hand right and
/// lowers the lit ball 20 units. After the third press, the lit ball is swapped for an unlit one
/// that drops another 100 units while the glow turns off. The inner loop runs two presses, and the
/// third is written out after it because it ends in the swap. After a 3 s hold, every object
/// returns to hard-coded positions and visibility.
/// </summary>
public class SolutionPanel043 : SolutionStagePanel
{
    public UnityEngine.GameObject m_handGroup;

    public UnityEngine.UI.Image m_handImage;

    public UnityEngine.UI.Image m_handPressImage;

    public UnityEngine.UI.Image m_glowImage;

    public UnityEngine.UI.Image m_lightBallOffImage;

    public UnityEngine.UI.Image m_lightBallOnImage;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution043_SolutionText");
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
        // Counts the presses in the inner loop and is reset to 0 at the end of each pass.
        int count = 0;

        while (true)
        {
            float time = 0.5f;

            // Moves the hand group to the pressing height y -200 over 0.5 s. After a reset, it
            // starts from y -247.
            LeanTween.moveLocalY(m_handGroup, -200, time);

            yield return new UnityEngine.WaitForSeconds(time);

            while (count < 2)
            {
                m_handImage.gameObject.SetActive(false);

                m_handPressImage.gameObject.SetActive(true);

                yield return new UnityEngine.WaitForSeconds(0.3f);

                // The lit ball goes down 20 from its current y on each press. Starting at -181, it
                // reaches -201, -221 and then -241 on the third press.
                LeanTween.moveLocalX(m_handGroup, 130, time).setEase(LeanTweenType.easeInOutSine);
                LeanTween.moveLocalY(m_lightBallOnImage.gameObject, m_lightBallOnImage.transform.localPosition.y - 20, 0.3f).setEase(LeanTweenType.easeInSine);

                yield return new UnityEngine.WaitForSeconds(time);

                m_handImage.gameObject.SetActive(true);

                m_handPressImage.gameObject.SetActive(false);

                yield return new UnityEngine.WaitForSeconds(time);

                m_handImage.gameObject.SetActive(true);

                m_handPressImage.gameObject.SetActive(false);

                // Snaps the hand group back to x -70 at the pressing height, ready for the next
                // press.
                m_handGroup.transform.localPosition = new UnityEngine.Vector3(-70, -200);

                count++;

                yield return new UnityEngine.WaitForSeconds(time);
            }

            m_handImage.gameObject.SetActive(false);

            m_handPressImage.gameObject.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(0.3f);

            LeanTween.moveLocalX(m_handGroup, 130, time).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocalY(m_lightBallOnImage.gameObject, m_lightBallOnImage.transform.localPosition.y - 20, time).setEase(LeanTweenType.easeInSine);

            yield return new UnityEngine.WaitForSeconds(time);

            // Swap step: the unlit ball replaces the lit one and the glow turns off.
            m_lightBallOnImage.gameObject.SetActive(false);

            m_lightBallOffImage.gameObject.SetActive(true);

            m_glowImage.gameObject.SetActive(false);

            // The unlit ball takes the lit ball's position (-241 on a normal pass) and then falls
            // 100 more, to -341.
            m_lightBallOffImage.transform.localPosition = m_lightBallOnImage.transform.localPosition;

            LeanTween.moveLocalY(m_lightBallOffImage.gameObject, m_lightBallOffImage.transform.localPosition.y - 100, 0.3f).setEase(LeanTweenType.easeInSine);

            yield return new UnityEngine.WaitForSeconds(3.0f);

            count = 0;

            // Reset block that restores the resting layout: hand group at (-70, -247), both balls
            // at (0, -181), and the lit ball and glow visible.
            m_handGroup.transform.localPosition = new UnityEngine.Vector3(-70, -247);

            m_handImage.gameObject.SetActive(true);

            m_handPressImage.gameObject.SetActive(false);

            m_lightBallOnImage.gameObject.SetActive(true);

            m_lightBallOffImage.gameObject.SetActive(false);

            m_glowImage.gameObject.SetActive(true);

            m_lightBallOffImage.transform.localPosition = new UnityEngine.Vector3(0, -181);

            m_lightBallOnImage.transform.localPosition = new UnityEngine.Vector3(0, -181);

            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }
}

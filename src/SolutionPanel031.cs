/// <summary>
/// Plays a looping solution animation in which a phone image swings up and down, a shake text
/// appears, and every apple image in the drop group falls. PlaySolutionAnimation first puts each
/// apple back at local y 0 and hides the group, then starts the PlayAnimation coroutine by name.
/// StopSolutionAnimation stops that coroutine by the same name. Each pass of the loop resets the
/// phone and apple positions at its end, so repeated passes do not drift.
/// </summary>
public class SolutionPanel031 : SolutionStagePanel
{
    public UnityEngine.GameObject m_dropAppleGroup;

    public UnityEngine.GameObject m_PhoneImage;

    public UnityEngine.GameObject m_ShakeText;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution031_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        // Only y is zeroed and x is kept, so the apples keep their spacing when a new play starts.
        UnityEngine.UI.Image[] appleImages = m_dropAppleGroup.GetComponentsInChildren<UnityEngine.UI.Image>();

        for (int i = 0; i < appleImages.Length; i++)
        {
            appleImages[i].transform.localPosition = new UnityEngine.Vector3(appleImages[i].transform.localPosition.x, 0);
        }

        m_dropAppleGroup.SetActive(false);

        // Started by its name string so StopSolutionAnimation can stop it with the same string.
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        // This stops only the coroutine; tweens already running still finish, and objects stay
        // where the loop left them.
        StopCoroutine("PlayAnimation");
    }

    System.Collections.IEnumerator PlayAnimation()
    {
        // Serves as both the tween length and the wait length, so each move ends just as the next
        // one begins.
        float time = 0.3f;

        while (true)
        {
            // Each pass opens with the phone shown and the shake text hidden, before any movement.
            m_PhoneImage.gameObject.SetActive(true);

            m_ShakeText.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(time);

            // The phone swings to y 70, -70, 70, -70, 70 and -70, then settles at 20. That is
            // seven 0.3 s tweens, about 2.1 s of movement after the opening 0.3 s wait.
            LeanTween.moveY(m_PhoneImage.GetComponent<UnityEngine.RectTransform>(), 70, time).setEase(LeanTweenType.easeInOutSine);

            yield return new UnityEngine.WaitForSeconds(time);

            LeanTween.moveY(m_PhoneImage.GetComponent<UnityEngine.RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);

            yield return new UnityEngine.WaitForSeconds(time);

            LeanTween.moveY(m_PhoneImage.GetComponent<UnityEngine.RectTransform>(), 70, time).setEase(LeanTweenType.easeInOutSine);

            yield return new UnityEngine.WaitForSeconds(time);

            LeanTween.moveY(m_PhoneImage.GetComponent<UnityEngine.RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);

            yield return new UnityEngine.WaitForSeconds(time);

            LeanTween.moveY(m_PhoneImage.GetComponent<UnityEngine.RectTransform>(), 70, time).setEase(LeanTweenType.easeInOutSine);

            yield return new UnityEngine.WaitForSeconds(time);

            LeanTween.moveY(m_PhoneImage.GetComponent<UnityEngine.RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);

            yield return new UnityEngine.WaitForSeconds(time);

            LeanTween.moveY(m_PhoneImage.GetComponent<UnityEngine.RectTransform>(), 20, time).setEase(LeanTweenType.easeInOutSine);

            yield return new UnityEngine.WaitForSeconds(time);

            // The shake text appears only once the phone has settled.
            m_ShakeText.SetActive(true);

            UnityEngine.UI.Image[] appleImages = m_dropAppleGroup.GetComponentsInChildren<UnityEngine.UI.Image>();

            m_dropAppleGroup.SetActive(true);

            for (int i = 0; i < appleImages.Length; i++)
            {
                // Each apple drops to local y -150 over 0.3 s. The 3 s wait that follows lets the
                // drops finish and then holds the result on screen.
                LeanTween.moveLocalY(appleImages[i].gameObject, -150, time).setEase(LeanTweenType.easeInOutSine);
            }

            yield return new UnityEngine.WaitForSeconds(3.0f);

            // Returns the phone to a fixed start point of (200, 20) for the next pass.
            m_PhoneImage.transform.localPosition = new UnityEngine.Vector3(200, 20);

            // The apples are gathered again while the group is active, then set back to y 0 and
            // hidden, as at the start of play.
            appleImages = m_dropAppleGroup.GetComponentsInChildren<UnityEngine.UI.Image>();

            for (int i = 0; i < appleImages.Length; i++)
            {
                appleImages[i].transform.localPosition = new UnityEngine.Vector3(appleImages[i].transform.localPosition.x, 0);
            }

            m_dropAppleGroup.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }
}

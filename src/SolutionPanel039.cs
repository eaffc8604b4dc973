/// <summary>
/// Shows m_solutionObject, then loops an animation in which a round image fills and a hand moves to
/// it. The hand and m_meText then move down together to a fixed spot. After a 2 s hold, each pass
/// puts the text, round image and hand back at hard-coded start values so the next pass repeats.
/// </summary>
public class SolutionPanel039 : SolutionStagePanel
{
    public UnityEngine.GameObject m_solutionObject;

    public UnityEngine.UI.Image m_squareBoxImage;

    public UnityEngine.UI.Image m_roundImage;

    public UnityEngine.UI.Image m_handImage;

    public UnityEngine.UI.Text m_questionText;

    public UnityEngine.UI.Text m_meText;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution039_SolutionText");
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
        m_solutionObject.SetActive(true);

        while (true)
        {
            // Adds 0.03 of fill per frame, about 34 frames from empty. The first pass starts from
            // the scene's fill value.
            while (m_roundImage.fillAmount < 1)
            {
                m_roundImage.fillAmount += 0.03f;

                yield return new UnityEngine.WaitForEndOfFrame();
            }

            yield return new UnityEngine.WaitForSeconds(0.3f);

            m_handImage.gameObject.SetActive(true);

            // The hand reaches (-126.6, 0) in 0.8 s, and the wait lets it arrive before the round
            // image is hidden.
            LeanTween.moveLocal(m_handImage.gameObject, new UnityEngine.Vector3(-126.6f, 0), 0.8f).setEase(LeanTweenType.easeOutSine);

            yield return new UnityEngine.WaitForSeconds(0.8f);

            m_roundImage.gameObject.SetActive(false);

            // Both tweens last 0.8 s, so the hand appears to carry the text to (-5.6, -100).
            LeanTween.moveLocal(m_handImage.gameObject, new UnityEngine.Vector3(15.9f, -193.2f), 0.8f).setEase(LeanTweenType.easeOutSine);

            LeanTween.moveLocal(m_meText.gameObject, new UnityEngine.Vector3(-5.6f, -100), 0.8f).setEase(LeanTweenType.easeOutSine);

            yield return new UnityEngine.WaitForSeconds(2.0f);

            // The start positions are written here rather than stored. Moving the text or hand in
            // the scene also needs these values changed.
            m_meText.transform.localPosition = new UnityEngine.Vector3(-149f, 89);

            m_roundImage.fillAmount = 0;

            m_roundImage.gameObject.SetActive(true);

            m_handImage.transform.localPosition = new UnityEngine.Vector3(-216, -134.25f);

            m_handImage.gameObject.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.3f);
        }
    }
}

/// <summary>
/// Loops an animation in which a circle is drawn around the answer text, then a hand drags the
/// answer down to a fixed spot, and the lens and answer grow. Before the loop, the texts and circle
/// are shifted for zh-TW language codes. The answer text's resulting position is then saved in
/// m_originalAnswerTextPosition. At the end of each pass, the hand, circle, lens and answer are put
/// back so the next pass starts like the first.
/// </summary>
public class SolutionPanel034 : SolutionStagePanel
{
    public UnityEngine.GameObject m_solutionGroup;

    public UnityEngine.UI.Image m_handImage;

    public UnityEngine.UI.Image m_handCloseImage;

    public UnityEngine.UI.Image m_handOpenImage;

    public UnityEngine.UI.Image m_lensImage;

    public UnityEngine.UI.Image m_circleImage;

    public UnityEngine.UI.Text m_questionText;

    public UnityEngine.UI.Text m_answerText;

    /// <summary>
    /// Holds the answer text position after the language shift. It is captured on each play and
    /// restored at the end of every pass.
    /// </summary>
    private UnityEngine.Vector3 m_originalAnswerTextPosition;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution034_SolutionText");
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
        // Contains matches any language code that includes zh-TW. Only x changes and y is kept.
        if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("zh-TW"))
        {
            m_questionText.transform.localPosition = new UnityEngine.Vector3(-69, m_questionText.transform.localPosition.y);
            m_answerText.transform.localPosition = new UnityEngine.Vector3(139, m_answerText.transform.localPosition.y);
            m_circleImage.transform.localPosition = new UnityEngine.Vector3(140, m_circleImage.transform.localPosition.y);
        }

        m_originalAnswerTextPosition = m_answerText.transform.localPosition;

        // Waits one physics step after the positions are set, before the group is shown.
        yield return new UnityEngine.WaitForFixedUpdate();

        m_solutionGroup.SetActive(true);

        while (true)
        {
            // Adds 0.03 of fill per frame, so an empty circle closes in about 34 frames. On the
            // first pass it starts from whatever fill the scene gives it.
            while (m_circleImage.fillAmount < 1)
            {
                m_circleImage.fillAmount += 0.03f;

                yield return new UnityEngine.WaitForEndOfFrame();
            }

            yield return new UnityEngine.WaitForSeconds(0.1f);

            m_handImage.gameObject.SetActive(true);

            // Moves the hand to 90 units below the answer text's current position over 0.8 s,
            // matching the wait.
            LeanTween.moveLocal(m_handImage.gameObject, new UnityEngine.Vector3(m_answerText.transform.localPosition.x, m_answerText.transform.localPosition.y - 90), 0.8f).setEase(LeanTweenType.easeOutSine);

            yield return new UnityEngine.WaitForSeconds(0.8f);

            m_circleImage.gameObject.SetActive(false);

            // The hand and the answer text both move over 0.8 s, so the hand looks as if it
            // carries the text to (50.7, -120).
            LeanTween.moveLocal(m_handImage.gameObject, new UnityEngine.Vector3(73, -226), 0.8f).setEase(LeanTweenType.easeOutSine);

            LeanTween.moveLocal(m_answerText.gameObject, new UnityEngine.Vector3(50.7f, -120), 0.8f).setEase(LeanTweenType.easeOutSine);

            yield return new UnityEngine.WaitForSeconds(0.8f);

            // The closed hand shows for 0.1 s, then the open hand, giving a grab-and-release look.
            m_handCloseImage.gameObject.SetActive(true);

            m_handImage.gameObject.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.1f);

            m_handCloseImage.gameObject.SetActive(false);

            m_handOpenImage.gameObject.SetActive(true);

            // The lens scales to 1 and the answer to 1.3 over 0.3 s. The 2.3 s wait holds the
            // result.
            LeanTween.scale(m_lensImage.gameObject, UnityEngine.Vector3.one, 0.3f);

            LeanTween.scale(m_answerText.gameObject, UnityEngine.Vector3.one * 1.3f, 0.3f);

            yield return new UnityEngine.WaitForSeconds(2.3f);

            m_handOpenImage.gameObject.SetActive(false);

            m_handImage.gameObject.SetActive(false);

            // Resets the hand to a hard-coded start point, the answer to its saved position, both
            // scales (lens back to 0.7), and the circle to fill 0.
            m_handImage.transform.localPosition = new UnityEngine.Vector3(251.2f, -137);

            m_answerText.transform.localPosition = m_originalAnswerTextPosition;

            m_answerText.transform.localScale = UnityEngine.Vector3.one;

            m_lensImage.transform.localScale = UnityEngine.Vector3.one * 0.7f;

            m_circleImage.gameObject.SetActive(true);

            m_circleImage.fillAmount = 0;

            yield return new UnityEngine.WaitForSeconds(0.3f);
        }
    }
}

/// <summary>
/// Plays a one-shot sequence in which each of three statement texts is rewritten with rich-text
/// colour tags and its matching circle fills. The statements go one after another, and then
/// m_solutionText fades in. The coroutine does not loop, and GetSolutionText returns an empty
/// string.
/// </summary>
public class SolutionPanel050 : SolutionStagePanel
{
    public UnityEngine.UI.Text m_stamtement01Text;

    public UnityEngine.UI.Text m_stamtement02Text;

    public UnityEngine.UI.Text m_stamtement03Text;

    public UnityEngine.UI.Image m_circle01Image;

    public UnityEngine.UI.Image m_circle02Image;

    public UnityEngine.UI.Image m_circle03Image;

    public UnityEngine.UI.Text m_solutionText;

    public override string GetSolutionText()
    {
        return string.Empty;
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
        // The color tag is Unity rich text, so the Text needs rich text enabled for the
        // highlighted letters to show in colour rather than as raw tags.
        m_stamtement01Text.text = "3 / 7   <color=#FFB607FF>C H I</color> C K E N";

        // Adds 0.05 of fill per frame, about 20 frames from empty. The circles are never reset
        // here, so a later play finds them full and passes straight through.
        while (m_circle01Image.fillAmount < 1)
        {
            m_circle01Image.fillAmount += 0.05f;

            yield return new UnityEngine.WaitForEndOfFrame();
        }

        // After each circle, a 0.3 s pause comes before the next statement is rewritten.
        yield return new UnityEngine.WaitForSeconds(0.3f);

        m_stamtement02Text.text = "2 / 3   <color=#FFB607FF>C A</color> T";

        while (m_circle02Image.fillAmount < 1)
        {
            m_circle02Image.fillAmount += 0.05f;

            yield return new UnityEngine.WaitForEndOfFrame();
        }

        yield return new UnityEngine.WaitForSeconds(0.3f);

        m_stamtement03Text.text = "1 /  2   <color=#FFB607FF>G O</color> A T";

        while (m_circle03Image.fillAmount < 1)
        {
            m_circle03Image.fillAmount += 0.05f;

            yield return new UnityEngine.WaitForEndOfFrame();
        }

        yield return new UnityEngine.WaitForSeconds(0.3f);

        // Fades alpha to 1 over 0.5 s, and the coroutine then ends. The fade shows only if the
        // text starts below full alpha.
        LeanTween.textAlpha(m_solutionText.GetComponent<UnityEngine.RectTransform>(), 1, 0.5f).setEase(LeanTweenType.easeInSine);
    }
}

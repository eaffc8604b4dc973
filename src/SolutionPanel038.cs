/// <summary>
/// Loops a reveal of every Text under m_textGroup. The texts fade to full alpha one after another
/// and stay visible for 3 s. All are then made transparent again, and the loop restarts after 0.5
/// s. The first pass fades from whatever alpha the texts have in the scene.
/// </summary>
public class SolutionPanel038 : SolutionStagePanel
{
    public UnityEngine.GameObject m_textGroup;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution038_SolutionText");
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
        float time = 0.3f;

        // Counts the texts revealed so far in the pass. It sets the spacing below and is reset at
        // the end of each pass.
        int countText = 0;

        while (true)
        {
            // Passing true includes inactive children, so hidden texts are faded too.
            UnityEngine.UI.Text[] componentsInChildrenText = m_textGroup.GetComponentsInChildren<UnityEngine.UI.Text>(true);

            for (int i = 0; i < componentsInChildrenText.Length; i++)
            {
                LeanTween.textAlpha(componentsInChildrenText[i].GetComponent<UnityEngine.RectTransform>(), 1, time).setEase(LeanTweenType.easeInOutSine);

                countText++;

                // The first three texts are spaced 0.3 s apart, and from the fourth on the gap is
                // 0.5 s. With five texts, the reveal takes 0.3+0.3+0.3+0.5+0.5 = 1.9 s.
                if (countText >= 4)
                {
                    yield return new UnityEngine.WaitForSeconds(time + 0.2f);
                }
                else
                {
                    yield return new UnityEngine.WaitForSeconds(time);
                }
            }

            yield return new UnityEngine.WaitForSeconds(3.0f);

            componentsInChildrenText = m_textGroup.GetComponentsInChildren<UnityEngine.UI.Text>(true);

            for (int i = 0; i < componentsInChildrenText.Length; i++)
            {
                // Only alpha is set to 0. The rgb values are kept, so the next fade-in restores
                // the same colour.
                componentsInChildrenText[i].color = new UnityEngine.Color(componentsInChildrenText[i].color.r, componentsInChildrenText[i].color.g, componentsInChildrenText[i].color.b, 0);
            }

            countText = 0;

            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }
}

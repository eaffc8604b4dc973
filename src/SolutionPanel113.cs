/*
 * Loops a demo in which a hand pulls the second umbrella sideways. The hand appears, and after 0.5
 * s both slide right over 0.5 s. They hold, then snap back, and the hand hides.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel113 : SolutionStagePanel
{
    public GameObject m_solutionGameObject;
    public Image m_umbrella02Image;
    public Image m_handImage;

    public SolutionPanel113()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution113_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        m_solutionGameObject.SetActive(true);

        while (true)
        {
            m_handImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            // The hand ends 30 units right of the umbrella (229 vs 199). Their reset x values keep
            // the same gap (-170 vs -200), so they travel together.
            LeanTween.moveLocalX(m_umbrella02Image.gameObject, 199.0f, 0.5f).setEase(LeanTweenType.easeInSine);
            LeanTween.moveLocalX(m_handImage.gameObject, 229.0f, 0.5f).setEase(LeanTweenType.easeInSine);

            yield return new WaitForSeconds(2.5f);

            // Only x is reset, and each y keeps its current value.
            m_umbrella02Image.transform.localPosition = new Vector3(-200.0f, m_umbrella02Image.transform.localPosition.y);
            m_handImage.transform.localPosition = new Vector3(-170.0f, m_handImage.transform.localPosition.y);
            m_handImage.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);
        }
    }
}

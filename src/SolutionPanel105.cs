/*
 * Loops a pointer demo. The hand slides to one spot, the home button image appears, and the hand
 * moves on to a second spot. Then both are hidden and the hand is snapped back. One pass lasts 0.8
 * + 2.5 + 0.5 = 3.8 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel105 : SolutionStagePanel
{
    public GameObject m_solutionGameobject;
    public Image m_menuBarImage;
    public Image m_homeButtonImage;
    public Image m_handImage;

    public SolutionPanel105()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution105_SolutionText");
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
        m_solutionGameobject.SetActive(true);

        while (true)
        {
            m_handImage.gameObject.SetActive(true);

            // The 0.5 s move is followed by a 0.8 s wait, so the hand rests 0.3 s before the
            // button appears.
            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(-157.0f, -3.0f), 0.5f).setEase(LeanTweenType.easeInSine);

            yield return new WaitForSeconds(0.8f);

            m_homeButtonImage.gameObject.SetActive(true);
            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(29.0f, -178.0f), 0.5f).setEase(LeanTweenType.easeInSine);

            yield return new WaitForSeconds(2.5f);

            // The first pass starts from the hand's scene placement, and every later pass starts
            // from this point.
            m_handImage.transform.localPosition = new Vector3(306.0f, -149.0f);
            m_handImage.gameObject.SetActive(false);
            m_homeButtonImage.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);
        }
    }
}

/*
 * Loops a hint animation. A hand group moves up and toggles its children "Hand Zoom 01 Image" and
 * "Hand Zoom 02 Image" like a pinch. Meanwhile the vinyl records image shrinks and moves in two
 * steps. ResetValue puts the hand and image back at their start pose, and the coroutine repeats
 * until StopSolutionAnimation stops it by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel127 : SolutionStagePanel
{
    public GameObject m_solutionGameObjectGroup;
    public GameObject m_handGroup;
    public Image m_vinylRecordsImage;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution127_SolutionText");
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
        yield return new WaitForEndOfFrame();
        m_solutionGameObjectGroup.SetActive(true);

        while(true)
        {
            m_handGroup.SetActive(true);
            LeanTween.moveLocal(m_handGroup,new Vector3(0,-161),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);

            // Showing one child and hiding the other in the same frame makes the two act as frames
            // of a single hand image.
            m_handGroup.transform.Find("Hand Zoom 01 Image").gameObject.SetActive(false);
            m_handGroup.transform.Find("Hand Zoom 02 Image").gameObject.SetActive(true);
            // The first step scales the records image from 0.7 down to 0.35 at (0, 20). The step
            // at 274 takes it on to 0.2 at (0, 0).
            LeanTween.scale(m_vinylRecordsImage.gameObject,Vector3.one*0.35f,0.5f).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocal(m_vinylRecordsImage.gameObject,new Vector3(0,20),0.5f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.5f);

            m_handGroup.transform.Find("Hand Zoom 01 Image").gameObject.SetActive(true);
            m_handGroup.transform.Find("Hand Zoom 02 Image").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);

            m_handGroup.transform.Find("Hand Zoom 01 Image").gameObject.SetActive(false);
            m_handGroup.transform.Find("Hand Zoom 02 Image").gameObject.SetActive(true);
            LeanTween.scale(m_vinylRecordsImage.gameObject,Vector3.one*0.2f,0.5f).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocal(m_vinylRecordsImage.gameObject,new Vector3(0,0),0.5f).setEase(LeanTweenType.easeOutSine);
            // One pass lasts 0.5 + 0.5 + 0.5 + 2 + 0.3 = 3.8 s, including the pause after
            // ResetValue.
            yield return new WaitForSeconds(2f);

            ResetValue();
            yield return new WaitForSeconds(0.3f);
        }
    }
    /// <summary>
    /// Scale is reset as well as position because the LeanTween.scale calls leave the records image
    /// at 0.2. The next pass must start again from 0.7 at (0, 147).
    /// </summary>
    void ResetValue()
    {
        m_handGroup.SetActive(false);
        m_handGroup.transform.localPosition = new Vector3(211.7f,-210.8f);
        m_vinylRecordsImage.transform.localPosition = new Vector3(0,147);
        m_vinylRecordsImage.transform.localScale = Vector3.one*0.7f;
        m_handGroup.transform.Find("Hand Zoom 01 Image").gameObject.SetActive(true);
        m_handGroup.transform.Find("Hand Zoom 02 Image").gameObject.SetActive(false);
    }
    public override void SetSolutionTextPosition()
    {
    }
}

/*
 * Loops a hint animation. The phone image fades out as the flipped phone image fades in, then a
 * right button image appears. Next, a hand group slides up and swaps its "Hand Image" child for
 * "Hand Press Image". PlayAnimation calls ResetValue before the first pass and after each one, and
 * the coroutine runs until StopSolutionAnimation stops it by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel130 : SolutionStagePanel
{
    public GameObject m_solutionGameObjectGroup;
    public GameObject m_handGroup;
    public Image m_phoneImage;
    public Image m_phoneFlipImage;
    public Image m_rightButtonImage;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution130_SolutionText");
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
        // Resetting before the group is shown makes the first pass start from the same pose as
        // later ones: phone alpha 1, flipped phone alpha 0, hand hidden at (-216, -206).
        ResetValue();
        yield return new WaitForEndOfFrame();
        m_solutionGameObjectGroup.SetActive(true);

        while(true)
        {
            // This loop has no pause after ResetValue, so the 0.3 s wait here provides the gap
            // between passes.
            yield return new WaitForSeconds(0.3f);
            // Both fades start in the same frame with the same 0.5 s duration, so the phone
            // crossfades into the flipped phone.
            LeanTween.alpha(m_phoneImage.rectTransform,0,0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.alpha(m_phoneFlipImage.rectTransform,1,0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);

            m_rightButtonImage.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.8f);

            m_handGroup.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            // From the reset position (-216, -206) only y changes, so the hand rises 92 units
            // straight up.
            LeanTween.moveLocal(m_handGroup,new Vector3(-216,-114),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.8f);

            m_handGroup.transform.Find("Hand Image").gameObject.SetActive(false);
            m_handGroup.transform.Find("Hand Press Image").gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);

            // One pass lasts 0.3 + 0.5 + 0.8 + 0.5 + 0.8 + 2 = 4.9 s.
            ResetValue();
        }
    }

    void ResetValue()
    {
        // Restores full alpha on the phone to undo the fade at 423, keeping its RGB.
        m_phoneImage.color = new Color(m_phoneImage.color.r,m_phoneImage.color.g,m_phoneImage.color.b,1f);
        // Only alpha changes: the flipped phone goes back to 0.
        m_phoneFlipImage.color = new Color(m_phoneFlipImage.color.r,m_phoneFlipImage.color.g,m_phoneFlipImage.color.b,0f);
        m_rightButtonImage.gameObject.SetActive(false);

        m_handGroup.SetActive(false);
        m_handGroup.transform.localPosition = new Vector3(-216,-206);
        m_handGroup.transform.Find("Hand Image").gameObject.SetActive(true);
        m_handGroup.transform.Find("Hand Press Image").gameObject.SetActive(false);
    }

    public override void SetSolutionTextPosition()
    {
    }
}

/*
 * Loops a two-step hand demo. The hand taps the button and then an entry in the option group. The
 * button texts then switch to PASTE, and the same tap-then-pick sequence plays at a second spot.
 * The pass ends with the dotted line hidden and the right donut shown. A tap is drawn by swapping
 * m_handImage for m_handPressImage and back. ResetValue restores every object and text the loop
 * changed, so each later pass repeats from one state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel119 : SolutionStagePanel
{
    public GameObject m_solutionObjectGroup;
    public GameObject m_handGroup;
    public GameObject m_optionGroup;
    public Image m_dottedLineImage;
    public Image m_rightDonutImage;
    public Image m_handImage;
    public Image m_handPressImage;
    public Image m_buttonImage;
    public Text m_buttonPressText;
    public Text m_buttonText;

    public SolutionPanel119()
    {

    }

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution119_SolutionText");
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

        m_solutionObjectGroup.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        while (true)
        {
            // Each 0.3 s move is followed by a 0.4 s wait, which leaves 0.1 s of rest before the
            // press image appears.
            m_handGroup.SetActive(true);
            yield return new WaitForSeconds(0.3f);

            // From the reset position (-167, -216), this lifts the hand 101.5 units onto the
            // button.
            LeanTween.moveLocal(m_handGroup, new Vector3(-167.0f, -114.5f), 0.3f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.6f);

            m_optionGroup.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);

            LeanTween.moveLocal(m_handGroup, new Vector3(-42.0f, -74.0f), 0.3f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.6f);

            m_buttonImage.gameObject.SetActive(false);
            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);

            m_handGroup.SetActive(false);

            yield return new WaitForSeconds(0.3f);

            m_buttonImage.gameObject.SetActive(true);
            // Both text components get the same string, and ResetValue sets both back to COPY.
            m_buttonText.text = "PASTE";
            m_buttonPressText.text = "PASTE";

            m_optionGroup.SetActive(false);
            // The option group and hand are moved while hidden, so the second sequence appears at
            // its new spot without a visible jump.
            m_optionGroup.transform.localPosition = new Vector3(322.0f, 51.2f);

            m_handGroup.transform.localPosition = new Vector3(226.0f, -217.0f);

            yield return new WaitForSeconds(0.3f);

            m_handGroup.SetActive(true);

            // Raises the hand 120 units, from y = -217 to -97, onto the button at its second spot.
            LeanTween.moveLocal(m_handGroup, new Vector3(226.0f, -97.0f), 0.3f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            m_optionGroup.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);

            LeanTween.moveLocal(m_handGroup, new Vector3(361.0f, -87.0f), 0.3f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            m_handImage.gameObject.SetActive(false);
            m_handPressImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            m_buttonImage.gameObject.SetActive(false);

            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);

            m_handGroup.SetActive(false);

            yield return new WaitForSeconds(0.3f);

            m_optionGroup.SetActive(false);
            m_dottedLineImage.gameObject.SetActive(false);
            m_rightDonutImage.gameObject.SetActive(true);

            // The finished state holds for 3 s before ResetValue restores the start.
            yield return new WaitForSeconds(3.0f);

            ResetValue();

            yield return new WaitForSeconds(0.3f);
        }
    }

    public override void SetSolutionTextPosition()
    {

    }

    /// <summary>
    /// Called only at the end of each pass, so the first pass starts from the layout as placed in
    /// the scene. The option group returns from x = 322 to -81.2, and the hand returns to (-167,
    /// -216).
    /// </summary>
    private void ResetValue()
    {
        m_optionGroup.SetActive(false);
        m_handGroup.SetActive(false);
        m_dottedLineImage.gameObject.SetActive(true);
        m_rightDonutImage.gameObject.SetActive(false);
        m_handImage.gameObject.SetActive(true);
        m_handPressImage.gameObject.SetActive(false);
        m_buttonImage.gameObject.SetActive(true);
        m_buttonPressText.text = "COPY";
        m_buttonText.text = "COPY";
        m_optionGroup.transform.localPosition = new Vector3(-81.2f, 51.2f);
        m_handGroup.transform.localPosition = new Vector3(-167.0f, -216.0f);
    }
}

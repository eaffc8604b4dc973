/*
 * Loops a hint animation. The phone group shakes and its left dice turns from 5 to 6 points, then
 * the dice group replaces the phone group. A hand moves through several points while the option
 * group appears twice, the second time moved and with its "Button Copy Image" child hidden.
 * ResetValue undoes each of these changes, so every pass after the first starts from the same
 * pose. The coroutine is started and stopped by the string "PlayAnimation", and stopping it
 * applies no reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel126 : SolutionStagePanel
{
    public GameObject m_solutionGameObjectGroup;
    public GameObject m_phoneGroup;
    public GameObject m_dicesGroup;
    public GameObject m_optionGroup;
    public Image       m_arrowImage;
    public Image       m_handImage;
    public Image       m_leftDiceInPhoneGroupImage;
    public Image       m_hideDiceImage;
    public Sprite      m_dice5PointSprite;
    public Sprite      m_dice6PointSprite;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution126_SolutionText");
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
            m_arrowImage.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            // Five 0.2 s down/up pairs shake the phone group between y -31 and y 29, 1 s in all.
            for(int i = 0;i < 5;i++)
            {
                LeanTween.moveLocalY(m_phoneGroup,-31f,0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocalY(m_phoneGroup, 29f,0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
            }

            m_leftDiceInPhoneGroupImage.sprite = m_dice6PointSprite;
            LeanTween.moveLocalY(m_phoneGroup,0f,0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.8f);

            // The phone group is hidden and the dice group shown in the same frame, so one takes
            // the other's place with no gap.
            m_phoneGroup.SetActive(false);
            m_dicesGroup.SetActive(true);

            m_arrowImage.gameObject.SetActive(false);
            m_handImage.gameObject.SetActive(true);
            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(-143,-141),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(1f);

            m_optionGroup.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(-300,-141),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.8f);

            m_optionGroup.SetActive(false);

            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(32,-269),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(1f);

            // The option group is reused for its second showing. It moves to (-117, -77) with
            // "Button Copy Image" hidden, and ResetValue later moves it back to (-338, 46) and
            // shows that child again. transform.Find returns null when no direct child has that
            // name, so renaming the child in the scene breaks both places.
            m_optionGroup.SetActive(true);
            m_optionGroup.transform.localPosition = new Vector3(-117,-77);
            m_optionGroup.transform.Find("Button Copy Image").gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);

            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(-91,-280),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.8f);

            m_optionGroup.SetActive(false);

            // The hand hides and the hidden dice image appears together for the final 2.5 s hold.
            m_handImage.gameObject.SetActive(false);
            m_hideDiceImage.gameObject.SetActive(true);
            yield return new WaitForSeconds(2.5f);

            // One full pass takes 0.5 + 1 + 0.8 + 1 + 0.5 + 0.8 + 1 + 0.5 + 0.8 + 2.5 + 0.3 = 9.7
            // s.
            ResetValue();
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Restores every object PlayAnimation touches: groups back to their start visibility, hand to
    /// (409, -315), option group to (-338, 46), and the 5-point sprite. Anything new the loop
    /// changes must also be reset here, or it carries into the next pass.
    /// </summary>
    void ResetValue()
    {
        m_phoneGroup.SetActive(true);
        m_phoneGroup.transform.localPosition = new Vector3(0f,0f);

        m_arrowImage.gameObject.SetActive(false);
        m_handImage.gameObject.SetActive(false);

        m_handImage.transform.localPosition = new Vector3(409,-315);
        m_optionGroup.SetActive(false);
        m_optionGroup.transform.localPosition = new Vector3(-338,46);
        m_dicesGroup.SetActive(false);
        m_hideDiceImage.gameObject.SetActive(false);
        m_optionGroup.transform.Find("Button Copy Image").gameObject.SetActive(true);
        m_leftDiceInPhoneGroupImage.sprite = m_dice5PointSprite;
    }

    public override void SetSolutionTextPosition()
    {
    }
}

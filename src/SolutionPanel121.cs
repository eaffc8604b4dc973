/*
 * Loops a hint animation: the phone group shakes, its left dice sprite changes from 5 to 6 points,
 * then a hand and the hidden dice image move. PlaySolutionAnimation and StopSolutionAnimation
 * start and stop the PlayAnimation coroutine by the same string name, and Unity only stops a
 * string-started coroutine this way. The loop never ends by itself, and stopping it runs no
 * ResetValue, so objects stay where the loop left them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel121 : SolutionStagePanel
{
    public GameObject m_solutionGameObjectGroup;
    public GameObject m_phoneGroup;
    public Image       m_arrowImage;
    public Image       m_handImage;
    public Image       m_leftDiceImage;
    public Image       m_hideDiceImage;
    public Sprite      m_dice5PointSprite;
    public Sprite      m_dice6PointSprite;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution121_SolutionText");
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

            // Five down/up pairs of 0.1 s each shake the phone group between y -31 and y 29, for 1
            // s in all.
            for(int i = 0;i < 5;i++)
            {
                LeanTween.moveLocalY(m_phoneGroup,-31f,0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
                LeanTween.moveLocalY(m_phoneGroup, 29f,0.1f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.1f);
            }

            // The sprite swaps in the same frame the phone group starts easing back to y 0, so the
            // 6-point face shows as soon as the shake ends.
            m_leftDiceImage.sprite = m_dice6PointSprite;
            LeanTween.moveLocalY(m_phoneGroup,0f,0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.8f);

            m_arrowImage.gameObject.SetActive(false);
            m_handImage.gameObject.SetActive(true);
            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(-35,-113),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.8f);

            LeanTween.moveLocal(m_hideDiceImage.gameObject,new Vector3(0,-111),0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(25,-224),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(2.5f);

            // ResetValue restores the start pose for the next pass. One pass lasts 0.5 + 1 + 0.8 +
            // 0.8 + 2.5 + 0.3 = 5.9 s.
            ResetValue();
            yield return new WaitForSeconds(0.3f);
        }
    }

    public override void SetSolutionTextPosition()
    {
    }

    /// <summary>
    /// Every value PlayAnimation changes is set back here. The hand returns to (-368, -160) and the
    /// hidden dice to (-60, 0), where their tweens start.
    /// </summary>
    void ResetValue()
    {
        m_phoneGroup.transform.localPosition = new Vector3(0f,0f);

        m_arrowImage.gameObject.SetActive(false);
        m_handImage.gameObject.SetActive(false);

        m_handImage.transform.localPosition = new Vector3(-368,-160);
        m_hideDiceImage.transform.localPosition = new Vector3(-60,0);
        m_leftDiceImage.sprite = m_dice5PointSprite;
    }
}

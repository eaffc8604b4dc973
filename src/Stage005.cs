/*
 * Runs a stage in which number buttons must be tapped in the order held by m_ansIdx. OnClickNum
 * compares the tapped button's number with the next expected one and disables each correct button.
 * After the last correct tap it calls AnswerRight 0.3 seconds later. A wrong tap calls AnswerWrong
 * and runs WrongAnswerAnimation, which slides the groups out, calls PrepareView to reset progress
 * and buttons, and slides them back in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage005 : BaseStage
{
    public GameObject m_buttonGroup;
    public GameObject m_numberOrderTextGroup;

    bool m_isInWrongAnimation;
    /// <summary>
    /// The expected tap order; m_idx is the position of the next number to tap.
    /// </summary>
    int[] m_ansIdx = { 20, 14, 9, 43, 45, 10 };
    int m_idx;

    public override void PrepareView()
    {
        m_idx = 0;
        m_numberOrderTextGroup.SetActive(true);
        m_isInWrongAnimation = false;
        // Every button in the view is re-enabled, and its label goes back to height 20 with the
        // default colour, which undoes the pressed look set in OnClickNum.
        foreach (var btn in m_view.GetComponentsInChildren<Button>())
        {
            btn.interactable = true;
            btn.GetComponentInChildren<Text>().transform.localPosition = new Vector3(btn.GetComponentInChildren<Text>().transform.localPosition.x, 20);
            btn.GetComponentInChildren<Text>().color = OGGameUtil.HexToColor("535354");
        }
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnClickNum(GameObject obj)
    {
        // The number is parsed from the button's own label, so each label must hold a plain
        // integer.
        int tappedNumber = int.Parse(obj.GetComponentInChildren<Text>().text);
        if (m_idx < m_ansIdx.Length)
        {
            if (m_ansIdx[m_idx] == tappedNumber)
            {
                ++m_idx;
                if (m_idx >= m_ansIdx.Length)
                {
                    // pass game
                    obj.GetComponent<Button>().interactable = false;
                    obj.GetComponentInChildren<Text>().transform.localPosition = new Vector3(obj.GetComponentInChildren<Text>().transform.localPosition.x, -50);
                    obj.GetComponentInChildren<Text>().color = OGGameUtil.HexToColor("525252");
                    StopCoroutine("PassGameDelay");
                    StartCoroutine("PassGameDelay");
                }
                else
                {
                    // next correct btn here
                    m_numberOrderTextGroup.SetActive(false);
                    obj.GetComponent<Button>().interactable = false;
                    obj.GetComponentInChildren<Text>().transform.localPosition = new Vector3(obj.GetComponentInChildren<Text>().transform.localPosition.x, -50);
                    obj.GetComponentInChildren<Text>().color = OGGameUtil.HexToColor("525252");
                }
            }
            else
            {
                // Taps on buttons already used and taps made during the wrong-answer animation are
                // ignored.
                if (!obj.GetComponent<Button>().IsInteractable() || m_isInWrongAnimation)   // ignore wrong number
                    return;

                m_isInWrongAnimation = true;

                AnswerWrong(obj.GetComponent<RectTransform>().anchoredPosition);

                // wrong answer animation here
                StopCoroutine("WrongAnswerAnimation");
                StartCoroutine("WrongAnswerAnimation");
            }
        }
    }

    IEnumerator WrongAnswerAnimation()
    {
        float time = 0.1f;

        // Input stays locked for 2.0 seconds: a 1.4-second wait, a 0.1-second slide to -1330, a
        // jump to +1330, the PrepareView reset off screen, and a 0.5-second slide back to 0.
        yield return new WaitForSeconds(1.4f);

        LeanTween.moveLocalX(m_numberOrderTextGroup, -1330, time).setEase(LeanTweenType.easeInSine);
        LeanTween.moveLocalX(m_buttonGroup, -1330, time).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(time);

        time = 0.5f;

        m_numberOrderTextGroup.transform.localPosition = new Vector3(1330, m_numberOrderTextGroup.transform.localPosition.y);
        m_buttonGroup.transform.localPosition = new Vector3(1330, m_buttonGroup.transform.localPosition.y);

        PrepareView();

        LeanTween.moveLocalX(m_numberOrderTextGroup, 0, time).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocalX(m_buttonGroup, 0, time).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(time);

        m_isInWrongAnimation = false;
    }

    IEnumerator PassGameDelay()
    {
        yield return new WaitForSeconds(0.3f);
        AnswerRight();
    }
}

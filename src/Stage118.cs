/*
 * Runs a matchstick puzzle: tapping a match hides it, the reset button shows all matches again,
 * and the submit button checks which matches are hidden. A right answer locks input for good
 * through m_isPassStage; a wrong one locks it through m_isAnswerWrong for half a second while
 * every match is restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Stage118
/// </summary>
public class Stage118 : BaseStage
{
    public GameObject m_matchGroup;

    private bool m_isPassStage;
    private bool m_isAnswerWrong;

    public override void PrepareView()
    {
        m_isPassStage = false;
        m_isAnswerWrong = false;
    }


    public override void ShowExplain()
    {
        base.ShowExplain();
    }

    public void OnPointerDownMatchGroup(BaseEventData baseEventData)
    {
        if (m_isPassStage || m_isAnswerWrong) return;

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        // The pressed object is the match's button; the match itself is the Image on its parent,
        // and hiding it also hides the button.
        GameObject matchButton = pointerEventData.pointerEnter;
        Image match = matchButton.transform.parent.GetComponent<Image>();
        match.gameObject.SetActive(false);
    }

    public void OnPointerDownSubmitBtnImage(BaseEventData baseEventData)
    {
        if (m_isPassStage || m_isAnswerWrong) return;

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        GameObject button = pointerEventData.pointerEnter.transform.parent.gameObject;
        // The press animation starts before the check, so it plays whether the answer is right or
        // wrong.
        StartCoroutine("BtnAnimation", button);
        if (CheckAnswer())
        {
            m_isPassStage = true;
            AnswerRight();
        }
        else
        {
            m_isAnswerWrong = true;
            AnswerWrong();
            // After 0.5 s all matches return and input unlocks; taps in between are ignored by the
            // guard on each handler.
            LeanTween.delayedCall(0.5f, () => { ResetAllMatches(); m_isAnswerWrong = false; });
        }
    }

    public void OnPointerDownResetBtnImage(BaseEventData baseEventData)
    {
        if (m_isPassStage || m_isAnswerWrong) return;

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        GameObject button = pointerEventData.pointerEnter.transform.parent.gameObject;
        StartCoroutine("BtnAnimation", button);
        ResetAllMatches();
    }

    IEnumerator BtnAnimation(GameObject button)
    {
        // Canceling and resetting the scale first lets a quick second press restart from full size
        // instead of stacking tweens.
        LeanTween.cancel(button);
        button.transform.localScale = Vector3.one;
        LeanTween.scale(button, Vector3.one * 0.95f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(button, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutSine);
    }

    private bool CheckAnswer()
    {
        bool isAnswerRight = false;
        int count = 0;
        // Passing true includes inactive children, and only those hidden matches are examined.
        foreach (Image match in m_matchGroup.GetComponentsInChildren<Image>(true))
        {
            if (!match.gameObject.activeSelf)
            {
                // Names are matched by the number they carry. A removed match outside this set fails
                // the answer, so it passes only when exactly these six matches are removed.
                int number = MatchNumber(match.name);
                if (number == 2 || number == 3 || number == 6 || number == 8 || number == 14 || number == 17)
                {
                    count++;
                }
                else
                {
                    return false;
                }
            }
        }
        if (count == 6)
        {
            isAnswerRight = true;
        }
        return isAnswerRight;
    }

    /// <summary>
    /// Joins every digit in the name and parses them as one number: "Match (14)" gives 14, "Match 1
    /// (7)" gives 17, and a name with no digits leaves an empty string that fails to parse and
    /// yields -1, which is outside the answer set.
    /// </summary>
    private static int MatchNumber(string name)
    {
        string digits = string.Empty;
        foreach (char c in name)
        {
            if (char.IsDigit(c)) digits += c;
        }
        int number;
        return int.TryParse(digits, out number) ? number : -1;
    }

    private void ResetAllMatches()
    {
        foreach (Image match in m_matchGroup.GetComponentsInChildren<Image>(true))
        {
            match.gameObject.SetActive(true);
        }
    }
}

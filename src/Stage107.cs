/*
 * The answer is checked when the capsule button is pressed, by comparing the input text with
 * AnswerText case-insensitively. AnswerText is made fully transparent in PrepareView, but it still
 * holds the expected string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage107 : BaseStage
{
    public GameObject ExplainText;
    public InputField InputField;
    public Text AnswerText;

    bool isPassing = false;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        isPassing = false;

        ExplainText.SetActive(false);
        AnswerText.color = new Color(0f, 0f, 0f, 0f);
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();

        ExplainText.SetActive(true);
    }

    public void OnValueChange(string value)
    {
    }

    public void OnPointerDownCapsuleBtnImage(BaseEventData data)
    {
        if (isPassing)
        {
            return;
        }

        if (InputField.text.ToLower() == AnswerText.text.ToLower())
        {
            // Set before AnswerRight, so further presses after a correct answer are ignored.
            isPassing = true;
            AnswerRight(data);
        }
        else
        {
            AnswerWrong(data);
        }
    }
}

/*
 * Passes the stage when the tapped round button's first child shows the text "14" and reports any
 * other tap as wrong. Showing the explanation reveals the explanation text and hides the button
 * group.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage042 : BaseStage
{
    public GameObject ExplainText;
    public GameObject UIGroup;

    public Stage042()
    {
    }

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        ExplainText.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
        ExplainText.SetActive(true);
        UIGroup.SetActive(false);
    }

    public void OnPointerDownRoundBtnImage(UnityEngine.EventSystems.BaseEventData baseEventdata)
    {
        // pointerEnter is the object under the pointer, so the label comes from that object's
        // first child Text.
        string text = ((UnityEngine.EventSystems.PointerEventData)baseEventdata).pointerEnter.transform.GetChild(0).GetComponent<Text>().text;
        if (text == "14")
        {
            AnswerRight();
        }
        else
        {
            AnswerWrong(baseEventdata);
        }
    }
}

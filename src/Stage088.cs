using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A countdown in which each release on the button counts the displayed number down from 3, moving
/// the button group between two positions after each release; reaching zero hides the buttons and
/// passes the stage.
/// </summary>
public class Stage088 : BaseStage {
    public Text m_counterNumberText;
    public GameObject m_buttonGroup;

    bool isPlaying = false;


    int m_answerIndex = 1;
    public override void PrepareView(){
        this.m_answerIndex = 3;
        m_counterNumberText.text = string.Format("{0}", m_answerIndex);
        isPlaying = true;
    }

    public override void StartStage(){
        base.StartStage();
    }
    public void OnButtonPointerUp(BaseEventData eventData){
        if(isPlaying == false){return;}

        int number = int.Parse(m_counterNumberText.text) - 1;
        m_counterNumberText.text = string.Format("{0}", number);
        m_answerIndex -= 1;

        // For example, 3 to 2 is even and moves the group to y = −400, 2 to 1 is odd and moves it
        // back to y = 0, and 1 to 0 passes the stage.
        if (m_answerIndex % 2 == 0)
        {
            m_buttonGroup.transform.localPosition = new Vector3(0, -400);
        }
        else
        {
            m_buttonGroup.transform.localPosition = new Vector3(0, 0);
        }

        if(m_answerIndex == 0){
            m_buttonGroup.SetActive(false);
            isPlaying = false;
            AnswerRight(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
        }
    }
}

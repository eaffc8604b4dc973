using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// A countdown from 13 in which each tap lowers the displayed number but skips 9, while a separate
/// counter needs exactly 13 taps. The thirteenth tap schedules a pass half a second later, and a
/// further tap before then cancels the pass, reports a wrong answer and restarts the stage after
/// 0.5 seconds.
/// </summary>
public class Stage089 : BaseStage {
    public Text m_counterNumberText;
    public Text m_explainText;
    public GameObject m_buttonGroup;


    bool isPlaying = false;
    int m_answerIndex = 1;

    public override void PrepareView(){
        IsShowPassAnimation = true;
        isPlaying = true;
        m_answerIndex = 13;
        m_counterNumberText.text = string.Format("{0}", m_answerIndex);
        
    }

    public override void StartStage(){
        base.StartStage();
    }

    public void OnClickUpButton(BaseEventData eventData){
        if(isPlaying==false){return;}
        int number = int.Parse(m_counterNumberText.text) - 1;
        // Because 9 is skipped, the display reads 12, 11, 10, 8, …, 0 after twelve taps and −1
        // after the thirteenth, which is the tap that brings m_answerIndex to zero.
        if(number == 9){
            m_counterNumberText.text = string.Format("{0}", number - 1);
        }
        else{
            m_counterNumberText.text = string.Format("{0}", number);
        }
        m_answerIndex -= 1;

        if(m_answerIndex == 0){
            StopCoroutine("DelayPass");
            StartCoroutine("DelayPass", GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
        }
        else if(m_answerIndex < 0){
            isPlaying = false;
            StopCoroutine("DelayPass");
            AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
            LeanTween.delayedCall(0.5f, ()=>
            {
                this.PrepareView();
            });
            
        }
    }
    public override void ShowExplain(){
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }
    IEnumerator DelayPass(Vector2 imgPos){
        yield return new WaitForSeconds(0.5f);
        // A fourteenth tap within the half-second delay clears isPlaying, so the pass is withheld
        // even if this coroutine still runs.
        if( isPlaying){
            AnswerRight(imgPos);
        }
    }
}

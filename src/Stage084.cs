/*
 * A drag-and-tap puzzle with three images (owl, book, crystal ball) in which every drag release
 * and every direct tap counts as a wrong answer, and the stage is passed only when ResumeStage
 * runs while the game is still running and no video is being watched. PrepareView captures the
 * images' starting anchored positions once and restores them, together with the owl's scale and
 * hidden explain text, on every call. ShowExplain squashes and then collapses the owl before
 * revealing the explanation text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class Stage084 : BaseStage {
    public Image m_owlImage;
    public Image m_bookImage;
    public Image m_crystalballImage;
    public Text m_explainText;

    /// <summary>
    /// Guards the one-time capture of starting positions, so later PrepareView calls restore the
    /// original layout instead of wherever the images were last dragged.
    /// </summary>
    private bool isInit = false;
    private Vector2 m_owlInitPos;
    private Vector2 m_bookInitPos;
    private Vector2 m_crystalballInitPos;

    private bool isGameRunning = false;
    /// <summary>
    /// Set by ResumeStage when the stage is passed, after which taps on the images no longer report
    /// a wrong answer.
    /// </summary>
    private bool isPassing = false;


    public override void PrepareView(){
        if(isInit == false){
            isInit = true;
            m_owlInitPos = m_owlImage.GetComponent<RectTransform>().anchoredPosition;
            m_bookInitPos = m_bookImage.GetComponent<RectTransform>().anchoredPosition;
            m_crystalballInitPos = m_crystalballImage.GetComponent<RectTransform>().anchoredPosition;
        }

        IsShowPassAnimation = true;
        isGameRunning = true;
        isPassing = false;
        m_explainText.gameObject.SetActive(false);

        m_owlImage.transform.localScale = Vector3.one;
        m_owlImage.GetComponent<RectTransform>().anchoredPosition = m_owlInitPos;
        m_bookImage.GetComponent<RectTransform>().anchoredPosition = m_bookInitPos;
        m_crystalballImage.GetComponent<RectTransform>().anchoredPosition = m_crystalballInitPos;
    }
    public override void StartStage(){
        base.StartStage();
    }

    public void OnPointerDownImage(BaseEventData eventData){
        if(isPassing){return;}
        AnswerWrong(eventData);
    }
    public void OnObjectDrag(BaseEventData eventData){
        PointerEventData mEventData = (PointerEventData)eventData;
        // Drags are ignored once the dragged object is no longer at unit scale, as happens to the
        // owl after the explain animation has squashed it.
        if(mEventData.pointerDrag.GetComponent<RectTransform>().localScale != Vector3.one){return;}
        Vector2 deltaPos = mEventData.delta;
        // The pointer delta in screen pixels is multiplied by 2272 / Screen.height; on a
        // 1136-pixel-tall screen a 10-pixel drag moves the image 20 units.
        mEventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition = new Vector2(mEventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition.x + deltaPos.x * (2272f / Screen.height), mEventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition.y + deltaPos.y * (2272f / Screen.height));
    }
    public void OnObjectPointerUp(BaseEventData eventData){
        PointerEventData mEventData = (PointerEventData)eventData;
        GameObject obj = mEventData.pointerDrag;

        if(obj.name.Contains("Owl")){
            m_owlImage.GetComponent<RectTransform>().anchoredPosition = m_owlInitPos;
        }
        else if(obj.name.Contains("Book")){
            m_bookImage.GetComponent<RectTransform>().anchoredPosition = m_bookInitPos;
        }
        else if(obj.name.Contains("Crystalball")){
            m_crystalballImage.GetComponent<RectTransform>().anchoredPosition = m_crystalballInitPos;
        }
        
        // Each release, whichever image it was, snaps that image home and then counts as a wrong
        // answer.
        AnswerWrong();
    }
    public override void ResumeStage(){
        base.ResumeStage();

        // isGameRunning is cleared first so a second resume cannot report the pass again.
        if(isGameRunning && GM.GameMgr.isWatchingVideo == false){
            isGameRunning = false;
            isPassing = true;
            AnswerRight();
        }
    }
    public override void ShowExplain(){
        base.ShowExplain();
        this.StopCoroutine("ExplainAni");
        this.StartCoroutine("ExplainAni");
    }
    /// <summary>
    /// Three 0.1-second scale steps flatten the owl to 3% height, stretch it to triple width, then
    /// shrink its width to zero; the text appears 0.3 seconds after the last step.
    /// </summary>
    IEnumerator ExplainAni(){
        float time = 0.1f;
        LeanTween.scale(m_owlImage.gameObject, new Vector3(1, 0.03f), time).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.scale(m_owlImage.gameObject, new Vector3(3, 0.03f), time).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(time);
        LeanTween.scale(m_owlImage.gameObject, new Vector3(0, 0.03f), time).setEase(LeanTweenType.easeOutSine); 
        yield return new WaitForSeconds(0.3f);
        m_explainText.gameObject.SetActive(true);

    }
}

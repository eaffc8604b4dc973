/*
 * Lets the player drag a cover off the answer and drag a poker card around. PrepareView stores
 * both start positions. OnDragAnswerText moves the cover, and once it is 100 units from its start
 * it marks the stage passed, fades the cover and its text out over 0.3 s, and reports the answer
 * right 0.5 s later through DelayPass. The card follows the pointer and OnPointerUpPokerCard puts
 * it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Stage027 : BaseStage {
    public Image m_pokerCardImage;
    public Image m_answerCoverImage;
    public Text m_textOnAnswerCoverImageText;
    Vector3 m_originalAnswerCoverImageLocalPosition;
    Vector3 m_originalPokerCardImageLocalPosition;
    bool m_isPassStage = false;
   
    public override void PrepareView()
    {
        m_originalAnswerCoverImageLocalPosition = m_answerCoverImage.transform.localPosition;
        m_originalPokerCardImageLocalPosition = m_pokerCardImage.transform.localPosition;
        m_isPassStage = false;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnDragAnswerText(BaseEventData eventData) {
        // Once the stage is passed, later drags return here, so DelayPass is started only once.
        if(m_isPassStage){
            return;
        }
        PointerEventData data = eventData as PointerEventData;
        RectTransform rectTransform = m_answerCoverImage.GetComponent<RectTransform>();
        var pointerDelta = data.delta;
        // Scales the pixel delta by 2272 over the screen height; on a 1136-pixel-tall screen, a
        // 10-pixel move shifts the cover 20 units.
        rectTransform.anchoredPosition += pointerDelta * (2272f / Screen.height);
        if (Vector3.Distance(m_originalAnswerCoverImageLocalPosition, rectTransform.anchoredPosition) >= 100)
        {
            m_isPassStage = true;
            LeanTween.alpha(m_answerCoverImage.rectTransform, 0, 0.3f).setEase(LeanTweenType.easeOutSine);
            LeanTween.textAlpha(m_textOnAnswerCoverImageText.rectTransform, 0, 0.3f).setEase(LeanTweenType.easeOutSine);
        }
        if (m_isPassStage)
        {
            StopCoroutine("DelayPass");
            StartCoroutine("DelayPass");
        }
    }

    IEnumerator DelayPass()
    {
        yield return new WaitForSeconds(0.5f);
        AnswerRight();
    }

    public void OnDragPokerCard(BaseEventData eventData) {
        PointerEventData data = eventData as PointerEventData;

        RectTransform rectTransform = data.pointerDrag.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = GameHelper.ToCanvasPoint(data.position);
    }

    public void OnPointerUpPokerCard() {
        m_pokerCardImage.transform.localPosition = m_originalPokerCardImageLocalPosition;
    }
}

/*
 * Circles are dragged onto Stage103Panel children of CircleImageGroup. Dropping a circle over an
 * empty panel links the two both ways, moves the circle under BoxImage and runs CheckAnswer. The
 * stage passes when every panel's PutCircleName equals that panel's own object name. If a check
 * fails while every circle has been placed, AnswerWrong runs and then ResetStage. Pressing a
 * placed circle sends it back, and isRestorePosition makes the drag and release of that same press
 * do nothing more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage103 : BaseStage
{
    public GameObject CircleImageGroup;
    public GameObject ExplainText;

    public Stage103Circle[] Circles;
    
    public GameObject BoxImage;
    public GameObject CircleImages;
    public GameObject ExplainGroup;
    public GameObject QuestionText;
    
    /// <summary>
    /// isPassing is also left true after a pass, which keeps input blocked. isCheckAnswer blocks
    /// input during a check and while a wrong answer is pending until ResetStage.
    /// </summary>
    bool isPassing = false;
    bool isCheckAnswer = false;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        isPassing = false;

        QuestionText.SetActive(true);
        ExplainText.SetActive(false);
        ExplainGroup.SetActive(false);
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

        QuestionText.SetActive(false);
        ExplainText.SetActive(true);
        ExplainGroup.SetActive(true);
    }

    public void OnPointerDownItem(BaseEventData eventData)
    {
        var pointerData = (PointerEventData)eventData;
        GameObject target = pointerData.pointerEnter;

        // Forwards the pressed object to StageReaction, whatever it is.
        StageReaction.New(target).OnClick();
    }

    public void OnPointerDownCircleImage(BaseEventData eventData)
    {
        if (isPassing || isCheckAnswer)
        {
            return;
        }

        var pointerData = (PointerEventData)eventData;
        GameObject target = pointerData.pointerEnter;
        var stage103Circle = target.GetComponent<Stage103Circle>();
        // Only a circle that sits on a panel can be lifted; presses on unplaced circles go on to
        // the drag.
        if (stage103Circle == null || stage103Circle.PutPanel == null)
        {
            return;
        }

        // Both links are cleared so that the panel counts as empty and the circle counts as
        // unplaced again.
        var stage103Panel = stage103Circle.PutPanel.GetComponent<Stage103Panel>();
        stage103Panel.PutCircleName = string.Empty;
        stage103Circle.PutPanel = null;
        stage103Circle.isRestorePosition = true;

        stage103Circle.transform.SetParent(CircleImages.transform);
        stage103Circle.GetComponent<RectTransform>().anchoredPosition = stage103Circle.OriginAnchoredPosition;
    }

    public void OnDragCircleImage(BaseEventData eventData)
    {
        if (isPassing || isCheckAnswer)
        {
            return;
        }

        var pointerData = (PointerEventData)eventData;
        GameObject target = pointerData.pointerDrag;
        var stage103Circle = target.GetComponent<Stage103Circle>();
        // A placed circle, or one just sent back by this press, does not follow the pointer.
        if (stage103Circle == null || stage103Circle.PutPanel != null || stage103Circle.isRestorePosition)
        {
            return;
        }

        var circleImageNode = stage103Circle.GetComponent<RectTransform>();
        circleImageNode.anchoredPosition = GameHelper.ToCanvasPoint(pointerData.position);
    }

    public void OnPointerUpCircleImage(BaseEventData eventData)
    {
        if (isPassing || isCheckAnswer)
        {
            return;
        }

        var pointerData = (PointerEventData)eventData;
        GameObject target = pointerData.pointerPress;
        var stage103Circle = target.GetComponent<Stage103Circle>();
        if (stage103Circle == null || stage103Circle.PutPanel != null)
        {
            return;
        }

        var circleImageNode = stage103Circle.GetComponent<RectTransform>();

        foreach (Stage103Panel panelObj in CircleImageGroup.transform.GetComponentsInChildren<Stage103Panel>())
        {
            // The release that ends a sending-back press only clears the flag and does nothing
            // else. This check sits inside the loop, so with no panels the flag would stay set.
            if (stage103Circle.isRestorePosition)
            {
                stage103Circle.isRestorePosition = false;
                return;
            }

            var panelImageNode = panelObj.GetComponent<RectTransform>();

            // A drop counts only on an empty panel whose rectangle contains the release point,
            // checked with Camera.main.
            if (string.IsNullOrEmpty(panelObj.PutCircleName) && RectTransformUtility.RectangleContainsScreenPoint(panelImageNode, pointerData.position, Camera.main))
            {
                panelObj.PutCircleName = stage103Circle.CircleName;

                stage103Circle.PutPanel = panelObj.gameObject;

                circleImageNode.anchoredPosition = panelImageNode.anchoredPosition;
                stage103Circle.transform.SetParent(BoxImage.transform);

                StopCoroutine("CheckAnswer");
                StartCoroutine("CheckAnswer");
                return;
            }
        }

        // No empty panel was under the pointer, so the circle goes back to its original spot.
        circleImageNode.anchoredPosition = circleImageNode.GetComponent<Stage103Circle>().OriginAnchoredPosition;
    }

    private IEnumerator CheckAnswer()
    {
        isCheckAnswer = true;

        isPassing = true;

        // isPassing starts out true and is cleared by any panel that holds the wrong circle or
        // none at all.
        foreach (Stage103Panel panelsObj in CircleImageGroup.transform.GetComponentsInChildren<Stage103Panel>())
        {
            if (panelsObj.PutCircleName != panelsObj.name)
            {
                isPassing = false;
            }
        }

        if (isPassing)
        {
            yield return new WaitForSeconds(0.5f);
            AnswerRight();
        }
        else
        {
            // A circle still unplaced means the answer is not finished yet, so input is opened
            // again and nothing counts as wrong.
            foreach(Stage103Circle circle in Circles)
            {
                if (circle.PutPanel == null)
                {
                    isCheckAnswer = false;
                    yield break;
                }
            }

            if (isCheckAnswer)
            {
                // isCheckAnswer stays true here, so the wrong placement cannot be changed until
                // the ResetStage callback runs.
                AnswerWrong(() =>
                {
                    ResetStage();
                });
            }
        }

        yield return null;
    }

    /// <summary>
    /// Clears every panel's name and every circle's link, then clears isCheckAnswer last to reopen
    /// input.
    /// </summary>
    private void ResetStage()
    {
        foreach (Stage103Panel panelsObj in CircleImageGroup.transform.GetComponentsInChildren<Stage103Panel>())
        {
            panelsObj.PutCircleName = string.Empty;
        }

        /// Circle Move to Original Position(Set 원래의 위치로 이동)
        foreach(Stage103Circle circle in Circles)
        {
            circle.PutPanel = null;

            circle.transform.SetParent(CircleImages.transform);
            circle.GetComponent<RectTransform>().anchoredPosition = circle.OriginAnchoredPosition;
            circle.isRestorePosition = false;
        }

        isCheckAnswer = false;
    }
}

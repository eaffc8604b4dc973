/*
 * Runs a drag-a-match stage. A press enlarges the match and lifts it to the top of the drawing
 * order, dragging makes it follow the pointer on the canvas, and release either drops it onto
 * PassPanel or sends it back. Only a match flagged IsRightMatch can pass, and only when released
 * over PassPanel. isPassing then blocks all input while DelayToPass waits one second before the
 * right answer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class Stage049 : BaseStage
{
    public GameObject PassPanel;
    public GameObject ExplainText;

    private bool isPassing;

    public override void PrepareView()
    {
        isPassing = false;
        IsShowPassAnimation = true;
		StopCoroutine ("DelayToPass");
        ExplainText.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    /// <summary>
    /// Stopping DelayToPass here keeps a pending pass from firing after the stage ends.
    /// </summary>
    public override void EndStage()
    {
        base.EndStage();
        StopCoroutine("DelayToPass");
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
        ExplainText.SetActive(true);
    }

    public void OnPointerDownMatchImage(BaseEventData eventData)
    {
        if (isPassing)
            return;

        PointerEventData pointerEventData = (PointerEventData)eventData;
        RectTransform rectTransform = pointerEventData.pointerEnter.GetComponent<RectTransform>();

        // The grandparent and then the parent move to the last sibling slot, so this match is
        // drawn above the others; 999 is past the end, so each lands last.
        rectTransform.parent.parent.transform.SetSiblingIndex(999);
        rectTransform.parent.transform.SetSiblingIndex(999);

        rectTransform.parent.localScale = new Vector3(1.5f, 1.5f, 1);
    }

    public void OnDragMatchImage(BaseEventData eventData)
    {
        if (isPassing)
            return;

        PointerEventData pointerEventData = (PointerEventData)eventData;
        RectTransform rectTransform = pointerEventData.pointerDrag.GetComponent<RectTransform>();
        Stage049Match stage049Match = rectTransform.GetComponent<Stage049Match>();
        rectTransform.anchoredPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
        // The match is shown upright while dragged; release restores its stored rotation unless it
        // passes.
        rectTransform.localRotation = Quaternion.Euler(Vector3.zero);

        if (stage049Match.IsRightMatch)
        {
            // IsPass is recomputed on every drag frame, so the pointer's last drag position before
            // release decides the drop.
            if (RectTransformUtility.RectangleContainsScreenPoint(PassPanel.GetComponent<RectTransform>(), pointerEventData.position, Camera.main))
            {
                stage049Match.IsPass = true;
            }
            else
            {
                stage049Match.IsPass = false;
            }
        }
    }

    public void OnPointerUpMatchImage(BaseEventData eventData)
    {
        if (isPassing)
            return;

        PointerEventData pointerEventData = (PointerEventData)eventData;
        RectTransform rectTransform = pointerEventData.pointerPress.gameObject.GetComponent<RectTransform>();
        Stage049Match stage049Match = rectTransform.GetComponent<Stage049Match>();

        rectTransform.localScale = Vector3.one;

        if (stage049Match.IsRightMatch)
        {
            LeanTween.cancel(rectTransform.gameObject);
            if (stage049Match.IsPass)
            {
                isPassing = true;
                LeanTween.move(rectTransform, (Vector3)PassPanel.GetComponent<RectTransform>().anchoredPosition, 0.1f);
				StopCoroutine("DelayToPass");
                StartCoroutine("DelayToPass");
            }
            else
            {
                // Moves of 50 pixels or less count as a tap and are not reported as wrong; longer
                // drags that miss are.
                float dis = Vector2.Distance(pointerEventData.pressPosition, pointerEventData.position);
                if (dis > 50)
                {
                    AnswerWrong(eventData);
                }

                LeanTween.move(rectTransform, (Vector3)stage049Match.OriginAnchoredPosition, 0.1f);
                rectTransform.localRotation = stage049Match.OriginLocalRotation;
            }
        }
        else
        {
            float dis = Vector2.Distance(pointerEventData.pressPosition, pointerEventData.position);
            if (dis > 50)
            {
                AnswerWrong(eventData);
            }
            LeanTween.cancel(stage049Match.gameObject);
            LeanTween.move(stage049Match.GetComponent<RectTransform>(), (Vector3)stage049Match.OriginAnchoredPosition, 0.1f);
            rectTransform.localRotation = stage049Match.OriginLocalRotation;
        }
    }
		
	IEnumerator DelayToPass()
    {
        yield return new WaitForSeconds(1f);
        // The view check stops a pass from being reported if the view was hidden during the
        // one-second wait.
        if (m_view.activeSelf)
        {
            AnswerRight();
        }
    }
}

/*
 * A two-finger spread on TouchPanel pushes the two triangles apart horizontally. Once they are far
 * enough apart, they snap to x = ±250 and the panel is turned off. Pressing each triangle then
 * fills its circle image, and AnswerRight runs once both circles are full. A panel release with no
 * spread since the last press counts as wrong. In the editor, any panel release completes the
 * spread at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage098 : BaseStage
{
    public GameObject TouchPanel;

    public GameObject Triangle1Image;
    public GameObject Triangle2Image;

    public GameObject Triangle1ImageUsImage;
    public GameObject Triangle2ImageUsImage;

    /// <summary>
    /// Cached in PrepareView together with the starting anchored positions, which
    /// OnTouchPanelPointerUp restores when a gesture ends early.
    /// </summary>
    private RectTransform Triangle1RectTransform;
    private RectTransform Triangle2RectTransform;

    private Vector2 TrianglePos1;
    private Vector2 TrianglePos2;

    /// <summary>
    /// Increases with every tracked press and is written into that press's event data, so each
    /// tracked touch gets a new id.
    /// </summary>
    int pointerId = 0;

    /// <summary>
    /// The two presses that make up the spread gesture; a third press while both are held is not
    /// tracked.
    /// </summary>
    PointerEventData touchData1 = null;
    PointerEventData touchData2 = null;

    /// <summary>
    /// True once the current gesture has moved past the dead zone. A press clears it, and a release
    /// uses it to tell a tap from a spread.
    /// </summary>
    bool isMove = false;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        Triangle1RectTransform = Triangle1Image.GetComponent<RectTransform>();
        Triangle2RectTransform = Triangle2Image.GetComponent<RectTransform>();

        TrianglePos1 = Triangle1RectTransform.anchoredPosition;
        TrianglePos2 = Triangle2RectTransform.anchoredPosition;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnClickWrongItem(BaseEventData data)
    {
        if (IsGameOver)
        {
            return;
        }

        // A second finger down means a spread is in progress, so touching a wrong item then does
        // not count as a mistake.
        if (Input.touchCount > 1)
        {
            return;
        }

        AnswerWrong(data);
    }

    public void OnClickDownTriangle1Image(BaseEventData data)
    {
        ShowTickTriangle(Triangle1ImageUsImage);
    }

    public void OnClickDownTriangle2Image(BaseEventData data)
    {
        ShowTickTriangle2(Triangle2ImageUsImage);
    }

    /// <summary>
    /// Restarts the fill for triangle 1 only. The two triangles use separate coroutine names so
    /// that restarting one never stops the other's fill.
    /// </summary>
    private void ShowTickTriangle(GameObject TriangleImageUs)
    {
        StopCoroutine("ShowCircleAnimation");
        StartCoroutine("ShowCircleAnimation", TriangleImageUs);
    }

    private void ShowTickTriangle2(GameObject TriangleImageUs)
    {
        StopCoroutine("ShowCircleAnimation2");
        StartCoroutine("ShowCircleAnimation2", TriangleImageUs);
    }

    private IEnumerator ShowCircleAnimation(GameObject TriangleImageUs)
    {
        Image circleImage = TriangleImageUs.GetComponent<Image>();
        // The fill rises by 0.1 per frame, so about ten frames take it from 0 to full. Adding 0.1
        // as a float can overshoot past 1, so the value is clamped before the exact == 1f check
        // below can match.
        while (circleImage.fillAmount < 1f)
        {
            circleImage.fillAmount += 0.1f;
            yield return new WaitForEndOfFrame();
        }
        circleImage.fillAmount = 1f;

        // Whichever fill finishes second sees both at 1 and triggers the pass.
        if (Triangle1ImageUsImage.GetComponent<Image>().fillAmount == 1f && Triangle2ImageUsImage.GetComponent<Image>().fillAmount == 1f)
        {
            yield return new WaitForSeconds(0.2f);
            AnswerRight();
        }
    }

    private IEnumerator ShowCircleAnimation2(GameObject TriangleImageUs)
    {
        Image circleImage = TriangleImageUs.GetComponent<Image>();
        while (circleImage.fillAmount < 1f)
        {
            circleImage.fillAmount += 0.1f;
            yield return new WaitForEndOfFrame();
        }
        circleImage.fillAmount = 1f;

        if (Triangle1ImageUsImage.GetComponent<Image>().fillAmount == 1f && Triangle2ImageUsImage.GetComponent<Image>().fillAmount == 1f)
        {
            yield return new WaitForSeconds(0.2f);
            AnswerRight();
        }
    }

    private void DisableTouchEvents()
    {
        // Turning the panel off stops further gesture events, and clearing both slots drops the
        // tracked presses.
        TouchPanel.SetActive(false);

        touchData1 = null;
        touchData2 = null;
    }

    public void OnTouchPanelPointerDown(BaseEventData data)
    {
        PointerEventData pointerData = (PointerEventData)data;

        // The first two presses fill the slots in order; later presses only clear isMove.
        if (touchData1 == null)
        {
            pointerData.pointerId = ++pointerId;

            touchData1 = pointerData;
        }
        else if (touchData2 == null)
        {
            pointerData.pointerId = ++pointerId;

            touchData2 = pointerData;
        }

        isMove = false;
    }

    public void OnTouchPanelDrag(BaseEventData data)
    {
        if (touchData1 != null && touchData2 != null)
        {
            float dis1 = Vector2.Distance(touchData1.position, touchData1.pressPosition);
            float dis2 = Vector2.Distance(touchData2.position, touchData2.pressPosition);

            // Summed drag of both fingers from where they pressed. The first 20 px are a dead
            // zone, and after that the offset is twice the excess, capped at 250. For example, a
            // sum of 80 gives 120, and a sum of 145 or more reaches 250 and completes the gesture.
            float dis = dis1 + dis2;

            if (dis > 20f)
            {
                float posMargin = (dis - 20f) * 2f;
                if (posMargin > 250f)
                {
                    posMargin = 250f;
                }

                // Only x is driven by the gesture, and each triangle keeps its own starting y.
                Triangle1RectTransform.localPosition = new Vector2(-posMargin, TrianglePos1.y);
                Triangle2RectTransform.localPosition = new Vector2(posMargin, TrianglePos2.y);

                if (posMargin >= 250f)
                {
                    DisableTouchEvents();

                    LeanTween.moveX(Triangle1RectTransform, -250f, 0.3f);
                    LeanTween.moveX(Triangle2RectTransform, 250f, 0.3f);
                }

                isMove = true;
            }
        }
    }

    public void OnTouchPanelPointerUp(BaseEventData data)
    {
        if (Application.isEditor)
        {
            DisableTouchEvents();

            LeanTween.moveX(Triangle1RectTransform, -250f, 0.3f);
            LeanTween.moveX(Triangle2RectTransform, 250f, 0.3f);
            return;
        }

        PointerEventData ED = (PointerEventData)data;

        // Lifting either tracked finger cancels the whole gesture: both slots are cleared and both
        // triangles jump back.
        if (ED == touchData1 || ED == touchData2)
        {
            touchData1 = null;
            touchData2 = null;

            Triangle1RectTransform.anchoredPosition = TrianglePos1;
            Triangle2RectTransform.anchoredPosition = TrianglePos2;

            if (isMove == false)
            {
                AnswerWrong(data);
            }

            isMove = false;
        }
    }
}

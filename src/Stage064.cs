/*
 * Runs a matchstick formula stage that passes only when the submit button is pressed while
 * Input.acceleration.y is at least 0.6. DetectDirection keeps m_isUpsideDown current each frame.
 * Dragging a match moves it, and releasing it counts as wrong and puts the matches back at the
 * positions cached in PrepareView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

//大深海庭園
public class Stage064 : BaseStage
{
    public Text m_explainText;

    public GameObject m_formulaGroup;

    public Image m_submitCapsuleBtnImage;

    private bool m_isUpsideDown;

    private Vector3[] m_matchsPosition;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        m_isUpsideDown = false;

        // Positions are stored by child index, skipping children whose names contain "Touch
        // Panel". Only the first 19 children are read.
        m_matchsPosition = new Vector3[m_formulaGroup.GetComponentsInChildren<Image>().Length];

        for (int i = 0; i < 19; i++)
        {
            if (!m_formulaGroup.transform.GetChild(i).gameObject.name.Contains("Touch Panel"))
            {
                m_matchsPosition[i] = m_formulaGroup.transform.GetChild(i).gameObject.transform.localPosition;
            }
        }
    }

    public override void StartStage()
    {
        base.StartStage();

        StartCoroutine("DetectDirection");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnSubmitPointerDown(BaseEventData baseEventData)
    {
        if (m_isUpsideDown)
        {
            m_submitCapsuleBtnImage.gameObject.SetActive(false);

            AnswerRight();
        }
        else
        {
            AnswerWrong();
        }
    }

    public void OnMatchDrag(BaseEventData baseEventData)
    {
        PointerEventData eventData = (PointerEventData)baseEventData;

        Vector2 eventDataDelta = eventData.delta;

        GameObject targetMatch = eventData.pointerDrag.transform.parent.gameObject;

        // Scales the screen-pixel delta so that a drag the full screen height moves 2272 canvas
        // units. On a 1136-pixel-high screen, a 10-pixel move shifts the match 20 units.
        targetMatch.GetComponent<RectTransform>().anchoredPosition += eventDataDelta * (2272f / Screen.height);
    }

    public void OnMatchPointerUp()
    {
        AnswerWrong();

        for (int i = 0; i < 19; i++)
        {
            if (!m_formulaGroup.transform.GetChild(i).gameObject.name.Contains("Touch Panel"))
            {
                m_formulaGroup.transform.GetChild(i).gameObject.transform.localPosition = m_matchsPosition[i];
            }
        }
    }

    private IEnumerator DetectDirection()
    {
        while (m_view.activeSelf && !IsGameOver)
        {
            if (!GM.GameMgr.IsPausing())
            {
                // There are two thresholds: 0.6 or more sets the flag, and 0.5 or less clears it.
                // Values in between keep the last state, and readings are skipped while the game
                // is paused.
                if (Input.acceleration.y >= 0.6f)
                {
                    m_isUpsideDown = true;
                }
                else if (Input.acceleration.y <= 0.5f)
                {
                    m_isUpsideDown = false;
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }
}

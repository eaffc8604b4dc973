/*
 * Fills m_circleImage once StartPassStageAnimation is called and then calls AnswerRight, while any
 * button release calls AnswerWrong.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage006 : BaseStage
{
    public Image m_circleImage;

    bool m_passGame;

    public override void PrepareView()
    {
        m_passGame = false;
        m_circleImage.fillAmount = 0f;

        // Stopping the coroutine lets a replay start from an empty circle.
        StopCoroutine("PassStageAnimation");
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnButtonDown(Button button)
    {
        button.GetComponentInChildren<Text>().transform.localPosition = new Vector3(button.GetComponentInChildren<Text>().transform.localPosition.x, -40);
    }

    public void OnButtonUp(Button button)
    {
        button.GetComponentInChildren<Text>().transform.localPosition = new Vector3(button.GetComponentInChildren<Text>().transform.localPosition.x, 22);
        AnswerWrong();
    }

    public void StartPassStageAnimation()
    {
        // The flag keeps repeated calls from starting a second fill.
        if (m_passGame)
            return;

        m_passGame = true;
        StartCoroutine("PassStageAnimation");
    }

    IEnumerator PassStageAnimation()
    {
        // For zh-TW the circle is moved to 84, 805 and resized to 188 by 109 before filling.
        if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("zh-TW"))
        {
            m_circleImage.transform.localPosition = new Vector3(84, 805);
            m_circleImage.GetComponent<RectTransform>().sizeDelta = new Vector2(188, 109);
        }
        
        // The fill grows by 0.05 each frame, so it takes about twenty frames to reach full.
        while (m_circleImage.fillAmount < 1)
        {
            m_circleImage.fillAmount += 0.05f;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.2f);

        // pass stage here
        AnswerRight();
    }
}

/*
 * Runs a number-entry stage: plus and minus buttons change a counter, and OK passes only when the
 * entered number equals the player's remaining lives plus five, for lives from 1 to 5. While that
 * happens, RotaItems keeps every child of GameGroup spinning. The explanation text is formatted
 * with the current lives count.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using I2.Loc;
using UnityEngine.UI;

public class Stage110 : BaseStage
{
    public GameObject ExplainGroup;
    public GameObject GameGroup;
    public Text m_numberText;
    public Text ExplainText;

    private bool isPassing;
    private int m_numberCount;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        isPassing = false;
        GameGroup.SetActive(true);
        ExplainGroup.SetActive(false);
    }
    public override void StartStage()
    {
        base.StartStage();
        // Started by name, and it loops while isPassing is false.
        StartCoroutine("RotaItems");
    }
    public override void EndStage()
    {
        base.EndStage();
    }
    public override void ShowExplain()
    {
        base.ShowExplain();
        // The localized template receives GM.GameMgr.Lives as its {0} argument.
        ExplainText.text = string.Format(ScriptLocalization.Get("Stage110_ExplainText"), GM.GameMgr.Lives);
        GameGroup.SetActive(false);
        ExplainGroup.SetActive(true);
    }
    public void OnMinusButton(BaseEventData data)
    {
        // Keeps the counter from going below zero.
        if (m_numberCount == 0)
        {
            return;
        }
        m_numberCount -= 1;
        m_numberText.text = string.Format("{0}", m_numberCount);
    }
    public void OnPlusButton(BaseEventData data)
    {
        m_numberCount += 1;
        m_numberText.text = string.Format("{0}", m_numberCount);
    }
    public void OnOKButton(BaseEventData data)
    {
        var inputNumber = int.Parse(m_numberText.text);
        // Each flag pairs a lives count with the expected answer. For example, with 3 lives only 8
        // passes, and any lives count outside 1 to 5 always fails.
        bool one = (GM.GameMgr.Lives == 5 && inputNumber == 10);
        bool two = (GM.GameMgr.Lives == 4 && inputNumber == 9);
        bool three = (GM.GameMgr.Lives == 3 && inputNumber == 8);
        bool four = (GM.GameMgr.Lives == 2 && inputNumber == 7);
        bool five = (GM.GameMgr.Lives == 1 && inputNumber == 6);
        if (one || two || three || four || five)
        {
            // The 0.2 s delay in both outcomes lets the button press register before the result is
            // shown.
            StartCoroutine("DelayToPass", data);
        }
        else
        {
            StartCoroutine("DelayToFail", data);
        }
    }

    IEnumerator DetectDirection()
    {
        while (!isPassing)
        {
            yield return null;
        }
        yield return null;
    }
    IEnumerator DelayToPass(BaseEventData data)
    {
        yield return new WaitForSeconds(0.2f);

        AnswerRight(data);
    }
    IEnumerator DelayToFail(BaseEventData data)
    {
        yield return new WaitForSeconds(0.2f);
        // The wrong answer is placed at the tap position in canvas space. Its callback clears the
        // counter and its text so the next attempt starts from 0.
        AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)data).position), delegate () 
        {
            m_numberCount = 0;
            m_numberText.text = "0";
        });
    }
    IEnumerator RotaItems()
    {
        while (!isPassing)
        {
            foreach (Transform child in GameGroup.transform)
            {
                //child是你的物体下的子物体全部遍历出来了。  
                LeanTween.rotateAround(child.gameObject, Vector3.back, 360, 10);
            }
            yield return new WaitForSeconds(10);
        }
    }

}

/*
 * Restores every child of m_view to its first recorded position and scale on PrepareView.
 * StartPassStageAnimation, which m_isPass lets run only once per play, hides the buttons, fills
 * m_relationshipImage, shows the explanation and then calls AnswerRight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage082 : BaseStage
{
    public GameObject m_buttonGroup;
    public Image m_relationshipImage;
    public Text m_explainText;

    List<Vector2> initPos;

    private bool isInit = false;
    private bool m_isPass;


    public override void PrepareView()
    {
        StopCoroutine("PassStageAnimation");
        IsShowPassAnimation = true;

        m_relationshipImage.fillAmount = 0.12f;
        m_relationshipImage.gameObject.SetActive(false);
        m_explainText.gameObject.SetActive(false);
        m_buttonGroup.SetActive(true);
        m_isPass = false;

        if (!isInit)
        {
            isInit = true;
            initPos = new List<Vector2>();

            // Positions are captured only on the first call, so later resets return to the
            // starting layout. Restoring by index relies on m_view keeping the same children in
            // the same order.
            foreach (Transform child in m_view.transform)
            {
                initPos.Add(child.GetComponent<RectTransform>().anchoredPosition);
            }
        }

        int count = 0;
        foreach (Transform child in m_view.transform)
        {
            child.GetComponent<RectTransform>().anchoredPosition = initPos[count];
            child.GetComponent<RectTransform>().localScale = child.name.Contains("Question") ? new Vector3(0.95f, 1f, 1f) : Vector3.one;
            count++;
        }
    }

    public override void StartStage()
    {
        base.StartStage();
            
    }

    public void StartPassStageAnimation()
    {
        // This makes repeated taps harmless, and PrepareView clears the flag for the next play.
        if (m_isPass)
            return;

        m_isPass = true;
        StopCoroutine("PassStageAnimation");
        StartCoroutine("PassStageAnimation");
    }

    IEnumerator PassStageAnimation()
    {
        m_buttonGroup.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        m_relationshipImage.gameObject.SetActive(true);
        // The fill rises from 0.12 by 0.02 each frame, so it reaches 1 after about 44 frames.
        while (m_relationshipImage.fillAmount < 1f)
        {
            m_relationshipImage.fillAmount += 0.02f;
            yield return new WaitForEndOfFrame();
        }
        m_explainText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        AnswerRight();
    }
}

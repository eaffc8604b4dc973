/*
 * Runs a quiz stage in which pressing the dot picks one of three answer codes at random, tints the
 * dot to match, and shows the button group and second question. The buttons stay up only while the
 * dot is held and not dragged more than 50 units away, so answering takes a second touch on the
 * button whose name contains the current code. ShowExplain shows the localized text for the code
 * picked last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;


//大深海圖書館
public class Stage066 : BaseStage
{
    public Text m_explainText;

    public Text m_questionText01;

    public Text m_questionText02;

    public GameObject m_buttonGroup;

    public Image m_dotImage;

    public Image m_frameImage;

    private bool m_isPass;

    private bool m_isPressDot;

    private bool m_isOverDistance;

    private string m_currentCorrectAnswer;

    private Vector3 m_dotPointerDownPosition;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        m_isPass = false;

        m_isPressDot = false;

        m_isOverDistance = false;

        m_currentCorrectAnswer = string.Empty;

        m_dotPointerDownPosition = Vector3.zero;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        // If no code has been picked yet, the text is left as it is and only faded in.
        if (m_currentCorrectAnswer.Contains("01"))
        {
            m_explainText.text = ScriptLocalization.Get("Stage066_RedText");
        }
        else if (m_currentCorrectAnswer.Contains("02"))
        {
            m_explainText.text = ScriptLocalization.Get("Stage066_GreenText");
        }
        else if (m_currentCorrectAnswer.Contains("03"))
        {
            m_explainText.text = ScriptLocalization.Get("Stage066_BlueText");
        }

        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnDotPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        m_buttonGroup.SetActive(true);

        m_questionText02.gameObject.SetActive(true);

        // Random.Range on ints returns 0 to 999. So "01" gets 334 values (666 to 999), "02" gets
        // 333 to 665, and "03" gets 0 to 332, close to a third each.
        int randValue = Random.Range(0, 1000);

        if (randValue >= 666)
        {
            m_currentCorrectAnswer = "01";
            m_dotImage.color = OGGameUtil.HexToColor("D63A3A");
        }
        else if (randValue >= 333)
        {
            m_currentCorrectAnswer = "02";
            m_dotImage.color = OGGameUtil.HexToColor("83C037");
        }
        else
        {
            m_currentCorrectAnswer = "03";
            m_dotImage.color = OGGameUtil.HexToColor("1D53DB");
        }

        // This flag stays true from the first press on. The stored position, taken from the
        // pressed element's parent, is the reference point for OnDotDrag.
        m_isPressDot = true;
        PointerEventData eventData = (PointerEventData)baseEventData;
        RectTransform targetRecTrans = eventData.pointerEnter.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();
        m_dotPointerDownPosition = targetRecTrans.anchoredPosition;

    }

    public void OnDotPointerUp(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        m_isOverDistance = false;

        m_buttonGroup.SetActive(false);

        m_questionText02.gameObject.SetActive(false);

        m_dotImage.color = OGGameUtil.HexToColor("FBBC05");

        // Passing true includes inactive children, so buttons hidden by SetDisableButton come back
        // for the next press.
        foreach (Image buttonImage in m_buttonGroup.GetComponentsInChildren<Image>(true))
        {
            buttonImage.gameObject.SetActive(true);
        }
    }

    public void OnDotDrag(BaseEventData baseEventData)
    {
        float overDistance = 50f;
        PointerEventData eventData = (PointerEventData)baseEventData;
        Vector3 currentPointerPosition = GameHelper.ToCanvasPoint(eventData.position);

        // The flag makes this run once per press: past 50 units the buttons and second question
        // hide and the dot goes back to its idle color. OnDotPointerUp clears the flag.
        if (Vector3.Distance(currentPointerPosition, m_dotPointerDownPosition) > overDistance && !m_isOverDistance)
        {
            m_isOverDistance = true;
            m_buttonGroup.SetActive(false);
            m_questionText02.gameObject.SetActive(false);
            m_dotImage.color = OGGameUtil.HexToColor("FBBC05");
        }
    }

    public void OnButtonPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        PointerEventData eventData = (PointerEventData)baseEventData;
        RectTransform targetRecTrans = eventData.pointerEnter.GetComponent<RectTransform>();
        if (m_isPressDot)
        {
            if (targetRecTrans.name.Contains(m_currentCorrectAnswer))
            {
                m_isPass = true;
                AnswerRight();
            }
            else
            {
                AnswerWrong();
            }
            // The button group is narrowed after both right and wrong presses.
            SetDisableButton(targetRecTrans);
        }
    }

    public void OnMissTouchPanelPointerDown(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        // The frame shows only while a press on the miss panel is held.
        m_frameImage.gameObject.SetActive(true);
    }

    public void OnMissTouchPanelPointerUp(BaseEventData baseEventData)
    {
        if (m_isPass)
        {
            return;
        }

        m_frameImage.gameObject.SetActive(false);
    }

    private void SetDisableButton(RectTransform button)
    {
        foreach (Image buttonImage in m_buttonGroup.GetComponentsInChildren<Image>())
        {
            // Images are matched by name containment, so every image whose name contains the
            // pressed button's name stays active.
            if (!buttonImage.name.Contains(button.name))
            {
                buttonImage.gameObject.SetActive(false);
            }
        }
    }
}

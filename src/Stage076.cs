/*
 * Runs a number-entry puzzle stage. The Plus and Minus buttons move a counter between 0 and 100,
 * and holding a button down starts a coroutine that keeps stepping the counter and speeds up the
 * longer it is held. OK checks the counter against 13, and a match locks all further input.
 * ShowExplain hides the puzzle rows, reveals the solved layout and fades in the explanation text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stage076 : BaseStage
{
    public Text m_currentNumberText;
    public Text m_explainText;
    public Image m_quizAImage;
    public Image m_quizBImage;
    public Image m_quizCImage;
    public Image m_quizAnswerImage;
    public Image m_quizAnswerBGImage;
    public Text m_quizAnswerText;
    public GameObject m_line1Group;
    public GameObject m_line2Group;
    public GameObject m_line3Group;
    public GameObject m_line4Group;
    public GameObject m_operationGroup;

    /// <summary>
    /// Counter shown in m_currentNumberText; every change keeps it within 0 to 100.
    /// </summary>
    int m_currentNumber;

    /// <summary>
    /// Set once the answer is right; both button handlers then ignore all input.
    /// </summary>
    bool m_stagePass;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_stagePass = false;
        m_currentNumber = 0;
        m_currentNumberText.text = string.Format("{0}", m_currentNumber);
        // Explanation text starts fully transparent so ExplainAnimation can fade it in later.
        m_explainText.color = new Color(m_explainText.color.r, m_explainText.color.g, m_explainText.color.b, 0);
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnButtonDown(Image button)
    {
        if (m_stagePass)
            return;

        if (button.name.Contains("Minus"))
        {
            // A single press at 0 does nothing and starts no auto-repeat coroutine.
            if (m_currentNumber > 0)
            {
                m_currentNumber--;
                m_currentNumberText.text = string.Format("{0}", m_currentNumber);
                // Stopping by name before starting keeps repeated presses from running several
                // repeat loops at once.
                StopCoroutine("MinusButtonContinuous");
                StartCoroutine("MinusButtonContinuous");
            }
        }
        else if (button.name.Contains("Plus"))
        {
            if (m_currentNumber < 100)
            {
                m_currentNumber++;
                m_currentNumberText.text = string.Format("{0}", m_currentNumber);
                StopCoroutine("PlusButtonContinuous");
                StartCoroutine("PlusButtonContinuous");
            }
        }
        else if (button.name.Contains("OK"))
        {
            // Only the exact value 13 passes; any other value calls AnswerWrong and input stays
            // open.
            if (m_currentNumber == 13)
            {
                m_stagePass = true;
                AnswerRight();
            }
            else
            {
                AnswerWrong();
            }
        }
    }

    /// <summary>
    /// Releasing a button ends its hold-to-repeat loop, so the counter stops where the release
    /// happened.
    /// </summary>
    public void OnButtonUp(Image button)
    {
        if (m_stagePass)
            return;

        if (button.name.Contains("Minus"))
        {
            StopCoroutine("MinusButtonContinuous");
        }
        else if (button.name.Contains("Plus"))
        {
            StopCoroutine("PlusButtonContinuous");
        }
    }

    private IEnumerator PlusButtonContinuous()
    {
        float delayTime = 0.3f;
        int speedUpCount = 0;

        // The first wait means a quick tap changes the counter only once, through OnButtonDown,
        // and the loop adds steps only if the button is still held after 0.3 s.
        yield return new WaitForSeconds(delayTime);
        while (true)
        {
            if (m_currentNumber < 100)
            {
                m_currentNumber++;
                speedUpCount++;
                m_currentNumberText.GetComponent<Text>().text = m_currentNumber.ToString();
                yield return new WaitForSeconds(delayTime);
                // The delay halves after every fifth step: 0.3 s, then 0.15 s after step 5, 0.075
                // s after step 10 and 0.0375 s after step 15. It stops there because 0.0375 is not
                // greater than the limit.
                if (speedUpCount % 5 == 0 && delayTime > 0.3f * 0.5f * 0.5f * 0.5f)
                {
                    delayTime *= 0.5f;
                }
            }
            else
            {
                break;
            }
        }
    }
    private IEnumerator MinusButtonContinuous()
    {
        float delayTime = 0.3f;
        int speedUpCount = 0;

        yield return new WaitForSeconds(delayTime);
        while (true)
        {
            if (m_currentNumber > 0)
            {
                m_currentNumber--;
                speedUpCount++;
                m_currentNumberText.GetComponent<Text>().text = m_currentNumber.ToString();
                yield return new WaitForSeconds(delayTime);
                // Same speed-up schedule as the Plus loop, counting down until the value reaches
                // 0.
                if (speedUpCount % 5 == 0 && delayTime > 0.3f * 0.5f * 0.5f * 0.5f)
                {
                    delayTime *= 0.5f;
                }
            }
            else
            {
                break;
            }
        }
    }

    public override void ShowExplain()
    {
        // Restarting by name replays the reveal from the start if ShowExplain is called again.
        StopCoroutine("ExplainAnimation");
        StartCoroutine("ExplainAnimation");
    }

    private IEnumerator ExplainAnimation()
    {
        m_line1Group.SetActive(false);
        m_line4Group.SetActive(false);
        m_operationGroup.SetActive(true);

        // Passing true to GetComponentsInChildren also finds inactive children, so every image in
        // these rows is hidden.
        foreach (Image animal in m_line2Group.GetComponentsInChildren<Image>(true))
        {
            animal.gameObject.SetActive(false);
        }
        foreach (Image stem in m_line3Group.GetComponentsInChildren<Image>(true))
        {
            stem.gameObject.SetActive(false);
        }

        m_quizAImage.gameObject.SetActive(true);
        m_quizBImage.gameObject.SetActive(true);
        m_quizCImage.gameObject.SetActive(true);
        m_quizAnswerImage.gameObject.SetActive(true);
        m_quizAnswerImage.color = OGGameUtil.HexToColor("FAB500");
        m_quizAnswerBGImage.gameObject.SetActive(true);
        m_quizAnswerBGImage.color = OGGameUtil.HexToColor("FAB500");
        // Keeps the FAB500 hue but lowers the alpha so the background reads as a faded tint behind
        // the answer.
        m_quizAnswerBGImage.color = new Color(m_quizAnswerBGImage.color.r, m_quizAnswerBGImage.color.g, m_quizAnswerBGImage.color.b, 0.39215686f);
        m_quizAnswerText.color = OGGameUtil.HexToColor("FAB500");
        m_quizAnswerText.text = "13";

        yield return new WaitForSeconds(0.3f);
        // The text alpha goes from the 0 set in PrepareView to 1 over 0.5 s.
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
    }
}

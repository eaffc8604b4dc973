/*
 * Resets a multiple-choice stage to hidden or transparent, then on StartStage runs PantsAnimation:
 * it flips through eight briefs frames, fades in the question and the buttons, slides in the tap
 * hint and bobs the button group without end. Tapping the answer button or either wrong button
 * stops that coroutine by name and cancels the button-group tweens before calling AnswerRight or
 * AnswerWrong.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage081 : BaseStage
{
    public Transform m_explainGroup;

    public Button m_answerButton;
    public Button m_wrong1Button;
    public Button m_wrong2Button;
    public Text m_questionText;
    public Text m_tapAnswerText;
    public GameObject m_buttonGroup;

    public GameObject m_briefsGroup;

    public Image m_briefs1Image;
    public Image m_briefs2Image;
    public Image m_briefs3Image;
    public Image m_briefs4Image;
    public Image m_briefs5Image;
    public Image m_briefs6Image;
    public Image m_briefs7Image;
    public Image m_briefs8Image;


    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        foreach (Image image in m_explainGroup.GetComponentsInChildren<Image>(true))
            image.gameObject.SetActive(false);

        m_questionText.color = new Color(m_questionText.color.r, m_questionText.color.g, m_questionText.color.b, 0f);

        // This includes inactive images, so a wrong button hidden by an earlier tap is switched
        // back on here, and each button image and its child Text start fully transparent.
        foreach (Image image in m_buttonGroup.GetComponentsInChildren<Image>(true))
        {
            image.gameObject.SetActive(true);
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
            image.GetComponentInChildren<Text>().color = new Color(image.GetComponentInChildren<Text>().color.r, image.GetComponentInChildren<Text>().color.g, image.GetComponentInChildren<Text>().color.b, 0f);
        }

        // The group stays inactive until the question has faded in, and the later fades start from
        // the zero alpha set above.
        m_buttonGroup.SetActive(false);

        m_tapAnswerText.color = new Color(m_tapAnswerText.color.r, m_tapAnswerText.color.g, m_tapAnswerText.color.b, 0f);
        // This is the start of the hint slide: PantsAnimation raises the hint to -350 and lets it
        // settle at -387.
        m_tapAnswerText.transform.localPosition = new Vector3(0f, -400f);
        foreach (Image image in m_briefsGroup.GetComponentsInChildren<Image>(true))
            image.gameObject.SetActive(false);

        m_briefs1Image.gameObject.SetActive(true);
        
        m_answerButton.interactable = true;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("PantsAnimation");
        StartCoroutine("PantsAnimation");
    }

    public void PassGameButtonChange()
    {
        m_answerButton.interactable = false;
        StopCoroutine("PantsAnimation");
        // This cancels the bob tweens aimed at m_buttonGroup. Stopping the coroutine alone would
        // leave a move that is already running to finish.
        LeanTween.cancel(m_buttonGroup);
        AnswerRight();
    }

    public void OnPointerDownDisappearsAButton(BaseEventData eventData)
    {
        // Only the tapped wrong button is hidden, and PrepareView turns it back on.
        m_wrong1Button.gameObject.SetActive(false);
        StopCoroutine("PantsAnimation");
        LeanTween.cancel(m_buttonGroup);
        AnswerWrong(eventData);
    }

    public void OnPointerDownDisappearsBButton(BaseEventData eventData)
    {
        m_wrong2Button.gameObject.SetActive(false);
        StopCoroutine("PantsAnimation");
        LeanTween.cancel(m_buttonGroup);
        AnswerWrong(eventData);
    }

    /// <summary>
    /// The briefs frames take 0.9 s in total: frame 6 is held 0.2 s and the others 0.1 s. The
    /// question then fades over 0.5 s, the buttons over 0.5 s and the hint over 0.5 s. The loop at
    /// the end never exits, so the coroutine has to be stopped by name.
    /// </summary>
    IEnumerator PantsAnimation()
    {
        float timeInterval = 0.5f;
        float briefsAnimationTime = 0.1f;

        yield return new WaitForSeconds(briefsAnimationTime);
        m_briefs1Image.gameObject.SetActive(false);
        m_briefs2Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(briefsAnimationTime);
        m_briefs2Image.gameObject.SetActive(false);
        m_briefs3Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(briefsAnimationTime);
        m_briefs3Image.gameObject.SetActive(false);
        m_briefs4Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(briefsAnimationTime);
        m_briefs4Image.gameObject.SetActive(false);
        m_briefs5Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(briefsAnimationTime);
        m_briefs5Image.gameObject.SetActive(false);
        m_briefs6Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(briefsAnimationTime + 0.1f);
        m_briefs6Image.gameObject.SetActive(false);
        m_briefs7Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(briefsAnimationTime);
        m_briefs7Image.gameObject.SetActive(false);
        m_briefs8Image.gameObject.SetActive(true);
        yield return new WaitForSeconds(briefsAnimationTime);

        LeanTween.textAlpha(m_questionText.GetComponent<RectTransform>(), 1f, timeInterval).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(timeInterval);
        m_buttonGroup.SetActive(true);
        // No includeInactive flag is needed because the group was just activated. Each image and
        // its child text fade from 0 to 1 together.
        foreach (Image image in m_buttonGroup.GetComponentsInChildren<Image>())
        {
            LeanTween.alpha(image.GetComponent<RectTransform>(), 1f, timeInterval).setEase(LeanTweenType.easeOutSine);
            LeanTween.textAlpha(image.GetComponentInChildren<Text>().GetComponent<RectTransform>(), 1f, timeInterval).setEase(LeanTweenType.easeOutSine);
        }
        yield return new WaitForSeconds(timeInterval);

        // The hint overshoots from -400 to -350 in 0.3 s while fading in, then drops back to -387
        // after 0.4 s, which makes a small bounce.
        LeanTween.moveLocalY(m_tapAnswerText.gameObject, -350f, 0.3f).setEase(LeanTweenType.easeInSine);
        LeanTween.textAlpha(m_tapAnswerText.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.4f);
        LeanTween.moveLocalY(m_tapAnswerText.gameObject, -387f, 0.1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);

        //button animation
        while (true)
        {
            // Each move reads the current y. From y 0 the group dips to -15, the next move reads
            // -15 and returns to 0, then it waits 3 s, so one bob happens every 3.1 s.
            LeanTween.moveLocalY(m_buttonGroup.gameObject, m_buttonGroup.transform.localPosition.y - 15f, 0.1f).setEase(LeanTweenType.easeInSine);
            yield return new WaitForSeconds(0.1f);
            LeanTween.moveLocalY(m_buttonGroup.gameObject, m_buttonGroup.transform.localPosition.y + 15f, 0.1f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(3f);
        }
    }

    public override void ShowExplain()
    {
        StopCoroutine("ExplainAni");
        StartCoroutine("ExplainAni");
    }

    /// <summary>
    /// After 0.3 s the explain images appear one by one, 0.4 s apart, in hierarchy order;
    /// includeInactive finds the ones PrepareView hid.
    /// </summary>
    IEnumerator ExplainAni()
    {
        float time = 0.4f;
        yield return new WaitForSeconds(0.3f);
        foreach (Image explain in m_explainGroup.GetComponentsInChildren<Image>(true))
        {
            explain.gameObject.SetActive(true);
            yield return new WaitForSeconds(time);
        }
    }
}

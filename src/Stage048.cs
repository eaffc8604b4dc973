/*
 * Runs a keypad stage whose answer is "51181". Key taps build a string in InputText, Enter
 * compares it, and a wrong entry clears only the typed text one second later. Showing the
 * explanation swaps the match images and plays a two-part hand animation that turns and moves two
 * highlighted panels in turn. PrepareView here resets only the pass flag and the pass-animation
 * switch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class Stage048 : BaseStage
{
    public GameObject InputText;
    public GameObject Match508Image;
    public GameObject Match5118Image;
    public GameObject Yellow1Panel;
    public GameObject Yellow1HandImage;
    public GameObject Yellow2Panel;
    public GameObject Yellow2HandImage;
    public Sprite HandSprite;
    public Sprite HandPressSprite;


    private const string Answer = "51181";
    private bool isStagePass;

    public override void PrepareView()
    {
        isStagePass = false;
        IsShowPassAnimation = true;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
        Match508Image.SetActive(false);
        Match5118Image.SetActive(true);
        Yellow1Panel.SetActive(true);
        Yellow2Panel.SetActive(true);
        StopCoroutine("SolutionAnimation");
        StartCoroutine("SolutionAnimation");
    }

    /// <summary>
    /// Each half works the same way. The hand appears and presses after 0.3 s while its panel turns
    /// orange. The panel then moves and rotates -90 degrees over 0.3 s, and 0.6 s later the hand
    /// releases and the tint clears. The whole sequence takes about 3 seconds.
    /// </summary>
    IEnumerator SolutionAnimation()
    {
        Yellow1HandImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        Yellow1HandImage.GetComponent<Image>().sprite = HandPressSprite;
        Yellow1Panel.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
        yield return new WaitForSeconds(0.3f);
        RectTransform yellow1PanelRectTransform = Yellow1Panel.GetComponent<RectTransform>();
        LeanTween.move(yellow1PanelRectTransform ,new Vector3(520f, 436f),0.3f);
        LeanTween.rotate(yellow1PanelRectTransform, -90, 0.3f);
        // The hand's rotation tweens to 0 during the panel's turn, so the hand ends level while
        // its panel ends turned.
        LeanTween.rotate(Yellow1HandImage.GetComponent<RectTransform>(), 0, 0.3f);
        yield return new WaitForSeconds(0.6f);
        Yellow1HandImage.GetComponent<Image>().sprite = HandSprite;
        Yellow1Panel.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        yield return new WaitForSeconds(0.3f);
        Yellow1HandImage.SetActive(false);
        Yellow2HandImage.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        Yellow2HandImage.GetComponent<Image>().sprite = HandPressSprite;
        Yellow2Panel.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
        yield return new WaitForSeconds(0.3f);
        RectTransform yellow2PanelRectTransform = Yellow2Panel.GetComponent<RectTransform>();
        // The second panel goes to the same x as the first, 520, but lower, at y 197.
        LeanTween.move(yellow2PanelRectTransform, new Vector3(520f, 197f), 0.3f);
        LeanTween.rotate(yellow2PanelRectTransform, -90, 0.3f);
        LeanTween.rotate(Yellow2HandImage.GetComponent<RectTransform>(), 0, 0.3f);
        yield return new WaitForSeconds(0.6f);
        Yellow2HandImage.GetComponent<Image>().sprite = HandSprite;
        Yellow2Panel.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        yield return new WaitForSeconds(0.3f);
        Yellow2HandImage.gameObject.SetActive(false);
    }

    public void OnPointerDownKeyboardImage(BaseEventData eventData)
    {
        // Once the right answer is entered, further key taps are ignored.
        if (isStagePass)
            return;

        PointerEventData pointerEventData = (PointerEventData)eventData;
        GameObject keyboardObj = pointerEventData.pointerEnter;

        if (keyboardObj.name == "Enter Panel")
        {
            if (InputText.GetComponent<Text>().text == Answer)
            {
                isStagePass = true;
                AnswerRight();
                return;
            }
            else
            {
                AnswerWrong();

                // Restarting the clear coroutine means several quick wrong entries give one clear,
                // one second after the latest one.
                StopCoroutine("DelayToReset");

                StartCoroutine("DelayToReset", 1f);
            }
        }
        else
        {
            string str = InputText.GetComponent<Text>().text;

            if (keyboardObj.name == "Delete Panel")
            {
                // Delete on an empty field does nothing, so Substring never gets a negative
                // length.
                if (str.Length > 0)
                {
                    InputText.GetComponent<Text>().text = str.Substring(0, str.Length - 1);
                }
                return;
            }

            InputText.GetComponent<Text>().text = str + keyboardObj.GetComponent<Stage048Number>().Number;

            // Example: if "5118" fits and one more digit makes the preferred width exceed the rect
            // width, the text goes back to "5118" and the digit is dropped.
            if (InputText.GetComponent<Text>().preferredWidth > InputText.GetComponent<RectTransform>().rect.width)
            {
                InputText.GetComponent<Text>().text = str;
                return;
            }
        }
    }

    IEnumerator DelayToReset(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // Only the typed text is cleared; the view itself is not reset here.
        InputText.GetComponent<Text>().text = string.Empty;
    }
}

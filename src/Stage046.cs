/*
 * Runs a keypad stage whose answer is "909". Key taps build a string in InputText, Enter compares
 * it, and a wrong entry resets the whole view one second later through PrepareView. Showing the
 * explanation swaps the match images and plays a hand animation that drags a highlighted panel.
 * PrepareView undoes each change that animation makes, so the explanation can play again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class Stage046 : BaseStage
{
    public GameObject InputText;
    public GameObject Match508Image;
    public GameObject Match509Image;
    public GameObject MatchBgPanel;
    public GameObject HandImage;
    public Sprite Solution009HandSprite;
    public Sprite Solution009HandPressSprite;

    private const string Answer = "909";
    private bool isStagePass;
    
    public override void PrepareView()
    {
        isStagePass = false;

        InputText.GetComponent<Text>().text = string.Empty;
        IsShowPassAnimation = true;
        // The solution coroutine and the panel's tween are stopped before the colour, start
        // position and hand sprite are restored; otherwise a late step could move or tint the
        // panel after the reset.
        StopCoroutine("SolutionAnimation");
        LeanTween.cancel(MatchBgPanel);
        Match508Image.SetActive(true);
        Match509Image.SetActive(false);
        MatchBgPanel.SetActive(false);
        HandImage.gameObject.SetActive(false);
        HandImage.GetComponent<Image>().sprite = Solution009HandSprite;
        MatchBgPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        MatchBgPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(199.7f, 208.4f);
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
        Match508Image.SetActive(false);
        Match509Image.SetActive(true);
        MatchBgPanel.SetActive(true);
        HandImage.gameObject.SetActive(true);
        StopCoroutine("SolutionAnimation");
        StartCoroutine("SolutionAnimation");
    }

    /// <summary>
    /// Timeline: after a 0.3 s wait the hand presses and the panel turns orange. 0.3 s later the
    /// panel tweens to (-200, 448) over 0.3 s. After 0.6 s the hand releases and the tint clears,
    /// and 0.3 s later the hand is hidden.
    /// </summary>
    IEnumerator SolutionAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        HandImage.GetComponent<Image>().sprite = Solution009HandPressSprite;
        MatchBgPanel.GetComponent<Image>().color = new Color32(255, 182, 7, 255);
        yield return new WaitForSeconds(0.3f);
        LeanTween.move(MatchBgPanel.GetComponent<RectTransform>(), new Vector3(-200f, 448f), 0.3f);
        yield return new WaitForSeconds(0.6f);
        HandImage.GetComponent<Image>().sprite = Solution009HandSprite;
        MatchBgPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        yield return new WaitForSeconds(0.3f);
        HandImage.gameObject.SetActive(false);
        yield return null;
    }

    public void OnPointerDownKeyboardImage(BaseEventData eventData)
    {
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

                // Restarting the reset coroutine means several quick wrong entries lead to a
                // single reset, one second after the latest one.
                StopCoroutine("DelayToReset");

                StartCoroutine("DelayToReset", 1f);
            }
        }
        else
        {
            string str = InputText.GetComponent<Text>().text;

            if (keyboardObj.name == "Delete Panel")
            {
                if (str.Length > 0)
                {
                    InputText.GetComponent<Text>().text = str.Substring(0, str.Length - 1);
                }
                return;
            }

            // The digit comes from the key's Stage046Number component. If the longer text's
            // preferred width no longer fits the field, the old text is put back, so input stops
            // growing at the field's edge.
            InputText.GetComponent<Text>().text = str + keyboardObj.GetComponent<Stage046Number>().Number;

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
        PrepareView();
    }
}

/*
 * Timed button sequence: the player must press green three times, then yellow four times. The
 * fourth yellow press greys the yellow button for 2 s, and a yellow press after that is right and
 * stops the clock. Any other press is wrong and locks input until PrepareView runs 0.5 s later to
 * reset counters, sprites and the sequence. Each press lights the pressed button and increments
 * its counter, and Update shows the elapsed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Stage032 : BaseStage {
    public GameObject YellowButton;
    public Sprite YellowButtonSprite;
    public Sprite YellowButtonPressSprite;
    public Sprite GrayButtonSprite;
    public Sprite GrayPressButtonSprite;
    public Text TimeText1;
    public Text TimeText2;

    /// <summary>
    /// Step in the sequence: 1 to 3 expect Green Button, 4 to 7 Yellow Button, and 8 a yellow press
    /// once CanAnswer is set.
    /// </summary>
    private int AnswerIndex = 1;
    bool CanAnswer;
    bool isPlaying;
    bool Counting = true;
    float startTime;
    public override void PrepareView()
    {

        // Resets the counter of each green or yellow button, found at child 0 then its child 0, to
        // 0.
        for(int i = 0; i < m_view.transform.childCount; i++)
        {
            GameObject button = m_view.transform.GetChild(i).gameObject;
            if(button.name.Contains("Green Button") || button.name.Contains("Yellow Button"))
            {
                button.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "0";
            }
        }
        StopCoroutine("ChangeYellowButton");
        Counting = true;
        SpriteState ss = new SpriteState();
        YellowButton.GetComponent<Image>().sprite = YellowButtonSprite;
        ss.pressedSprite = YellowButtonPressSprite;
        YellowButton.GetComponent<Button>().spriteState = ss;
        CanAnswer = false;
        AnswerIndex = 1;
        isPlaying = true;
        
        System.TimeSpan time = System.TimeSpan.FromSeconds(0);
        TimeText1.text = string.Format("{0:D2}", time.Seconds);
        TimeText2.text = string.Format("{0:D2}", time.Milliseconds);
        
    }
    public override void StartStage()
    {
        base.StartStage();
        // Only StartStage sets the start time; wrong answers rerun PrepareView, so the clock keeps
        // running across resets.
        startTime = Time.time;
    }

    public void Update()
    {
        if(m_view.activeSelf && !IsGameOver)
        {
            if(Counting)
            {
                // Seconds use the TimeSpan Seconds part; milliseconds print as three digits with
                // the last dropped, so 12.345 s shows 12 and 34.
                System.TimeSpan time = System.TimeSpan.FromSeconds(Time.time - startTime);
                TimeText1.text = string.Format("{0:D2}", time.Seconds);
                TimeText2.text = string.Format("{0:D3}", time.Milliseconds).Substring(0,3);
                TimeText2.text = TimeText2.text.Substring(0,TimeText2.text.Length - 1);
            }
        }
    }
    public void OnClickUpButton(BaseEventData eventData)
    {

        if (!isPlaying)
            return;
        PointerEventData data = eventData as PointerEventData;
        GameObject button = data.pointerPress;
        // The pressed button's first child is its light, and that child's first child holds its
        // counter.
        Transform buttonLight = button.transform.GetChild(0);
        buttonLight.gameObject.SetActive(true);
        Text counter = buttonLight.GetChild(0).GetComponent<Text>();
        int number = int.Parse(counter.text) + 1;
        counter.text = string.Format("{0:D}", number);
        

        if (AnswerIndex == 1 || AnswerIndex == 2 || AnswerIndex == 3)
        {
            if (button.name == "Green Button")
                AnswerIndex++;
            else
            {
                isPlaying = false;
                AnswerWrong(GameHelper.ToCanvasPoint(data.position));
                // A wrong press locks input, then PrepareView resets everything 0.5 s later.
                LeanTween.delayedCall(0.5f, ()=>PrepareView());
            }
        }
        else if (AnswerIndex == 4 || AnswerIndex == 5 || AnswerIndex == 6 || AnswerIndex == 7)
        {
            if (button.name == "Yellow Button")
            {
                AnswerIndex++;
                // The fourth yellow press starts the 2 s grey spell; a press during it fails
                // because CanAnswer is still false.
                if (AnswerIndex == 8)
                {
                    StopCoroutine("ChangeYellowButton");
                    StartCoroutine("ChangeYellowButton");
                }
            }
            else
            {
                isPlaying = false;
                AnswerWrong(GameHelper.ToCanvasPoint(data.position));
                LeanTween.delayedCall(0.5f, ()=>PrepareView());
            }
        }
        else if(AnswerIndex == 8)
        {
            if (button.name == "Yellow Button" && CanAnswer)
            {
                isPlaying = false;
                AnswerRight(GameHelper.ToCanvasPoint(data.position));
                Counting = false;
            }
            else
            {
                isPlaying = false;
                AnswerWrong(GameHelper.ToCanvasPoint(data.position));
                LeanTween.delayedCall(0.5f, ()=>PrepareView());
            }
        }
    }



    IEnumerator ChangeYellowButton()
    {
        SpriteState ss = new SpriteState();
        YellowButton.GetComponent<Image>().sprite = GrayButtonSprite;
        ss.pressedSprite = GrayPressButtonSprite;
        YellowButton.GetComponent<Button>().spriteState = ss;
        yield return new WaitForSeconds(2f);
        YellowButton.GetComponent<Image>().sprite = YellowButtonSprite;
        ss.pressedSprite = YellowButtonPressSprite;
        YellowButton.GetComponent<Button>().spriteState = ss;
        CanAnswer = true;
    }
}

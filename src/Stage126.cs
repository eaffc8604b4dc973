/*
 * Runs a dice stage. Shaking the device past an acceleration threshold rerolls two dice images in
 * a fixed three-step cycle, and every third shake shows two sixes. Holding a die whose parent
 * sprite matches the compared name for one second shows a Copy menu; once Copy is pressed, holding
 * the touch panel for a second shows Paste, which places a copy die at the finger. The done button
 * passes only if Paste was pressed while both dice show six. m_isAnimation is a shared lock
 * between the shake loop and option presses, and m_fingerPosition carries the latest press into
 * CountdownTimer and paste placement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class Stage126 : BaseStage
{
    public GameObject m_optionsGroup;
    public Image m_copyDiceImage;
    public Image m_rightDiceImage;
    public Image m_leftDiceImage;

    public Image m_copyButtonPressImage;
    public Image m_pasteButtonPressImage;

    public Sprite m_dice5PointSprite;
    public Sprite m_dice6PointSprite;

    /// <summary>
    /// Tells CountdownTimer which menu to offer: a hold on a die offers Copy, and a hold on the
    /// panel offers Paste.
    /// </summary>
    private enum CountdownType
    {
        None,
        FromDices,
        FromOther
    }

    /// <summary>
    /// Set only on a correct answer; after that each input handler returns early.
    /// </summary>
    private bool m_isPass = false;
    /// <summary>
    /// Shared lock, true while the dice roll or an option press animates; it blocks shake detection
    /// and option presses.
    /// </summary>
    private bool m_isAnimation = false;
    private bool m_isTwoDicesAreSix = false;
    /// <summary>
    /// Set when a one-second hold completes; the next press hides any open menu and clears it.
    /// </summary>
    private bool m_isPressOverTime = false;
    private bool m_canTouch;
    private bool m_isCopyButtonPress = false;
    private bool m_isPasteButtonPress = false;
    /// <summary>
    /// Threshold compared with Input.acceleration.magnitude, which is in g; a device at rest reads
    /// about 1.
    /// </summary>
    private float m_maxMagnitude;
    /// <summary>
    /// The count modulo 3 picks the faces: 1 gives a left six and right five, 2 gives a left five
    /// and right six, 3 gives both sixes, and then the cycle repeats.
    /// </summary>
    private int m_shakeCount = 0;
    /// <summary>
    /// Canvas position of the latest press, used to place the menu and the pasted die.
    /// </summary>
    private Vector3 m_fingerPosition = new Vector3();

    //設定頁面初始值
    public override void PrepareView()
    {
        m_isPass = false;
        m_isAnimation = false;
        m_isTwoDicesAreSix = false;
        m_isPressOverTime = false;
        m_canTouch = true;
        m_isCopyButtonPress = false;
        m_isPasteButtonPress = false;
        m_maxMagnitude = 2;
        m_shakeCount = 0;
        m_fingerPosition = new Vector3();

        m_copyDiceImage.gameObject.SetActive(false);
        m_optionsGroup.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();
        StartCoroutine("DetectShake");
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    public void OnShowOptionPointerDown(BaseEventData baseEventData)
    {
        if(m_isPasteButtonPress || m_isPass)
        {
            return;
        }

        PointerEventData eventData = (PointerEventData)baseEventData;
        // The die image sits on the event target's parent, so the sprite name is read there; holds
        // on any other sprite start no timer.
        GameObject obj = eventData.pointerEnter.transform.parent.gameObject;

        if (obj.GetComponent<Image>().sprite.name == "121-Dice6Point")
        {
            m_fingerPosition = GameHelper.ToCanvasPoint(eventData.position);

            if (m_isPressOverTime)
            {
                m_isPressOverTime = false;
                m_optionsGroup.SetActive(false);
            }

            // Stopping first restarts the one-second window on each press instead of running two
            // timers.
            StopCoroutine("CountdownTimer");
            StartCoroutine("CountdownTimer", CountdownType.FromDices);
        }
    }

    public void OnShowOptionPointerUp(BaseEventData baseEventData)
    {
        if (m_isPasteButtonPress || m_isPass)
        {
            return;
        }

        PointerEventData eventData = (PointerEventData)baseEventData;
        GameObject obj = eventData.pointerEnter.transform.gameObject;

        // Releasing within the second cancels the timer, so the menu appears only after a full
        // hold.
        StopCoroutine("CountdownTimer");
    }

    public void OnTouchPanelPointerDown(BaseEventData baseEventData)
    {
        if (m_isPasteButtonPress || m_isPass)
        {
            return;
        }

        PointerEventData eventData = (PointerEventData)baseEventData;
        m_fingerPosition = GameHelper.ToCanvasPoint(eventData.position);

        if (m_isPressOverTime)
        {
            m_isPressOverTime = false;
            m_optionsGroup.SetActive(false);
        }
        StopCoroutine("CountdownTimer");
        StartCoroutine("CountdownTimer", CountdownType.FromOther);
    }

    public void OnTouchPanelPointerUp()
    {
        if (m_isPasteButtonPress || m_isPass)
        {
            return;
        }

        StopCoroutine("CountdownTimer");
    }

    public void OnOptionsPointerDown(Image image)
    {
        if (m_isAnimation || !m_canTouch || m_isPass)
        {
            return;
        }

        // Any image not named as the copy button counts as Paste: the press is recorded and the
        // copy die is placed at the last press position, and from then on the hold handlers ignore
        // input.
        if (image.name == "Copy Button Image")
        {
            m_isCopyButtonPress = true;
        }
        else
        {
            m_isPasteButtonPress = true;
            m_copyDiceImage.transform.localPosition = m_fingerPosition;
            m_copyDiceImage.gameObject.SetActive(true);
        }

        StartCoroutine("OptionsPressAnimation", image);
    }

    public void OnOptionsPointerUp(Image image)
    {
        if (m_isAnimation || !m_canTouch || m_isPass)
        {
            return;
        }

        StopCoroutine("OptionsPressAnimation");
    }

    public void OnDoneButtonPointerDown()
    {
        if(m_isPass)
        {
            return;
        }

        // Passing needs both a Paste press and a last roll of two sixes; e.g. shake three times,
        // Copy, Paste, then Done.
        if (m_isPasteButtonPress && m_isTwoDicesAreSix)
        {
            m_isPass = true;
            AnswerRight();
        }
        else
        {
            AnswerWrong();
        }
    }

    IEnumerator CountdownTimer(CountdownType countdownType)
    {
        // The hold threshold is one second; m_isPressOverTime is set even when no menu is shown.
        yield return new WaitForSeconds(1);

        m_isPressOverTime = true;

        if (countdownType == CountdownType.FromDices)
        {
            // The Copy menu appears only before Copy is pressed, 250 units above the finger, with
            // just the copy image active.
            if (!m_isCopyButtonPress)
            {
                m_optionsGroup.transform.Find("Copy Button Image").GetComponent<Image>().gameObject.SetActive(true);
                m_optionsGroup.transform.Find("Copy Button Press Image").GetComponent<Image>().gameObject.SetActive(false);
                m_optionsGroup.transform.Find("Paste Button Image").GetComponent<Image>().gameObject.SetActive(false);
                m_optionsGroup.transform.Find("Paste Button Press Image").GetComponent<Image>().gameObject.SetActive(false);
                m_optionsGroup.transform.localPosition = new Vector3(m_fingerPosition.x, m_fingerPosition.y + 250);
                m_optionsGroup.SetActive(true);
            }
        }
        else if (countdownType == CountdownType.FromOther)
        {
            // The Paste menu appears only after Copy was pressed.
            if (m_isCopyButtonPress)
            {
                m_optionsGroup.transform.Find("Copy Button Image").GetComponent<Image>().gameObject.SetActive(false);
                m_optionsGroup.transform.Find("Copy Button Press Image").GetComponent<Image>().gameObject.SetActive(false);
                m_optionsGroup.transform.Find("Paste Button Image").GetComponent<Image>().gameObject.SetActive(true);
                m_optionsGroup.transform.Find("Paste Button Press Image").GetComponent<Image>().gameObject.SetActive(false);
                m_optionsGroup.transform.localPosition = new Vector3(m_fingerPosition.x, m_fingerPosition.y + 250);
                m_optionsGroup.SetActive(true);
            }
        }

        Debug.Log("手指位置Ｙ：" + m_fingerPosition.y);
    }

    /// <summary>
    /// Swaps the tapped button for its pressed image for 0.1 s and then hides the whole menu; the
    /// lock covers that time.
    /// </summary>
    IEnumerator OptionsPressAnimation(Image image)
    {
        m_isAnimation = true;
        Image pressImage = null;
        if (image.name == "Copy Button Image")
        {
            pressImage = m_copyButtonPressImage;
        }
        else if (image.name == "Paste Button Image")
        {
            pressImage = m_pasteButtonPressImage;
        }
        image.gameObject.SetActive(false);
        pressImage.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);
        m_isAnimation = false;
        m_optionsGroup.SetActive(false);
    }

    IEnumerator DetectShake()
    {
        while (true)
        {
            if (!m_isAnimation)
            {
                if (Input.acceleration.magnitude > m_maxMagnitude)
                {
                    // The lock is set here and cleared at the end of DiceAnimation, so one shake
                    // rolls once and readings during the roll are ignored.
                    m_isAnimation = true;
                    m_shakeCount++;

                    if (m_shakeCount % 3 == 0)
                    {
                        m_rightDiceImage.sprite = m_dice6PointSprite;
                        m_leftDiceImage.sprite = m_dice6PointSprite;
                        m_isTwoDicesAreSix = true;
                    }
                    else if (m_shakeCount % 3 == 1)
                    {
                        m_rightDiceImage.sprite = m_dice5PointSprite;
                        m_leftDiceImage.sprite = m_dice6PointSprite;
                        m_isTwoDicesAreSix = false;
                    }
                    else if (m_shakeCount % 3 == 2)
                    {
                        m_rightDiceImage.sprite = m_dice6PointSprite;
                        m_leftDiceImage.sprite = m_dice5PointSprite;
                        m_isTwoDicesAreSix = false;
                    }
                    StartCoroutine("DiceAnimation");
                    
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator DiceAnimation()
    {
        float animationTime = 0.06f;

        // Each pass turns the dice by +10, -20 and +10 degrees in mirror, ending at the start
        // angle; eight passes of 0.12 s take about 0.96 s.
        for (int i = 0; i < 8; i++)
        {
            LeanTween.rotateAround(m_leftDiceImage.gameObject, Vector3.forward, 10, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateAround(m_rightDiceImage.gameObject, Vector3.forward, -10, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime * 0.5f);
            LeanTween.rotateAround(m_leftDiceImage.gameObject, Vector3.forward, -20, animationTime).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateAround(m_rightDiceImage.gameObject, Vector3.forward, 20, animationTime).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime);
            LeanTween.rotateAround(m_leftDiceImage.gameObject, Vector3.forward, 10, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotateAround(m_rightDiceImage.gameObject, Vector3.forward, -10, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime * 0.5f);
        }
        m_isAnimation = false;
    }
}

/*
 * Runs a stage that only accepts a tap on the red button while the device is tilted.
 * DetectDirection polls the accelerometer every frame, sets m_isUpsideDown once y reaches 0.3, and
 * slides the flashlight group between two heights. OnPointerDown checks that flag: a red tap
 * passes, and any other tap is marked wrong. StartStage restarts both the polling loop and the
 * timed light sequence.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage069 : BaseStage
{
    public Text m_explainText;
    public Image m_showAlertImage;
    public Image m_lightLongImage;
    public Image m_lightMiddleImage;
    public Image m_lightShortImage;
    public GameObject m_flashLightGroup;

    private bool m_isUpsideDown;
    private bool m_isAnimation;
    private bool m_isPassGame;

    public override void PrepareView()
    {
        this.IsShowPassAnimation = true;
        this.m_isUpsideDown = false;
        this.m_isAnimation = false;
        this.m_isPassGame = false;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
        StopCoroutine("TurnOnLightAnimation");
        StartCoroutine("TurnOnLightAnimation");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(this.m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnPointerDown(BaseEventData baseEventData)
    {
        if(this.m_isPassGame) return;
        PointerEventData eventData = (PointerEventData)baseEventData;
        // pointerEnter is the object under the pointer at press time, and its name decides the
        // answer.
        GameObject btn = eventData.pointerEnter.gameObject;
        if (this.m_isUpsideDown)
        {
            //判斷是否為答對區塊
            if (btn.name.Contains("Red"))
            {
                // m_isPassGame blocks further taps, and stopping DetectDirection freezes the
                // flashlight group where it is.
                this.m_isPassGame = true;
                StopCoroutine("DetectDirection");
                AnswerRight();
            }
            else
            {
                AnswerWrong();
            }
        }
        else
        {
            // Restarting the coroutine resets the alert's 2 s hold, so each untilted tap moves the
            // alert under the newly pressed button.
            StopCoroutine("showTextAnimation");
            StartCoroutine("showTextAnimation", btn.transform.localPosition);
            AnswerWrong();
        }
    }

    /// <summary>
    /// 燈光組合動畫撥放
    /// </summary>
    private IEnumerator TurnOnLightAnimation()
    {
        // Lights appear 0.5 s apart in the order long, short, middle.
        yield return new WaitForSeconds(0.5f);
        this.m_lightLongImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        this.m_lightShortImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        this.m_lightMiddleImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 顯視提示訊息
    /// </summary>
    private IEnumerator showTextAnimation(Vector3 pos)
    {
        Text child = m_showAlertImage.transform.GetChild(0).GetComponent<Text>();
        LeanTween.cancel(m_showAlertImage.gameObject);
        LeanTween.cancel(child.gameObject);
        // Cancelling both tweens and zeroing both alphas first makes the fade-in start from
        // hidden, even if a previous alert was still fading.
        m_showAlertImage.color = new Color(m_showAlertImage.color.r, m_showAlertImage.color.g, m_showAlertImage.color.b, 0);
        child.color = new Color(child.color.r, child.color.g, child.color.b, 0);
        // Only x follows the pressed button; the alert keeps its own height.
        m_showAlertImage.transform.localPosition = new Vector3(pos.x, m_showAlertImage.transform.localPosition.y);
        LeanTween.alpha(m_showAlertImage.rectTransform, 1, 0.3f).setEase(LeanTweenType.easeInSine);
        LeanTween.textAlpha(child.rectTransform, 1, 0.3f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(2f);
        LeanTween.alpha(m_showAlertImage.rectTransform, 0, 0.1f).setEase(LeanTweenType.easeInSine);
        LeanTween.textAlpha(child.rectTransform, 0, 0.1f).setEase(LeanTweenType.easeInSine);
    }

    /// <summary>
    /// 偵測方向是否朝上
    /// </summary>
    private IEnumerator DetectDirection()
    {
        // This active and game-over check runs once on entry; after that the loop only ends when
        // the coroutine is stopped.
        if(m_view.activeSelf && !IsGameOver)
        {
            while (true)
            {
                if(!GameMgr.IsPausing())
                {
                    if (Input.acceleration.y >= 0.3f)
                    {
                        this.m_isUpsideDown = true;
                        // m_isAnimation lets a new flashlight tween start at most once every 0.1
                        // s, when FlashLightAnimation clears it; e.g. y = 0.4 moves the group to
                        // -1200 and y = 0.1 moves it to -100.
                        if (!this.m_isAnimation)
                        {
                            this.m_isAnimation = true;
                            StartCoroutine("FlashLightAnimation");
                            LeanTween.cancel(m_flashLightGroup);
                            LeanTween.moveLocalY(m_flashLightGroup, -1200, 0.1f).setEase(LeanTweenType.easeInOutSine);
                        }
                    }
                    else if (Input.acceleration.y <= 0.5f)
                    {
                        // Any reading below 0.3 reaches this branch, since such a reading is
                        // already under 0.5.
                        if (!this.m_isAnimation)
                        {
                            this.m_isAnimation = true;
                            StartCoroutine("FlashLightAnimation");
                            LeanTween.cancel(m_flashLightGroup);
                            LeanTween.moveLocalY(m_flashLightGroup, -100, 0.1f).setEase(LeanTweenType.easeInOutSine);
                        }
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private IEnumerator FlashLightAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        this.m_isAnimation = false;
    }
}

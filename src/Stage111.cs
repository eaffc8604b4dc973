/*
 * Runs a chase stage: the player holds the candy and must keep it away from a ghost for PassTime
 * seconds. Pressing the candy panel sets IsHoldCandy and snaps the candy under the pointer, and
 * dragging moves it within bounds. GhostMove counts down and steers the ghost only while the candy
 * is held and no catch is in progress. Releasing puts both back and resets the timer. A catch sets
 * isCatch, which blocks input and the chase until ResetItems restores the start positions a second
 * later. Surviving the countdown runs ShowPass.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;
public class Stage111 : BaseStage
{
    public GameObject CandyImage;
    public GameObject GhostImage;
    public GameObject ShowAlertText;
    public Text TimeText;

    public bool IsHoldCandy = false;
    /// <summary>
    /// Countdown length in seconds; it is also shown as "5'00" after each reset.
    /// </summary>
    private int PassTime = 5;
    private bool isPassing;
    private Vector2 CandyPos;
    private Vector2 GhostPos;
    /// <summary>
    /// The ghost moves at most this many canvas units per frame on each axis.
    /// </summary>
    private float offsetX = 30f;
    private float offsetY = 30f;
    private GameObject touchObj;
    /// <summary>
    /// True from a catch until ResetItems finishes. It gates all pointer handlers and the chase.
    /// </summary>
    private bool isCatch;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        isPassing = false;
        IsHoldCandy = false;
        // Start positions are captured here for the release and catch resets.
        CandyPos = CandyImage.GetComponent<RectTransform>().anchoredPosition;
        GhostPos = GhostImage.GetComponent<RectTransform>().anchoredPosition;
        ShowAlertText.SetActive(false);
    }
    public override void StartStage()
    {
        base.StartStage();
        StartCoroutine("GhostMove");
    }
    public override void EndStage()
    {
        StopCoroutine("GhostMove");
        base.EndStage();
    }
    public override void ShowExplain()
    {
        base.ShowExplain();
    }
    public void OnPointerDownImage(BaseEventData data)
    {
        if (isPassing || isCatch)
        {
            return;
        }
        var baseObject = (PointerEventData)data;
        var touchImage_GameObject = baseObject.pointerEnter;
        if (touchImage_GameObject.name == "Candy Panel")
        {
            IsHoldCandy = true;
            var touchImage_RectTransform = CandyImage.GetComponent<RectTransform>();
            // The candy jumps under the finger so a drag continues from where it was pressed.
            touchImage_RectTransform.anchoredPosition = GameHelper.ToCanvasPoint(baseObject.position); ;
        }

        // The previous pulse is stopped, tweens are cancelled and scale is restored to 1, so quick
        // repeated taps cannot leave an object stuck at 1.2 scale.
        StopCoroutine("ShowTouchObject");
        LeanTween.cancel(CandyImage);
        LeanTween.cancel(GhostImage);
        CandyImage.GetComponent<RectTransform>().localScale = Vector3.one;
        GhostImage.GetComponent<RectTransform>().localScale = Vector3.one;
        touchObj = touchImage_GameObject;
        // A press on the candy panel pulses the candy image rather than the panel.
        if (touchImage_GameObject.name == "Candy Panel")
        {
            touchObj = CandyImage;
        }
        StartCoroutine("ShowTouchObject");

    }
    public void OnPointerUpCandyImage(BaseEventData data)
    {
        if (isPassing || isCatch)
        {
            return;
        }
        IsHoldCandy = false;

        // Releasing restarts the countdown text; GhostMove also zeroes its own timer once the
        // candy is not held.
        TimeText.text = string.Format("{0}'00", PassTime);
        var touchImage_RectTransform = CandyImage.GetComponent<RectTransform>();
        var ghostImage_RectTransform = GhostImage.GetComponent<RectTransform>();
        touchImage_RectTransform.anchoredPosition = CandyPos;
        ghostImage_RectTransform.anchoredPosition = GhostPos;
    }
    public void OnDrapCandyImage(BaseEventData data)
    {
        if (isPassing || isCatch)
        {
            return;
        }
        var pData = (PointerEventData)data;
        var touchImage_RectTransform = CandyImage.GetComponent<RectTransform>();
        touchImage_RectTransform.anchoredPosition = GameHelper.ToCanvasPoint(pData.position);
        // The candy is kept within x -550 to 550 and y -700 to 860.
        Checkborder(touchImage_RectTransform, -550, 550, 860, -700);
    }
    IEnumerator GhostMove()
    {
        RectTransform candyRT = CandyImage.GetComponent<RectTransform>();
        RectTransform GhostRT = GhostImage.GetComponent<RectTransform>();
        var time = 0f;
        while (!isPassing)
        {
            if (!IsHoldCandy || isCatch)
            {
                // The elapsed time restarts whenever the candy is let go, so the full PassTime
                // must be survived in a single hold.
                time = 0;
                yield return null;
                continue;
            }

            time += Time.deltaTime;
            var displayTime = PassTime - time;
            if (displayTime <= 0)
            {
                displayTime = 0;
            }

            // The time is shown as seconds and hundredths. For example, 3.456 becomes 345, giving
            // "3'45".
            TimeText.text = string.Format("{0:F0}'{1:D2}", (int)(displayTime * 100) / 100, (int)(displayTime * 100) % 100);
            if (displayTime <= 0)
            {
                StartCoroutine("ShowPass");
                yield break;
            }

            float moveX = 0;
            if (GhostRT.anchoredPosition.x < candyRT.anchoredPosition.x)
            {
                // The step toward the candy is offsetX unless that would overshoot, in which case
                // it is the remaining gap. For example, ghost x 100 and candy x 120 give a step of
                // 20. The y axis works the same way, so a diagonal step can reach about 42 units.
                moveX = (GhostRT.anchoredPosition.x + offsetX) > candyRT.anchoredPosition.x ? candyRT.anchoredPosition.x - GhostRT.anchoredPosition.x : offsetX;
            }
            if (GhostRT.anchoredPosition.x > candyRT.anchoredPosition.x)
            {
                moveX = (GhostRT.anchoredPosition.x - offsetX) < candyRT.anchoredPosition.x ? candyRT.anchoredPosition.x - GhostRT.anchoredPosition.x : -offsetX;
            }
            float moveY = 0;
            if (GhostRT.anchoredPosition.y < candyRT.anchoredPosition.y)
            {
                moveY = (GhostRT.anchoredPosition.y + offsetY) > candyRT.anchoredPosition.y ? candyRT.anchoredPosition.y - GhostRT.anchoredPosition.y : offsetY;
            }
            if (GhostRT.anchoredPosition.y > candyRT.anchoredPosition.y)
            {
                moveY = (GhostRT.anchoredPosition.y - offsetY) < candyRT.anchoredPosition.y ? candyRT.anchoredPosition.y - GhostRT.anchoredPosition.y : -offsetY;
            }

            GhostRT.anchoredPosition += new Vector2(moveX, moveY);

            // The catch check runs on the next frame, after any drag in between has moved the
            // candy.
            yield return null;

            // A catch happens when the centres are within 180 units of each other.
            if (Vector2.Distance(candyRT.anchoredPosition, GhostRT.anchoredPosition) <= 180)
            {
                isCatch = true;
                AnswerWrong(candyRT.anchoredPosition);
                StartCoroutine("ResetItems");
            }
        }

    }
    IEnumerator ResetItems()
    {
        ShowAlertText.SetActive(true);
        GhostImage.SetActive(false);
        TimeText.gameObject.SetActive(false);
        // The alert stays visible and the ghost hidden for one second before positions and the
        // timer are restored.
        yield return new WaitForSeconds(1f);
        // 初始化南瓜與鬼
        RectTransform candyRT = CandyImage.GetComponent<RectTransform>();
        RectTransform GhostRT = GhostImage.GetComponent<RectTransform>();
        candyRT.anchoredPosition = CandyPos;
        GhostRT.anchoredPosition = GhostPos;
        TimeText.text = string.Format("{0}'00", PassTime);
        IsHoldCandy = false;
        // Clearing isCatch last re-enables input and the chase only after everything is reset.
        isCatch = false;

        TimeText.gameObject.SetActive(true);
        ShowAlertText.SetActive(false);
        GhostImage.SetActive(true);
    }
    IEnumerator ShowTouchObject()
    {
        // touchObj scales up to 1.2 over 0.1 s and back over the next 0.1 s.
        LeanTween.scale(touchObj.GetComponent<RectTransform>(), new Vector2(1.2f, 1.2f), 1 / 10f);
        yield return new WaitForSeconds(1 / 10f);
        LeanTween.scale(touchObj.GetComponent<RectTransform>(), Vector2.one, 1 / 10f);
        yield return new WaitForSeconds(1 / 10f);
        yield return null;
    }
    IEnumerator ShowPass()
    {
        // Setting isPassing at once ends GhostMove's loop and blocks the pointer handlers during
        // the 0.5 s before AnswerRight.
        isPassing = true;
        yield return new WaitForSeconds(0.5f);
        AnswerRight();
        yield return null;
    }
    /// <summary>
    /// Each axis is clamped on its own. The default bounds apply only when a call leaves the
    /// arguments out.
    /// </summary>
    void Checkborder(RectTransform candy, float left = -640, float right = 640, float top = 1136, float bottom = -1136)
    {
        if (candy.anchoredPosition.x < left)
        {
            candy.anchoredPosition = new Vector2(left, candy.anchoredPosition.y);
        }

        if (candy.anchoredPosition.x > right)
        {
            candy.anchoredPosition = new Vector2(right, candy.anchoredPosition.y);
        }

        if (candy.anchoredPosition.y > top)
        {
            candy.anchoredPosition = new Vector2(candy.anchoredPosition.x, top);
        }

        if (candy.anchoredPosition.y < bottom)
        {
            candy.anchoredPosition = new Vector2(candy.anchoredPosition.x, bottom);
        }
    }
}

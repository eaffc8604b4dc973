/*
 * Runs a stage where two eye images sway left and right until it is passed, and the player must
 * hold Eye1Image while pressing TouchCandyPanel. Holding the eye sets isPointerDownEye1 and, after
 * 1.5 s, shows the alert text; releasing clears both. A candy press without the hold plays
 * HandAnimations, which blocks input, calls AnswerWrong and, in its callback, restores the scene
 * and restarts MoveEyes. A candy press during the hold runs ShowPass, which stops the eyes,
 * centres them and calls AnswerRight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage114 : BaseStage
{
    public  GameObject      ExplainText;
    public  GameObject      EyeImageLeft;
    public  GameObject      EyeImageRight;
    public  GameObject      Hand1Image;
    public  GameObject      Hand2Image;
    public  GameObject      Candy1Image;
    public  GameObject      Candy3Image;
    public  GameObject      Eye1Image;
    public  GameObject      Eye2Image;
    public  GameObject      TouchCandyPanel;
    public  GameObject      ShowAlertText;

    /// <summary>
    /// isPassing blocks every handler and ends the MoveEyes loop. isHandAnimations blocks the
    /// handlers from the start of the wrong-answer animation until its callback clears it.
    /// </summary>
    private bool            isPassing;
    public  bool            isPointerDownEye1;
    private bool            isHandAnimations;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        isPassing           = false;
        ExplainText.SetActive(false);
        ShowAlertText.SetActive (false);
    }

    public override void StartStage()
    {
        base.StartStage();
        // Starting by name lets StopCoroutine("MoveEyes") in the other methods stop this loop.
        StartCoroutine ("MoveEyes");
    }

    public override void EndStage()
    {
        StopCoroutine ("MoveEyes");
        base.EndStage ();
    }

    public override void ShowExplain ()
    {
        base.ShowExplain ();
        ExplainText.SetActive (true);
    }

    public void OnPointerDownEye1Image(BaseEventData data)
    {
        if (isPassing || isHandAnimations) {
            return;
        }
        isPointerDownEye1 = true;
        StageReaction.New (Eye1Image).OnClick();

        // Restarting means the 1.5 s alert delay counts from the latest press.
        StopCoroutine ("ShowAlertTextAct");
        StartCoroutine ("ShowAlertTextAct");
    }
    public void OnPointerUpEye1Image(BaseEventData data)
    {
        if (isPassing || isHandAnimations) {
            return;
        }
        isPointerDownEye1 = false;
        ShowAlertText.SetActive (false);
        StopCoroutine ("ShowAlertTextAct");
    }

    public void OnPointerDownTouchCandyPanel(BaseEventData data)
    {
        if (isPassing || isHandAnimations) {
            return;
        }
        StageReaction.New (TouchCandyPanel).OnClick();
        if (!isPointerDownEye1) {
            StartCoroutine ("HandAnimations");
        } else {
            StartCoroutine ("ShowPass");
        }
    }

    IEnumerator ShowPass()
    {
        // This is set before the first wait, so further presses are ignored and MoveEyes leaves
        // its loop at its next check.
        isPassing = true;
        yield return new WaitForSeconds (0.2f);

        TouchCandyPanel.SetActive (false);
        ShowAlertText.SetActive (false);

        StopCoroutine ("MoveEyes");
        StopCoroutine ("MoveEyes");

        // Cancelling the sway tweens first keeps them from overwriting the centred positions set
        // just below.
        LeanTween.cancel (EyeImageLeft);
        LeanTween.cancel (EyeImageRight);

        RectTransform EyeLeftRT  = EyeImageLeft.GetComponent<RectTransform>();
        RectTransform EyeRightRT = EyeImageRight.GetComponent<RectTransform>();

        EyeLeftRT.localPosition  = new Vector2 (0, -37.8f);
        EyeRightRT.localPosition = new Vector2 (0, -37.8f);

        yield return new WaitForSeconds (0.5f);
        AnswerRight ();

        yield return null;
    }

    IEnumerator MoveEyes()
    {
        RectTransform EyeLeftRT  = EyeImageLeft.GetComponent<RectTransform>();
        RectTransform EyeRightRT = EyeImageRight.GetComponent<RectTransform>();

        // One sway cycle takes about 1.4 s: a 0.5 s tween to x 40, a 0.2 s pause, a 0.5 s tween to
        // -40, then another 0.2 s pause.
        while (!isPassing) {
            LeanTween.moveX (EyeLeftRT, 40, 0.5f);
            LeanTween.moveX (EyeRightRT, 40, 0.5f);
            yield return new WaitForSeconds (0.5f);

            yield return new WaitForSeconds (0.2f);

            LeanTween.moveX (EyeLeftRT, -40, 0.5f);
            LeanTween.moveX (EyeRightRT, -40, 0.5f);
            yield return new WaitForSeconds (0.5f);

            yield return new WaitForSeconds (0.2f);

            yield return null;
        }
    }

    IEnumerator HandAnimations()
    {
        RectTransform EyeLeftRT  = EyeImageLeft.GetComponent<RectTransform>();
        RectTransform EyeRightRT = EyeImageRight.GetComponent<RectTransform>();

        isHandAnimations   = true;
        Candy1Image.SetActive (false);
        Candy3Image.SetActive (false);
        Eye1Image.SetActive (false);
        Eye2Image.SetActive(true);
        StopCoroutine ("MoveEyes");
        LeanTween.cancel (EyeImageLeft);
        LeanTween.cancel (EyeImageRight);
        EyeLeftRT.localPosition  = new Vector2 (0, -37.8f);
        EyeRightRT.localPosition = new Vector2 (0, -37.8f);
        // The hands slide to x 232 and -232 in 0.1 s, the same time the coroutine then waits.
        LeanTween.moveX (Hand1Image.GetComponent<RectTransform> (), 232f, 0.1f);
        LeanTween.moveX (Hand2Image.GetComponent<RectTransform> (), -232f, 0.1f);

        yield return new WaitForSeconds (0.1f);

        // The callback puts the hands, candies, eyes and eye images back to their starting state,
        // clears isHandAnimations and restarts MoveEyes.
        AnswerWrong (delegate {
            Hand1Image.GetComponent<RectTransform>().localPosition = Vector2.zero;
            Hand2Image.GetComponent<RectTransform>().localPosition = Vector2.zero;
            Candy1Image.SetActive(true);
            Candy3Image.SetActive(true);
            EyeLeftRT.localPosition = Vector2.zero;
            EyeRightRT.localPosition = Vector2.zero;
            Eye1Image.SetActive(true);
            Eye2Image.SetActive(false);
            isHandAnimations = false;
            StartCoroutine ("MoveEyes");
        });

        yield return null;
    }

    IEnumerator ShowAlertTextAct()
    {
        yield return new WaitForSeconds (1.5f);
        ShowAlertText.SetActive (true);
    }
}

/*
 * Runs a pinch stage. Two fingers change the vinyl record group's scale from their frame deltas,
 * and when the x scale falls to 0.7 or below, touch polling stops and a reveal animation ends in
 * AnswerRight. A single tap released inside a central canvas area pops a talk frame up at the
 * tap's x for a second. DetectTouchPosition waits 0.3 s, then polls touches once per frame until
 * EndStage or the threshold stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage127 : BaseStage
{
    public Image m_mask;
    public GameObject m_vinylRecords;
    public Image m_takeVinylRecordsImage;
    public Image m_talkFrameImage;

    /// <summary>
    /// Scale change per pixel of finger movement, set in PrepareView.
    /// </summary>
    private float m_scaleIncrement = 0;

    public override void PrepareView()
    {
        // From 1.8 the record must fall to 0.7, a drop of 1.1, which is about 138 pixels of net
        // pinch at 0.008 each.
        m_vinylRecords.transform.localScale = Vector3.one * 1.8f;
        m_scaleIncrement = 0.008f;
        m_takeVinylRecordsImage.transform.localPosition = new Vector3(0, 305);
        m_takeVinylRecordsImage.gameObject.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();
        Input.multiTouchEnabled = true;
        StartCoroutine("DetectTouchPosition");
    }

    public override void EndStage()
    {
        Input.multiTouchEnabled = false;
        StopCoroutine("DetectTouchPosition");
        base.EndStage();
    }

    IEnumerator DetectTouchPosition()
    {
        // Touches in the first 0.3 s are ignored.
        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            MobileInput();
            yield return new WaitForEndOfFrame();
        }
    }

    private void MobileInput()
    {
        if (Input.touchCount > 0)
        {
            if (Input.touchCount == 1)
            {
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    Debug.Log("==Unity== touches pos x " + GameHelper.ToCanvasPoint(Input.touches[0].position).x + " ,y " + GameHelper.ToCanvasPoint(Input.touches[0].position).y);
                    // Only taps released within x ±400 and y ±300 in canvas space show the frame,
                    // which moves to the tap x but keeps its y.
                    if (GameHelper.ToCanvasPoint(Input.touches[0].position).x <= 400f && GameHelper.ToCanvasPoint(Input.touches[0].position).x >= -400f)
                    {
                        if (GameHelper.ToCanvasPoint(Input.touches[0].position).y <= 300f && GameHelper.ToCanvasPoint(Input.touches[0].position).y >= -300f)
                        {
                            m_talkFrameImage.transform.localPosition = new Vector3(GameHelper.ToCanvasPoint(Input.touches[0].position).x, m_talkFrameImage.transform.localPosition.y);
                            StopCoroutine("TalkFrameShowAnimation");
                            // Restarting replays the pop-up on each tap.
                            StartCoroutine("TalkFrameShowAnimation");
                        }
                    }
                }
            }
            else if (Input.touchCount > 1)
            {
                Vector2 finger1Pos = new Vector2();
                Vector2 finger2Pos = new Vector2();
                Vector2 finger1DeltaPos = new Vector2();
                Vector2 finger2DeltaPos = new Vector2();
                for (int i = 0; i < 2; i++)
                {
                    Touch touch = Input.touches[i];
                    if (touch.phase == TouchPhase.Ended)
                    {
                        // If either of the first two fingers lifts, this frame's pinch is skipped.
                        break;
                    }

                    // Only touches that are moving or held still count, so scaling follows the
                    // pinch every frame.
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        float scaleValue = 0;
                        if (i == 0)
                        {
                            finger1Pos = touch.position;
                            finger1DeltaPos = touch.deltaPosition;
                        }
                        else
                        {
                            finger2Pos = touch.position;
                            finger2DeltaPos = touch.deltaPosition;
                            // When i is 1, finger1Pos was set only if the first touch also moved or
                            // was held still this frame; otherwise it is still zero.
                            if (finger1Pos.x > finger2Pos.x)
                            {
                                scaleValue = finger1DeltaPos.x;
                            }
                            else
                            {
                                scaleValue = finger2DeltaPos.x;
                            }

                            if (finger1Pos.y > finger2Pos.y)
                            {
                                scaleValue += finger1DeltaPos.y;
                            }
                            else
                            {
                                scaleValue += finger2DeltaPos.y;
                            }

                            m_vinylRecords.transform.localScale += new Vector3(scaleValue * m_scaleIncrement, scaleValue * m_scaleIncrement);

                            if (m_vinylRecords.transform.localScale.x <= 0.7f)
                            {
                                // Polling stops at the threshold so the end animation starts once.
                                StopCoroutine("DetectTouchPosition");
                                StartCoroutine("GameOverAnimation");
                            }
                        }
                    }
                }
            }
        }
    }

    IEnumerator GameOverAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        m_mask.gameObject.SetActive(false);
        m_takeVinylRecordsImage.gameObject.SetActive(true);
        // The record image slides from y 305 to -37 over 1 s, and the 1.3 s wait lets it finish
        // before AnswerRight.
        LeanTween.moveLocalY(m_takeVinylRecordsImage.gameObject, -37, 1f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(1.3f);
        AnswerRight();
    }

    IEnumerator TalkFrameShowAnimation()
    {
        // Cancelling any running scale tween lets each tap restart the pop from zero; after one
        // second the frame is hidden by zero scale.
        LeanTween.cancel(m_talkFrameImage.gameObject);
        m_talkFrameImage.transform.localScale = Vector3.zero;
        LeanTween.scale(m_talkFrameImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(1f);
        m_talkFrameImage.transform.localScale = Vector3.zero;
        
    }
}

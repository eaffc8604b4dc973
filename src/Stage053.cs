/*
 * Watches for a two-finger spread gesture that pulls the two halves of a doll apart. Once the
 * upper half has risen far enough, it plays an animation that reveals a smaller doll and closes
 * the halves again. StartStage launches DetectTouch, which each frame compares the finger distance
 * with the previous frame and tweens the halves apart by the growth times m_moveSpeed. Reaching
 * the threshold sets m_isDrag, which ends the polling loop and gates CheckIsAnswerRight. A button
 * press counts as right only after the doll is open, and only for a button whose name contains
 * "2".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Stage053 : BaseStage
{
    public Image m_smallDollImage;
    public Image m_upperHalfDollImage;
    public Image m_lowerHalfDollImage;
    /// <summary>
    /// Set once the doll has been pulled open; it ends the touch loop and is the only way
    /// CheckIsAnswerRight can report a right answer.
    /// </summary>
    private bool m_isDrag;
    private float m_moveSpeed = 3;

    public override void PrepareView()
    {
        m_moveSpeed = 3;
    }

    public override void StartStage()
    {
        base.StartStage();
        // Stopping by name first keeps a restarted stage from running two touch loops at once.
        StopCoroutine("DetectTouch");
        StartCoroutine("DetectTouch");
    }

    public void CheckIsAnswerRight(Button button)
    {
        // Before the doll is opened, every button press counts as wrong, whatever its name.
        if (m_isDrag)
        {
            if (button.name.Contains("2"))
            {
                AnswerRight();
            } 
            else
            {
                AnswerWrong();
            }
        } 
        else
        {
            AnswerWrong();
        }
    }

    IEnumerator DollOpenAnimation()
    {
        // The steps run in sequence, each waiting one tween length: the halves spread further
        // vertically, the small doll slides right, the halves slide left, then they close back
        // together.
        float time = 0.3f;
        LeanTween.moveLocalY(m_upperHalfDollImage.gameObject, 400, time).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocalY(m_lowerHalfDollImage.gameObject, -350, time).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.moveLocalX(m_smallDollImage.gameObject, 200, time).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.moveLocalX(m_upperHalfDollImage.gameObject, -200, time).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocalX(m_lowerHalfDollImage.gameObject, -200, time).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.moveLocalY(m_upperHalfDollImage.gameObject, -5, time).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocalY(m_lowerHalfDollImage.gameObject, 0, time).setEase(LeanTweenType.easeOutSine);
    }

    private IEnumerator DetectTouch()
    {
        while(!m_isDrag)
        {
            if (GM.GameMgr.IsPausing())
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            if (Input.touchCount == 2)
            {
                var touch1 = Input.GetTouch(0);
                var touch2 = Input.GetTouch(1);

                // deltaPosition is the finger's movement this frame, so subtracting it gives where
                // each finger was one frame earlier.
                var touch1PrevPos = touch1.position - touch1.deltaPosition;
                var touch2PrevPos = touch2.position - touch2.deltaPosition;

                var preTouchDeltaMag =(touch1PrevPos - touch2PrevPos).magnitude;
                var touchDeltaMag = (touch1.position - touch2.position).magnitude;

                // Positive when the fingers move apart. Example: fingers 200 px apart last frame
                // and 210 now give 10, so with m_moveSpeed 3 the upper half moves up 30 and the
                // lower half down 30.
                var deltaMagnitudeDiff = touchDeltaMag - preTouchDeltaMag; //是 +
                if(deltaMagnitudeDiff >= 0)
                {
                    var deltaSize = deltaMagnitudeDiff * m_moveSpeed;
                    LeanTween.moveLocalY(m_upperHalfDollImage.gameObject, m_upperHalfDollImage.transform.localPosition.y + deltaSize, 0.01f).setEase(LeanTweenType.easeOutSine);
                    LeanTween.moveLocalY(m_lowerHalfDollImage.gameObject, m_lowerHalfDollImage.transform.localPosition.y - deltaSize, 0.01f).setEase(LeanTweenType.easeOutSine);
                }else
                {
                    // Pinching inward cancels the running tweens, which freezes the halves where
                    // they are rather than closing them.
                    LeanTween.cancel(m_upperHalfDollImage.gameObject);
                    LeanTween.cancel(m_lowerHalfDollImage.gameObject);
                }
            }
            // Checked every frame whether or not two fingers are down; an upper-half local y of
            // 100 or more counts as opened.
            if (m_upperHalfDollImage.transform.localPosition.y >= 100)
            {
                m_isDrag = true;
                StopCoroutine("DetectTouch");
                StartCoroutine("DollOpenAnimation");
            }
            yield return new WaitForEndOfFrame();
        }
    }
}

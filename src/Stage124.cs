/*
 * Runs a thumb-wrestling moment: the hand group drifts from side to side while the player drags
 * the right thumb down and then presses the fight button. Each drag event turns the right thumb by
 * one degree, and releasing starts a 0.3 s CountDown, after which RollBackThumbAnimation swings
 * the thumb back and clears the down flag. The fight button stops the other animations and runs
 * ThumbLeftAnimation, which reads m_isRightThumbIsDown to end in AnswerRight or AnswerWrong.
 * m_isAnimation locks dragging and further presses while that result plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage124 : BaseStage
{
    public GameObject m_handGroup = null;
    public GameObject m_rightThumb = null;
    public GameObject m_leftThumb = null;

    private bool m_isAnimation = false;
    /// <summary>
    /// Set by OnDrag from the thumb's rotation and cleared when the rollback finishes;
    /// ThumbLeftAnimation reads it to decide the result.
    /// </summary>
    private bool m_isRightThumbIsDown = false; // 右手大拇指是否有往下打

    public override void PrepareView()
    {
        m_isAnimation = false;
        m_isRightThumbIsDown = false;
    }

    public override void StartStage()
    {
        base.StartStage();
        StartCoroutine("HandMoveAnimation");
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    /// <summary>
    /// Stops every tween and coroutine that could move the hand or thumbs, so the result animation
    /// starts from the pose the player left.
    /// </summary>
    public void OnFightButtonPointerDown()
    {
        if (m_isAnimation)
            return;

        m_isAnimation = true;

        LeanTween.cancel(m_rightThumb);
        LeanTween.cancel(m_leftThumb);
        LeanTween.cancel(m_handGroup);
        this.StopCoroutine("RollBackThumbAnimation");
        this.StopCoroutine("HandMoveAnimation");
        this.StopCoroutine("RightThumbFakeAnimation");
        this.StopCoroutine("LeftThumbFakeAnimation");
        this.StopCoroutine("CountDown");

        StartCoroutine("ThumbLeftAnimation");
    }

    /// <summary>
    /// Cancels tweens and the pending rollback so the thumb holds its angle while pressed;
    /// HandMoveAnimation is not stopped, so after its current tween is cancelled the hand resumes
    /// at that coroutine's next step.
    /// </summary>
    public void OnPointerDown()
    {
        LeanTween.cancel(m_rightThumb);
        LeanTween.cancel(m_leftThumb);
        LeanTween.cancel(m_handGroup);
        this.StopCoroutine("RollBackThumbAnimation");
        this.StopCoroutine("RightThumbFakeAnimation");
        this.StopCoroutine("LeftThumbFakeAnimation");
        this.StopCoroutine("CountDown");
    }

    public void OnDrag()
    {
        if (m_isAnimation)
            return;

        // For a turn about the forward axis, quaternion z is sin(angle/2): 0.55 is about 66.7
        // degrees, where dragging stops adding rotation, and 0.3 is about 34.9 degrees, the
        // smallest turn that counts as down. The flag is judged from the rotation before this
        // drag's one-degree tween applies.
        if (m_rightThumb.transform.localRotation.z >= 0.55f)
            return;

        StartCoroutine("ThumbCheatingAnimation");

        if (m_rightThumb.transform.localRotation.z <= 0.3f)
        {
            m_isRightThumbIsDown = false;
        }
        else
        {
            m_isRightThumbIsDown = true;
        }
    }

    /// <summary>
    /// Adds a one-degree turn over about one sixtieth of a second; many drag events stack these
    /// small tweens.
    /// </summary>
    IEnumerator ThumbCheatingAnimation()
    {
        LeanTween.rotateAround(m_rightThumb, Vector3.forward, 1f, 0.0166666675f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.0166666675f);
    }

    /// <summary>
    /// Restarting CountDown keeps only one pending rollback, so each release restarts the 0.3 s
    /// delay.
    /// </summary>
    public void OnPointerUp()
    {
        this.StopCoroutine("CountDown");
        StartCoroutine("CountDown");
    }

    #region 假動作
    IEnumerator RightThumbFakeAnimation()
    {
        float randomAngle = 0f;
        float minValue = 5f;
        float maxValue = 20f;
        float animationTime = 0.3f;
        float randomDelayTime = 0f;

        while (true)
        {
            randomDelayTime = Random.Range(0.1f, 2.5f);
            randomAngle = Random.Range(minValue, maxValue);

            LeanTween.rotateAround(m_rightThumb, Vector3.forward, randomAngle, animationTime).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime);
            LeanTween.rotate(m_rightThumb, Vector3.zero, animationTime).setEase(LeanTweenType.easeOutBounce);

            yield return new WaitForSeconds(animationTime + randomDelayTime);
        }
    }

    IEnumerator LeftThumbFakeAnimation()
    {
        float randomAngle = 0f;
        float minValue = 5f;
        float maxValue = 20f;
        float animationTime = 0.3f;
        float randomDelayTime = 0f;

        while (true)
        {
            randomDelayTime = Random.Range(0.1f, 2.5f);
            randomAngle = Random.Range(minValue, maxValue);

            LeanTween.rotateAround(m_leftThumb, Vector3.forward, -1 * randomAngle, animationTime).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animationTime);
            LeanTween.rotate(m_leftThumb, Vector3.zero, animationTime).setEase(LeanTweenType.easeOutBounce);

            yield return new WaitForSeconds(animationTime + randomDelayTime);
        }
    }

    /// <summary>
    /// moveLocalX sends the group to an absolute local x, not an offset. Odd passes visit d, -2d,
    /// 0.5d over 1.75 s; even passes go on to d, -2d, 0.25d, for 2.625 s in all. Each pass ends
    /// with a 1 to 4 s pause. Example: d = 40 gives 40, -80, 20 on an odd pass.
    /// </summary>
    IEnumerator HandMoveAnimation()
    {
        float randMoveDis = 0f;
        float randomDelayTime = 0f;
        float animationTime = 0.5f;
        int count = 0;

        while (true)
        {
            count++;
            randMoveDis = Random.Range(10f, 100f);
            randomDelayTime = Random.Range(1f, 4f);

            if (count % 2 == 0)
            {
                LeanTween.moveLocalX(m_handGroup, randMoveDis, animationTime).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime);
                LeanTween.moveLocalX(m_handGroup, -randMoveDis * 2, animationTime * 2).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime * 2f);
                LeanTween.moveLocalX(m_handGroup, randMoveDis * 0.5f, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime * 0.5f);
                LeanTween.moveLocalX(m_handGroup, randMoveDis, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime * 0.5f);
                LeanTween.moveLocalX(m_handGroup, -randMoveDis * 2, animationTime).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime);
                LeanTween.moveLocalX(m_handGroup, randMoveDis * 0.25f, animationTime * 0.25f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime * 0.25f + randomDelayTime);
            }
            else
            {
                LeanTween.moveLocalX(m_handGroup, randMoveDis, animationTime).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime);
                LeanTween.moveLocalX(m_handGroup, -randMoveDis * 2, animationTime * 2).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime * 2f);
                LeanTween.moveLocalX(m_handGroup, randMoveDis * 0.5f, animationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(animationTime * 0.5f + randomDelayTime);
            }
        }
    }
    #endregion

    // 開始倒數
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(0.3f);
        StartCoroutine("RollBackThumbAnimation");
    }

    /*
     * 左右手大拇指指向左邊的動畫
     */
    IEnumerator ThumbLeftAnimation()
    {
        // A thumb not judged down loses: the left thumb swings to -65 degrees, then the right to
        // 50 after 0.1 s. After 0.5 s, AnswerWrong gets a callback that straightens both thumbs,
        // restarts the hand drift and unlocks input.
        if (!m_isRightThumbIsDown) // 錯誤
        {
            LeanTween.rotate(m_leftThumb, new Vector3(0, 0, -65), 0.2f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.1f);

            LeanTween.rotate(m_rightThumb, new Vector3(0, 0, 50), 0.2f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.5f); // 等待先看到大拇指動作再顯示答案錯誤
            this.AnswerWrong(
            delegate ()
            {
                m_leftThumb.transform.localRotation = Quaternion.identity;
                m_rightThumb.transform.localRotation = Quaternion.identity;

                StartCoroutine("HandMoveAnimation");
                m_isAnimation = false;
            });
        }
        else // 正確
        {
            // On success both thumbs turn together and m_isAnimation stays set, so no further drag
            // or press is accepted.
            LeanTween.rotate(m_leftThumb, new Vector3(0, 0, -40), 0.2f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.rotate(m_rightThumb, new Vector3(0, 0, 60), 0.2f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.5f); // 等待先看到大拇指動作再顯示答案正確
            this.AnswerRight();
        }

        yield return new WaitForSeconds(0.5f);
    }

    // 讓右手大拇指回復歸零
    IEnumerator RollBackThumbAnimation()
    {
        // Turns the right thumb back ten degrees per step, about every sixtieth of a second, until
        // its quaternion z goes negative, just past zero. From 35 degrees this takes four steps
        // and ends near -5 degrees.
        while (true)
        {
            if (m_rightThumb.transform.localRotation.z >= 0)
            {
                LeanTween.rotateAround(m_rightThumb, Vector3.forward, -10f, 0.0166666675f).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds(0.0166666675f);
            }
            else
            {
                m_isRightThumbIsDown = false;
                break;
            }
        }
    }
}

/*
 * Runs a timed stage in which two floor images scroll left in a loop, a rock and a running figure
 * drift back and forth around fixed x positions, and two-finger drags tilt the floor group one
 * degree per frame. StartStage launches seven coroutines by string name, and the names matter
 * because GameOverAnimation and its retry callback stop and restart them by those same names.
 * After four seconds GameOverAnimation sets m_isGameOver, which makes MobileInput ignore touches.
 * It then sends the rock off, flattens the figure and gives AnswerWrong a callback that resets the
 * scene and restarts the loops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage125 : BaseStage
{
    public GameObject m_floorGroup;
    public GameObject m_manGroup;
    public Image m_firstFloorImage;
    public Image m_secondFloorImage;
    public Image m_rock;
    public Image m_manRun01Image;
    public Image m_manRun02Image;
    public Image m_manSafeImage;
    public Text m_text;

    /// <summary>
    /// Each flag records whether its finger's start position has been captured; it is cleared when
    /// that finger's touch ends, so the next press records a fresh start.
    /// </summary>
    private bool m_isFirstTouch = false;
    private bool m_isSecondTouch = false;
    private bool m_isInCorrectPos = false;
    private bool m_isGameOver = false;
    /// <summary>
    /// Start positions in screen pixels, kept across frames; the tilt compares the second finger's
    /// current y with its stored start.
    /// </summary>
    private Vector2 m_finger1BeganPos = new Vector2();
    private Vector2 m_finger2BeganPos = new Vector2();
    /// <summary>
    /// Floor scroll speed, multiplied by Time.deltaTime so the move is per second rather than per
    /// frame.
    /// </summary>
    private float m_speed = 10;

    public override void PrepareView()
    {
        m_speed = 10;
        m_isFirstTouch = false;
        m_isSecondTouch = false;
        m_isInCorrectPos = false;
        m_isGameOver = false;
        // Only the first run image is shown, so the two images that ManHandAnimation flips
        // together stay opposite.
        m_manRun01Image.gameObject.SetActive(true);
        m_manRun02Image.gameObject.SetActive(false);
        m_manSafeImage.gameObject.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();
        // Multi-touch must be on for Input.touchCount to exceed one; EndStage turns it off again.
        Input.multiTouchEnabled = true;
        StartCoroutine("DetectTouchPosition");
        StartCoroutine("FloorMoveAnimation");
        StartCoroutine("RockMoveAnimation");
        StartCoroutine("RockRollAnimation");
        StartCoroutine("ManHandAnimation");
        StartCoroutine("ManMoveAnimation");
        StartCoroutine("GameOverAnimation");
    }

    public override void EndStage()
    {
        Input.multiTouchEnabled = false;
        base.EndStage();
    }

    IEnumerator DetectTouchPosition()
    {
        while (true)
        {
            MobileInput();
            yield return new WaitForEndOfFrame();
        }
    }

    private void MobileInput()
    {
        // Once the game-over sequence begins, touches are ignored until the retry callback clears
        // the flag.
        if (m_isGameOver)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            // Only two or more touches do anything, and only the first two are read.
            if (Input.touchCount > 1)
            {
                Vector2 finger1Pos = new Vector2();
                Vector2 finger2Pos = new Vector2();
                for (int i = 0; i < 2; i++)
                {
                    Touch touch = Input.touches[i];
                    if(touch.phase == TouchPhase.Ended)
                    {
                        // A lifted finger clears the side check and that finger's start flag;
                        // break skips the rest of this frame, so if the first finger lifts the
                        // second is not handled.
                        m_isInCorrectPos = false;
                        if (i == 0)
                        {
                            m_isFirstTouch = false;
                        }
                        else
                        {
                            m_isSecondTouch = false;
                        }

                        break;
                    }

                    // The side check acts only on the second pass (i is 1): it sets
                    // m_isInCorrectPos when the two stored start x values lie on opposite sides of
                    // zero, with zero counting as either side; for example, starts of 150 and 0
                    // set it.
                    if (m_finger1BeganPos.x >= 0)
                    {
                        if (i > 0 && m_finger2BeganPos.x <= 0)
                        {
                            m_isInCorrectPos = true;
                        }
                    }
                    else
                    {
                        if (i > 0 && m_finger2BeganPos.x >= 0)
                        {
                            m_isInCorrectPos = true;
                        }
                    }

                    // The second-finger branch below overwrites this label later in the same pass.
                    m_text.text = string.Format("m_isInCorrectPos {0:G} , m_finger1BeganPos.x {1:F2} , m_finger2BeganPos.x {2:F2}", m_isInCorrectPos == true ? "true" : "false" , m_finger1BeganPos.x, m_finger2BeganPos.x);

                    // The floor turns on frames where a touch begins or moves, by at most one
                    // degree per frame.
                    if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                    {
                        if(i == 0)
                        {
                            finger1Pos = touch.position;
                            if(!m_isFirstTouch)
                            {
                                m_isFirstTouch = true;
                                m_finger1BeganPos = finger1Pos;
                            }
                        }
                        else
                        {
                            finger2Pos = touch.position;
                            if(!m_isSecondTouch)
                            {
                                m_isSecondTouch = true;
                                m_finger2BeganPos = finger2Pos;
                            }

                            m_text.text = string.Format("finger1 {0:F2} , finger2 {1:F2}  , eulerAngles {2:G}", finger1Pos.y, finger2Pos.y, m_floorGroup.transform.eulerAngles);
                            // The current x picks the direction, and y is compared with the start
                            // rather than the previous frame; e.g. start y 300, a move to 340 with
                            // x at or above zero adds one degree, and each later Moved frame still
                            // above 300 adds another.
                            if (finger2Pos.x >= 0)
                            {
                                if (finger2Pos.y > m_finger2BeganPos.y)
                                {
                                    m_floorGroup.transform.eulerAngles += new Vector3(0f, 0f, 1f);
                                }
                            }
                            else
                            {
                                if (finger2Pos.y < m_finger2BeganPos.y)
                                {
                                    m_floorGroup.transform.eulerAngles += new Vector3(0f, 0f, -1f);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 地板移動動畫
    /// </summary>
    IEnumerator FloorMoveAnimation()
    {
        // The two floor images leapfrog: when either passes local x -1891 it jumps right by twice
        // that width, e.g. from -1892 to 1890.
        while(true)
        {
            m_firstFloorImage.transform.Translate(Vector3.left * Time.deltaTime * m_speed);
            m_secondFloorImage.transform.Translate(Vector3.left * Time.deltaTime * m_speed);
            if(m_firstFloorImage.transform.localPosition.x < -1891)
            {
                m_firstFloorImage.transform.localPosition += new Vector3(1891 * 2, 0f);
            }
            if (m_secondFloorImage.transform.localPosition.x < -1891)
            {
                m_secondFloorImage.transform.localPosition += new Vector3(1891 * 2, 0f);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Rock移動動畫
    /// </summary>
    IEnumerator RockMoveAnimation()
    {
        // Targets alternate between -400 plus and -400 minus a random 10 to 100; each 1.5 s tween
        // is followed by a 1.8 s wait, leaving a 0.3 s pause at each end.
        bool isForwardNow = false;
        while (true)
        {
            float randMoveDis = Random.Range(10f, 100f);
            if (!isForwardNow)
            {
                isForwardNow = true;
                LeanTween.moveLocalX(m_rock.gameObject, -400 + randMoveDis, 1.5f).setEase(LeanTweenType.easeOutSine);
            }
            else
            {
                isForwardNow = false;
                LeanTween.moveLocalX(m_rock.gameObject, -400 - randMoveDis, 1.5f).setEase(LeanTweenType.easeInSine);
            }
            yield return new WaitForSeconds(1.8f);
        }
    }

    /// <summary>
    /// Rock Roll動畫
    /// </summary>
    IEnumerator RockRollAnimation()
    {
        while (true)
        {
            // A new -30 degree spin every 0.05 s gives a steady clockwise roll of about 600
            // degrees per second.
            LeanTween.rotateAround(m_rock.gameObject, Vector3.forward, -30, 0.05f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// 手臂動畫
    /// </summary>
    IEnumerator ManHandAnimation()
    {
        while (true)
        {
            // Both images flip every 0.3 s; because they start opposite, one is shown at a time.
            m_manRun01Image.gameObject.SetActive(m_manRun01Image.gameObject.activeSelf ? false : true);
            m_manRun02Image.gameObject.SetActive(m_manRun02Image.gameObject.activeSelf ? false : true);
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// 人物移動動畫
    /// </summary>
    IEnumerator ManMoveAnimation()
    {
        bool isForwardNow = false;
        while (true)
        {
            // The figure swings around x 320 by 100 to 200 each way; the 1 s tween and 1 s wait
            // run back to back with no pause.
            float randMoveDis = Random.Range(100f, 200f);
            if (!isForwardNow)
            {
                isForwardNow = true;
                LeanTween.moveLocalX(m_manGroup, 320 + randMoveDis, 1f).setEase(LeanTweenType.easeOutSine);
            }
            else
            {
                isForwardNow = false;
                LeanTween.moveLocalX(m_manGroup, 320 - randMoveDis, 1f).setEase(LeanTweenType.easeInSine);
            }
            yield return new WaitForSeconds(1f);
        }
    }

    IEnumerator GameOverAnimation()
    {
        // Four seconds after StartStage or a retry, the round ends whatever the input.
        yield return new WaitForSeconds(4);
        m_isGameOver = true;
        // The move loops stop before the rock's tweens are cancelled, so neither starts a new move
        // that would fight the exit tween.
        StopCoroutine("RockMoveAnimation");
        StopCoroutine("ManMoveAnimation");
        LeanTween.cancel(m_rock.gameObject);
        // The rock slides to x 1152.5 over 1 s; after 0.4 s the figure's y scale drops to zero
        // over 0.1 s.
        LeanTween.moveLocalX(m_rock.gameObject, 1152.5f, 1f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scaleY(m_manGroup, 0f, 0.1f).setEase(LeanTweenType.easeInOutSine).setDelay(0.4f);
        // Waiting the full second lets the rock's exit tween finish before the remaining loops
        // stop.
        yield return new WaitForSeconds(1f);
        StopCoroutine("ManHandAnimation");
        StopCoroutine("FloorMoveAnimation");
        StopCoroutine("RockRollAnimation");
        // The callback puts the figure and rock at fixed positions, clears m_isGameOver, and
        // restarts each stopped loop plus this timer; DetectTouchPosition was never stopped, so it
        // is not restarted.
        AnswerWrong(delegate ()
        {
            m_isGameOver = false;
            m_manGroup.transform.localScale = Vector3.one;
            m_manGroup.transform.localPosition = new Vector3(320, 58);
            m_manRun01Image.gameObject.SetActive(true);
            m_manRun02Image.gameObject.SetActive(false);
            m_manSafeImage.gameObject.SetActive(false);

            m_rock.transform.localPosition = new Vector3(-320, 358);

            StartCoroutine("FloorMoveAnimation");
            StartCoroutine("RockMoveAnimation");
            StartCoroutine("RockRollAnimation");
            StartCoroutine("ManHandAnimation");
            StartCoroutine("ManMoveAnimation");
            StartCoroutine("GameOverAnimation");
        });
    }
}

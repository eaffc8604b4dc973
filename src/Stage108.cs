/*
 * Runs a stage in which the player wins by holding the device upside down and moving it hard
 * enough for long enough, after which the sleeping bats drop; tapping a bat instead counts as a
 * wrong answer and fades in an alert text. StartStage launches four coroutines by name:
 * DetectDirection reads the accelerometer, EyeChange and Sleep animate the idle scene, and
 * ShowBatDrop waits for the IsBatDrop flag. When DetectDirection sets IsBatDrop and isPassing,
 * ShowBatDrop stops the detection and eye coroutines, plays the drop and calls AnswerRight.
 * EndStage stops the same four coroutines by name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using I2.Loc;
using UnityEngine.UI;

public class Stage108 : BaseStage
{
    public GameObject ExplainText;
    public GameObject BatImage1;
    public GameObject BatImage2;
    public GameObject BatImage3;
    public GameObject DropImage1;
    public GameObject DropImage3;
    public GameObject EyePanel1;
    public GameObject EyePanel2;
    public GameObject EyePanel3;
    public GameObject EyePanel4;
    public GameObject BlcakPanel2;
    public GameObject BlcakPanel3;
    public GameObject Bat1ZText1;
    public GameObject Bat1ZText2;
    public GameObject Bat1ZText3;
    public GameObject Bat2ZText1;
    public GameObject Bat2ZText2;
    public GameObject Bat2ZText3;
    public GameObject Bat3ZText1;
    public GameObject Bat3ZText2;
    public GameObject Bat3ZText3;

    public bool IsBatDrop = false;

    private bool isPassing = false;
    private GameObject[] EyePanels;
    /// <summary>
    /// Seconds summed over every frame in which the device was upside down and acceleration reached
    /// the threshold. It is never reset, so the qualifying frames do not have to be consecutive.
    /// </summary>
    private float m_totalShakeTime = 0;
    private float m_acclerationThreshold = 1.5f;
    private float m_totalShakeTimeThreshold = 0.4f;
    /// <summary>
    /// Latch: once a frame reads y above 0.2 this stays true, even if the device is turned back
    /// afterwards.
    /// </summary>
    private bool m_isUpsideDown = false;

    public Text m_showAlertText;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        ExplainText.SetActive(false);
        // EyePanels is only assigned here, so EyeChange and ShowBatDrop rely on PrepareView having
        // run before StartStage.
        EyePanels = new GameObject[4] { EyePanel1, EyePanel2, EyePanel3, EyePanel4 };
        // 先把文字影響關閉
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
    }
    public override void StartStage()
    {
        base.StartStage();
        // The coroutines are started by string name because EndStage stops them with
        // StopCoroutine(string), which only reaches coroutines started that way.
        StartCoroutine("DetectDirection");
        StartCoroutine("ShowBatDrop");
        StartCoroutine("EyeChange");
        StartCoroutine("Sleep");
    }
    public override void EndStage()
    {
        StopCoroutine("DetectDirection");
        StopCoroutine("ShowBatDrop");
        StopCoroutine("EyeChange");
        StopCoroutine("Sleep");
        base.EndStage();
    }
    public override void ShowExplain()
    {
        base.ShowExplain();
        m_showAlertText.gameObject.SetActive(false);
        ExplainText.SetActive(true);
    }
    public void OnPointerDownBatImage(BaseEventData data)
    {
        if (isPassing)
        {
            return;
        }
        var baseObject = (PointerEventData)data;
        var touchImage_GameObject = baseObject.pointerEnter;

        var reaction = StageReaction.New(touchImage_GameObject);
        reaction.OnClick();
        AnswerWrong(data);
        // Stopping before starting restarts the fade from alpha 0, so repeated taps do not leave
        // an older sequence to fade the text out early.
        StopCoroutine("showTextAnimation");
        StartCoroutine("showTextAnimation");
    }
    IEnumerator DetectDirection()
    {
        while (!isPassing)
        {
            // acceleration自手機拿出來的x,y,z
            // 判斷是否倒著的
            if (Input.acceleration.y > 0.2f)
            {
                m_isUpsideDown = true;
            }
            if (!m_isUpsideDown)
            {
                // 不是倒著的 跳出這回
                yield return null;
                continue;
            }

            // 接近重力
            if (Input.acceleration.magnitude < m_acclerationThreshold)
            {
                // 重力變的大一點才算玩家的反轉動作
                yield return null;
                continue;
            }
            // 超過重力 表示手機倒著了
            m_totalShakeTime += Time.deltaTime;
            // The click sound plays on every qualifying frame as movement feedback.
            OGAudioMgr.Instance.PlaySfx(GM.GameMgr.Audios.BtnClickSFX);
            if (m_totalShakeTime > m_totalShakeTimeThreshold)
            {
                IsBatDrop = true;
                isPassing = true;
                yield break;
            }
            yield return null;
        }
        yield return null;
    }
    IEnumerator ShowBatDrop()
    {
        while (!IsBatDrop)
        {
            yield return null;
        }
        // Detection and eye flicker are stopped here so they cannot change the panels during the
        // drop animation.
        StopCoroutine("DetectDirection");
        StopCoroutine("EyeChange");


        foreach (var value in EyePanels)
        {
            value.SetActive(false);
        }
        GameObject[] ZText1s = new GameObject[3] { Bat1ZText1, Bat2ZText1, Bat3ZText1 };
        GameObject[] ZText2s = new GameObject[3] { Bat1ZText2, Bat2ZText2, Bat3ZText2 };
        GameObject[] ZText3s = new GameObject[3] { Bat1ZText3, Bat2ZText3, Bat3ZText3 };
        foreach (var value in ZText1s)
        {
            value.SetActive(false);
        }
        foreach (var value in ZText2s)
        {
            value.SetActive(false);
        }
        foreach (var value in ZText3s)
        {
            value.SetActive(false);
        }

        // Both black panels slide to x 0 while keeping their current y.
        BlcakPanel2.GetComponent<RectTransform>().localPosition = new Vector2(0, BlcakPanel2.GetComponent<RectTransform>().localPosition.y);
        BlcakPanel3.GetComponent<RectTransform>().localPosition = new Vector2(0, BlcakPanel3.GetComponent<RectTransform>().localPosition.y);
        EyePanel2.SetActive(true);
        EyePanel3.SetActive(true);
        yield return new WaitForSeconds(1 / 2f);

        DropImage1.SetActive(true);
        DropImage3.SetActive(true);
        float actT = 1f;
        // Only bats 1 and 3 move, to y 1157 over actT seconds. The wait of the same length lets
        // the tween finish before AnswerRight.
        LeanTween.moveY(BatImage1.GetComponent<RectTransform>(), 1157, actT);
        LeanTween.moveY(BatImage3.GetComponent<RectTransform>(), 1157, actT);
        yield return new WaitForSeconds(actT);
        AnswerRight();
        yield return null;
    }
    IEnumerator EyeChange()
    {
        while (!isPassing)
        {
            // 隨機顯示眼睛圖片
            foreach (var value in EyePanels)
            {
                value.SetActive(false);
            }
            // Each phase lasts between 0.5 and 2.5 seconds, so an eye is hidden and then shown at
            // random intervals.
            yield return new WaitForSeconds(1 / 2f + Random.Range(0f, 2f));
            // The integer Random.Range excludes its upper bound, giving an index from 0 to 3.
            EyePanels[Random.Range(0, EyePanels.Length)].SetActive(true);
            yield return new WaitForSeconds(1 / 2f + Random.Range(0f, 2f));
        }
    }

    IEnumerator showTextAnimation()
    {
        LeanTween.cancel(m_showAlertText.gameObject);
        // 先把文字影響關閉
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
        // The text fades in over 0.5 s, stays until 4.5 s after the start, then fades out over 0.1
        // s.
        LeanTween.textAlpha(m_showAlertText.rectTransform, 1, 0.5f).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(4.5f);
        LeanTween.textAlpha(m_showAlertText.rectTransform, 0, 0.1f).setEase(LeanTweenType.easeInSine);
    }
    IEnumerator Sleep()
    {
        float time1 = 0.6f;
        float time2 = 0.3f;
        GameObject[] ZText1s = new GameObject[3] { Bat1ZText1, Bat2ZText1, Bat3ZText1 };
        GameObject[] ZText2s = new GameObject[3] { Bat1ZText2, Bat2ZText2, Bat3ZText2 };
        GameObject[] ZText3s = new GameObject[3] { Bat1ZText3, Bat2ZText3, Bat3ZText3 };
        while (true)
        {
            // In one cycle, row 1 fades in from 0 to 0.6 s and out at 0.6 s. Row 2 fades in from
            // 0.3 to 0.9 s and out at 0.9 s. Row 3 fades in from 0.6 to 1.2 s and out at 1.2 s.
            // Each row reaches full alpha just as it starts to fade out.
            foreach (var value in ZText1s)
            {
                LeanTween.textAlpha(value.GetComponent<RectTransform>(), 1, time1);
            }
            yield return new WaitForSeconds(time2);
            foreach (var value in ZText2s)
            {
                LeanTween.textAlpha(value.GetComponent<RectTransform>(), 1, time1);
            }
            yield return new WaitForSeconds(time2);
            foreach (var value in ZText1s)
            {
                LeanTween.textAlpha(value.GetComponent<RectTransform>(), 0, time2);
            }
            foreach (var value in ZText3s)
            {
                LeanTween.textAlpha(value.GetComponent<RectTransform>(), 1, time1);
            }
            yield return new WaitForSeconds(time2);
            foreach (var value in ZText2s)
            {
                LeanTween.textAlpha(value.GetComponent<RectTransform>(), 0, time2);
            }
            yield return new WaitForSeconds(time2);
            foreach (var value in ZText3s)
            {
                LeanTween.textAlpha(value.GetComponent<RectTransform>(), 0, time2);
            }
            // The wait of time1 * 2 makes a cycle of 2.4 s. The loop never ends on its own and is
            // stopped only by EndStage, while ShowBatDrop just hides the Z texts.
            yield return new WaitForSeconds(time1 * 2);
        }
    }
}

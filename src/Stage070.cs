/*
 * Passes the stage when the accelerometer z reading reaches 0.3, checked once per frame while the
 * view is active and the game is not over.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage070 : BaseStage
{
    public Text m_explainText;

    private bool m_isPass;

    public override void PrepareView()
    {
        this.IsShowPassAnimation = true;
        this.m_isPass = false;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(this.m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }

    /// <summary>
    /// 偵測方向
    /// </summary>
    private IEnumerator DetectDirection()
    {
        while (m_view.activeSelf && !IsGameOver)
        {
            // m_isPass and the coroutine stopping itself each prevent a second AnswerRight; while
            // the game is paused the check is skipped for that frame.
            if (Input.acceleration.z >= 0.3f && !this.m_isPass && !GameMgr.IsPausing())
            {
                StopCoroutine("DetectDirection");
                this.m_isPass = true;
                Singleton<OGAudioMgr>.Instance.PlaySfx(GameMgr.Audios.BtnClickSFX);
                AnswerRight();
            }
            yield return new WaitForEndOfFrame();
        }
    }
}

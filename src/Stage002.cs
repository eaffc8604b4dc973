/*
 * Once the device reports acceleration.y of at least 0.2, a sticky flag is set. From then on,
 * every frame whose acceleration magnitude exceeds the threshold adds its frame time to a running
 * total and plays a click sound. When the total passes the time threshold, detection stops and
 * DelayPassAnimation shows the spill, then calls AnswerRight. PrepareView resets all of this state
 * and picks the thresholds per platform, so it must run before StartStage starts detection.
 */
using UnityEngine;

using System.Collections;

using UnityEngine.UI;

public class Stage002 : BaseStage
{
    public Image m_ketchupSpillImage;
    public Image m_ketchupsImage;
    public Image m_ketchupsJuiceDrogImage;
    public Text m_explainText;
    /// <summary>
    /// 見た目
    /// </summary>
    public GameObject m_dropGroup;
    /// <summary>
    /// どのくらい		
    /// </summary>
    private float m_totalShakeTime;

    /// <summary>
    /// クリアしたか
    /// </summary>
    private bool m_isPassStage;

    /// <summary>
    /// 揺れと判定する加速度の大きさの値
    /// </summary>
    private float m_acclerationThreshold = 2.5f;

    /// <summary>
    /// 揺れていたと判定する総合計時間
    /// </summary>
    private float m_totalShakeTimeThreshold = 0.75f;

    /// <summary>
    /// Latches true the first frame acceleration.y reaches 0.2. Only PrepareView clears it, so
    /// shaking counts even after the device is turned back.
    /// </summary>
    private bool m_isUpsideDown;

    #region クラス
    public override void PrepareView()
    {
        IsShowPassAnimation = true;

        m_totalShakeTime = 0f;

        m_isPassStage = false;

        m_isUpsideDown = false;
        
        m_dropGroup.SetActive(false);
        // Android uses a lower magnitude (2) and less time (0.5 s). Any other platform keeps
        // whatever values the fields already hold, which start at 2.5 and 0.75.
        if (OGPlatform.IsIOS) {
            m_acclerationThreshold = 2.5f;
            m_totalShakeTimeThreshold = 0.75f;
        } else if (OGPlatform.IsAndroid) {
            m_acclerationThreshold = 2f;
            m_totalShakeTimeThreshold = 0.5f;
        }
    }

    public override void StartStage()
    {
        base.StartStage();

        // 揺れ検知開始
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
    }

    private IEnumerator DetectDirection()
    {
        // The view and game-over check is made once, when the coroutine starts. If it fails, the
        // coroutine ends and no shaking is detected for this start.
        if (m_view.activeSelf && !IsGameOver)
        {

            while (true)
            {
                if (Input.acceleration.y >= 0.2f) {
                    m_isUpsideDown = true;
                }

                if (m_isUpsideDown) {
                    if (Input.acceleration.magnitude > m_acclerationThreshold)
                    {
                        // Only qualifying frames add time, and the total is never reset during
                        // play, so separate bursts add up. At 60 fps each frame adds about 0.0167
                        // s, so Android needs about 31 such frames.
                        m_totalShakeTime += Time.deltaTime;
                        Singleton<OGAudioMgr>.Instance.PlaySfx(GM.GameMgr.Audios.BtnClickSFX);
                    }

                }

                // m_isPassStage keeps this branch from running twice, even though the loop stops
                // itself here.
                if (m_totalShakeTime > m_totalShakeTimeThreshold && !m_isPassStage)
                {
                    m_isPassStage = true;
                    StopCoroutine ("DetectDirection");

                    StopCoroutine ("DelayPassAnimation");
                    StartCoroutine ("DelayPassAnimation");

                }
                yield return new WaitForEndOfFrame ();
            }

        }
    }

    private IEnumerator DelayPassAnimation()
    {
        float time = 0.3f;
        LeanTween.moveLocalY (m_ketchupSpillImage.gameObject, 862f, time).setEase (LeanTweenType.easeOutSine);
        LeanTween.scale (m_ketchupSpillImage.gameObject, Vector3.one * 1f, time).setEase (LeanTweenType.easeOutSine);
        m_ketchupsJuiceDrogImage.gameObject.SetActive (true);
        m_ketchupsImage.gameObject.SetActive (false);

        m_dropGroup.SetActive (true);

        // Waits for the 0.3 s tweens plus 0.5 s, so AnswerRight fires 0.8 s after the pass.
        yield return new WaitForSeconds (time + 0.5f);
        AnswerRight();
    }

    public override void ShowExplain()
    {
        // Fades the explain text's alpha to 1 over 0.3 s.
        LeanTween.textAlpha (m_explainText.GetComponent<RectTransform> (), 1f, 0.3f).setEase (LeanTweenType.easeInOutSine);
    }
    #endregion
}

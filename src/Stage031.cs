/*
 * Apple counting: sustained strong shaking, or a stage already solved, reveals hidden apples by
 * tweening them from the group origin back to their designed positions while the tree moves down.
 * The player sets a number with the plus and minus buttons, and OK accepts 7 as right. Pressing OK
 * on an unsolved stage before any shake is wrong and shows an alert. PrepareView captures the
 * apple positions once and collapses the apples, and DetectShake polls each frame until the reveal
 * fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Stage031 : BaseStage {
    public GameObject m_hideAppleImageGroup;
    public GameObject m_treeImageGroup;
    public Text m_numberText;
    public Text m_showAlertText;
    public Text m_explainText;
    public Text m_readingText;
    List<Vector2> m_initPos;
    Vector3 m_lastAcceleration;
    private bool m_isInit = false;
    bool m_answerRightOrNot = false;
    float m_shakeCount = 0f;
    private int m_numberCount = 0;

    public override void PrepareView()
    {
        m_answerRightOrNot = false;
        m_numberCount = 0;
        m_numberText.text = "0";
        m_readingText.text = string.Empty;
        // Captures each apple's anchored position once and hides it; later calls reuse the list,
        // whose order matches child order during the reveal.
        if (!m_isInit) {
            m_isInit = true;
            m_initPos = new List<Vector2>();
            foreach(Transform tran in m_hideAppleImageGroup.transform) {
                m_initPos.Add(tran.GetComponent<RectTransform>().anchoredPosition);
                tran.gameObject.SetActive(false);
            }
        }

        var count = 0;
        foreach (Transform tran in m_hideAppleImageGroup.transform) {
            tran.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            tran.GetComponent<RectTransform>().localScale = Vector3.one;
            count++;
        }
        m_shakeCount = 0;
        m_lastAcceleration = Input.acceleration;
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
        m_explainText.color = new Color(m_explainText.color.r, m_explainText.color.g, m_explainText.color.b, 0);
    }
    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectShake");
        StartCoroutine("DetectShake");
    }

    public void OnMinusButton() {
        if (m_numberCount == 0) {
            return;
        }
        m_numberCount--;
        m_numberText.text = string.Format("{0}", m_numberCount);
    }
    public void OnPlusButton() {
        m_numberCount++;
        m_numberText.text = string.Format("{0}", m_numberCount);
    }

    public void OnOKButton() {

        int enteredNumber = int.Parse(m_numberText.text);

        // With no shake recorded, OK on an unsolved stage is wrong and shows the alert instead of
        // checking the number.
        if (m_shakeCount == 0 && GM.StageData.Get().isSolved == false) {
            AnswerWrong();
            StopCoroutine("ShowTextAnimation");
            StartCoroutine("ShowTextAnimation");
            return;
        }

        if(enteredNumber == 7)
            AnswerRight();
        else
            AnswerWrong();
    }

    IEnumerator DetectShake() {
        if (m_view.activeSelf == false || IsGameOver) {
            yield break;
        }

        while (true) {
            // In the editor the count is forced to 1, so the reveal fires on the first frame.
            if (Application.isEditor) {
                m_shakeCount = 1;
            }

            // Accumulates time spent above magnitude 1.5; at 60 fps each frame adds about 0.017,
            // so roughly 31 strong frames pass the 0.5 threshold.
            if (Input.acceleration.magnitude > 1.5f) {
                m_shakeCount += Time.deltaTime;
            }

            // Shows the reading to one decimal, such as x:0.1,y:-0.9,z:0.3, except when y is
            // negative and z is at most -0.5.
            if (Input.acceleration.y >= 0 || Input.acceleration.z > -0.5f)
                m_readingText.text = string.Format("x:{0:F1},y:{1:F1},z:{2:F1}", Input.acceleration.x, Input.acceleration.y, Input.acceleration.z);
            else
                m_readingText.text = string.Empty;

            // && binds tighter than ||, so a solved stage triggers the reveal without shaking.
            // Stopping by name from inside lets this pass finish, and the coroutine ends at its
            // yield.
            if (m_shakeCount > 0.5f && m_answerRightOrNot == false || GM.StageData.Get().isSolved) {
                var count = 0;
                m_answerRightOrNot = true;
                StopCoroutine("DetectShake");
                StartCoroutine("ShowExplainText");
                foreach (Transform tran in m_hideAppleImageGroup.transform) {
                    tran.gameObject.SetActive(true);
                    LeanTween.move(tran.GetComponent<RectTransform>(), m_initPos[count], 0.2f);
                    count++;
                }
                foreach (Transform tran in m_treeImageGroup.transform) {
                    LeanTween.moveY(tran.GetComponent<RectTransform>(), -357, 0.2f);
                }
                Singleton<OGAudioMgr>.Instance.PlaySfx(GM.GameMgr.Audios.BtnClickSFX);
            }

            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator ShowExplainText() {
        yield return new WaitForSeconds(0.5f);

        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1, 0.5f).setEase(LeanTweenType.easeInOutSine);
    }


    /// <summary>
    /// Restarts the alert: cancels running tweens, sets alpha to 0, fades in over 0.5 s, holds
    /// until 4.5 s, then fades out in 0.1 s.
    /// </summary>
    IEnumerator ShowTextAnimation(){
        LeanTween.cancel(m_showAlertText.gameObject);
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0);
        LeanTween.textAlpha(m_showAlertText.rectTransform, 1f, 0.5f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(4.5f);
        LeanTween.textAlpha(m_showAlertText.rectTransform, 0f, 0.1f).setEase(LeanTweenType.easeInSine);
    }
}

/*
 * Candle puzzle: the player drags a match onto one of three candles, then tilts the device so all
 * flames lean, and a lit flame that reaches a neighbour's ignition panel lights that candle.
 * OnMatchDrag handles the match lighting, and FixedUpdate handles tilt, spreading and the verdict.
 * The match must light the middle candle B and the tilt must then spread fire to A or C. An end
 * candle that lights both others in one step is wrong, and the stage resets after 1 s.
 * FireAnimation flickers each lit flame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Stage029 : BaseStage {
    public GameObject m_fireOnCandleA;
    public GameObject m_fireOnCandleB;
    public GameObject m_fireOnCandleC;
    public GameObject m_matchGroup;
    public GameObject m_fireOnMatch;
    public Text m_readingText;
    public Text m_explainText;
    public RectTransform m_litOnFireAPanel;
    public RectTransform m_litOnFireBPanel;
    public RectTransform m_litOnFireCPanel;
    public RectTransform m_ignitionOnCandleAPanel;
    public RectTransform m_ignitionOnCandleBPanel;
    public RectTransform m_ignitionOnCandleCPanel;
    /// <summary>
    /// Raw target angle from the previous physics step, averaged with the current one; reset to 0
    /// whenever the tilt is within ±0.5.
    /// </summary>
    float m_lastAngle = 0f;
    bool m_isStagePass = false;
    bool m_isStageWrong = false;
    /// <summary>
    /// Set once the match lights any candle; it hides the match, blocks further drags and lets
    /// FixedUpdate start spreading flame.
    /// </summary>
    bool m_isCandleLight = false;
    /// <summary>
    /// Record which candle the match lit directly; FixedUpdate uses them to choose pass or wrong.
    /// </summary>
    bool m_isMatchLightCandleA = false;
    bool m_isMatchLightCandleB = false;
    bool m_isMatchLightCandleC = false;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_fireOnCandleA.SetActive(false);
        m_fireOnCandleB.SetActive(false);
        m_fireOnCandleC.SetActive(false);
        m_matchGroup.SetActive(true);
        m_fireOnMatch.SetActive(true);
        m_lastAngle = 0f;
        m_isStagePass = false;
        m_isStageWrong = false;
        m_isCandleLight = false;
        m_isMatchLightCandleA = false;
        m_isMatchLightCandleB = false;
        m_isMatchLightCandleC = false;
        m_fireOnCandleA.transform.rotation = new Quaternion(0,0,0,1);
        m_fireOnCandleB.transform.rotation = new Quaternion(0,0,0,1);
        m_fireOnCandleC.transform.rotation = new Quaternion(0,0,0,1);
        m_fireOnMatch.transform.rotation = new Quaternion(0,0,0,1);
        // The match group goes back to its start position at (434, 480).
        m_matchGroup.transform.localPosition = new Vector3(434,480);

    }
    public override void StartStage()
    {
        base.StartStage();
        // Stopping by name ends every FireAnimation running on this object, candle flames
        // included, before the match flicker restarts.
        StopCoroutine("FireAnimation");
        StartCoroutine("FireAnimation", m_fireOnMatch.gameObject);
    }

    public void OnMatchDrag(BaseEventData eventData) {
        if (m_isCandleLight || m_isStagePass || m_isStageWrong)
            return;

        PointerEventData data = eventData as PointerEventData;
        var pointerDelta = data.delta;
        // The drag handler sits on a child, so its parent, the whole match group, is what moves.
        var draggedGroup = data.pointerDrag.transform.parent.gameObject;
        // Clamps the group into x from -500 to 600 and y from -850 to 800 before the new delta is
        // added.
        if(draggedGroup.GetComponent<RectTransform>().anchoredPosition.y > 800){
            draggedGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(draggedGroup.GetComponent<RectTransform>().anchoredPosition.x, 800);
        }
        if(draggedGroup.GetComponent<RectTransform>().anchoredPosition.y < -850){
            draggedGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(draggedGroup.GetComponent<RectTransform>().anchoredPosition.x, -850);
        }
        if(draggedGroup.GetComponent<RectTransform>().anchoredPosition.x > 600){
            draggedGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(600,draggedGroup.GetComponent<RectTransform>().anchoredPosition.y);
        }
        if(draggedGroup.GetComponent<RectTransform>().anchoredPosition.x < -500){
            draggedGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(-500, draggedGroup.GetComponent<RectTransform>().anchoredPosition.y);
        }
        draggedGroup.GetComponent<RectTransform>().anchoredPosition += pointerDelta * (2272f / Screen.height);

        m_fireOnMatch.SetActive(true);
        // Tests the world position of the group's child named Fire Panel against each candle's
        // ignition panel; if it overlaps several, each of them lights in this same call.
        if (IsMatchInIgnitionOnCandlePanel(m_ignitionOnCandleAPanel, draggedGroup.transform.Find("Fire Panel").position)) {
            m_fireOnCandleA.SetActive(true);
            m_isMatchLightCandleA = true;
            m_isCandleLight = true;
            StartCoroutine("FireAnimation", m_fireOnCandleA.gameObject);
        }
        if (IsMatchInIgnitionOnCandlePanel(m_ignitionOnCandleBPanel, draggedGroup.transform.Find("Fire Panel").position)) {
            m_fireOnCandleB.SetActive(true);
            m_isMatchLightCandleB = true;
            m_isCandleLight = true;
            StartCoroutine("FireAnimation", m_fireOnCandleB.gameObject);
        }
        if (IsMatchInIgnitionOnCandlePanel(m_ignitionOnCandleCPanel, draggedGroup.transform.Find("Fire Panel").position)) {
            m_fireOnCandleC.SetActive(true);
            m_isMatchLightCandleC = true;
            m_isCandleLight = true;
            StartCoroutine("FireAnimation", m_fireOnCandleC.gameObject);
        }
        
        if (m_isCandleLight) {
            m_matchGroup.SetActive(false);
            m_fireOnMatch.SetActive(false);
        }

    }

    void FixedUpdate() {
        // Runs every physics step; tilt is applied before the pass and wrong checks, so flames
        // keep leaning after either.
        if (m_view.activeSelf == false || IsGameOver) {
            return;
        }

        bool needOnA = false;
        bool needOnB = false;
        bool needOnC = false;

        // Tilt above 0.5 targets -90 times x, averaged half and half with the previous target.
        // Example: previous -54 (x 0.6), now x 0.8 gives -72, so all four flames rotate to -63
        // about Vector3.back.
        if(Input.acceleration.x >= 0f){
            if(Input.acceleration.x > 0.5f)
            {
                var targetAngle = Input.acceleration.x * -90;
                var smoothedAngle = m_lastAngle * 0.5f + targetAngle  * 0.5f;
                m_fireOnMatch.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.back);
                m_fireOnCandleA.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.back);
                m_fireOnCandleB.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.back);
                m_fireOnCandleC.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.back);
                m_lastAngle = targetAngle;
            }
            else{
                // Between 0 and 0.5 the flames stand upright and the history is cleared, so the
                // next strong tilt averages from 0.
                m_fireOnCandleA.transform.rotation = new Quaternion(0,0,0,1);
                m_fireOnCandleB.transform.rotation = new Quaternion(0,0,0,1);
                m_fireOnCandleC.transform.rotation = new Quaternion(0,0,0,1);
                m_fireOnMatch.transform.rotation = new Quaternion(0,0,0,1);
                m_lastAngle = 0f;
                
            }
        }

        // Tilt below -0.5 mirrors the right case: x -0.8 gives -72, applied about Vector3.forward,
        // so the flames lean the other way.
        if(Input.acceleration.x < -0.5f){
            {
                var targetAngle = Input.acceleration.x * 90;
                var smoothedAngle = m_lastAngle * 0.5f + targetAngle  * 0.5f;
                m_fireOnMatch.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.forward);
                m_fireOnCandleA.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.forward);
                m_fireOnCandleB.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.forward);
                m_fireOnCandleC.transform.rotation = Quaternion.AngleAxis(smoothedAngle, Vector3.forward);
                m_lastAngle = targetAngle;
            }
        }

        if(Input.acceleration.x <= 0f && Input.acceleration.x >= -0.5f){
            m_fireOnCandleA.transform.rotation = new Quaternion(0,0,0,1);
            m_fireOnCandleB.transform.rotation = new Quaternion(0,0,0,1);
            m_fireOnCandleC.transform.rotation = new Quaternion(0,0,0,1);
            m_fireOnMatch.transform.rotation = new Quaternion(0,0,0,1);
            m_lastAngle = 0f;
        }

        if (m_isStagePass)
            return;

        if (m_isStageWrong)
            return;

        // Spreading starts only after the match has lit a candle; pass or wrong states stop it
        // until PrepareView.
        if (!m_isCandleLight)
            return;
        // Each check asks whether a lit candle's lit-fire panel lies inside a neighbour's ignition
        // panel. A spreads to B, B to A or C, and C to B; that last case also lights A in the same
        // step.
        if (IsFireInIgnitionOnCandlePanel(m_ignitionOnCandleBPanel, m_litOnFireAPanel.transform.position) && m_fireOnCandleA.activeSelf) {
            m_fireOnCandleB.SetActive(true);
            needOnB = true;
            StartCoroutine("FireAnimation", m_fireOnCandleB.gameObject);
        }
        if (IsFireInIgnitionOnCandlePanel(m_ignitionOnCandleAPanel, m_litOnFireBPanel.transform.position) && m_fireOnCandleB.activeSelf) {
            m_fireOnCandleA.SetActive(true);
            needOnA = true;
            StartCoroutine("FireAnimation", m_fireOnCandleA.gameObject);
        }
        if (IsFireInIgnitionOnCandlePanel(m_ignitionOnCandleBPanel, m_litOnFireCPanel.transform.position) && m_fireOnCandleC.activeSelf) {
            m_fireOnCandleB.SetActive(true);
            needOnB = true;
            StartCoroutine("FireAnimation", m_fireOnCandleB.gameObject);
            m_fireOnCandleA.SetActive(true);
            needOnA = true;
            StartCoroutine("FireAnimation", m_fireOnCandleA.gameObject);
        }
        if (IsFireInIgnitionOnCandlePanel(m_ignitionOnCandleCPanel, m_litOnFireBPanel.transform.position) && m_fireOnCandleB.activeSelf) {
            m_fireOnCandleC.SetActive(true);
            needOnC = true;
            StartCoroutine("FireAnimation", m_fireOnCandleC.gameObject);
        }
        
        // Pass needs the match to have lit B and this step to light A or C; the verdict then waits
        // 1 s in DelayPassStage.
        if (m_isMatchLightCandleB) {
            if (needOnA == true || needOnC == true) {
                m_isStagePass = true;
                StopCoroutine("DelayPassStage");
                StartCoroutine("DelayPassStage");
            }
        }
        // Wrong when the match lit A and one step lights both B and C. B is switched on earlier in
        // this same step, so B's check toward C can succeed at once.
        if (m_isMatchLightCandleA && needOnB && needOnC) {
            m_isStageWrong = true;
            StopCoroutine("DelayWrong");
            StartCoroutine("DelayWrong");
        }
        if(m_isMatchLightCandleC && needOnB && needOnA) {
                m_isStageWrong = true;
                StopCoroutine("DelayWrong");
                StartCoroutine("DelayWrong");
        }
    }

    /// <summary>
    /// Straightens the candle flames, though not the match flame, waits 1 s, then reports the right
    /// answer.
    /// </summary>
    IEnumerator DelayPassStage() {
        m_fireOnCandleA.transform.rotation = new Quaternion(0,0,0,1);
        m_fireOnCandleB.transform.rotation = new Quaternion(0,0,0,1);
        m_fireOnCandleC.transform.rotation = new Quaternion(0,0,0,1);
        yield return new WaitForSeconds(1f);
        AnswerRight();
    }

    /// <summary>
    /// World-space box test: the panel's rect half-size is scaled by 0.01 before comparing. For a
    /// 200-wide panel at x 3, x must be from 2 inclusive to 4 exclusive; y works the same way.
    /// </summary>
    bool IsMatchInIgnitionOnCandlePanel(RectTransform panel, Vector3 pos) {
        bool isInside = false;
        if (pos.x >= panel.transform.position.x - panel.rect.width * 0.5f * 0.01f && pos.x < panel.transform.position.x + panel.rect.width * 0.5f * 0.01f)
            if (pos.y >= panel.transform.position.y - panel.rect.height * 0.5f * 0.01f && pos.y < panel.transform.position.y + panel.rect.height * 0.5f * 0.01f) {
                isInside = true;
            }
        return isInside;
    }

    /// <summary>
    /// Same box test as IsMatchInIgnitionOnCandlePanel, used for flame-to-candle spreading.
    /// </summary>
    bool IsFireInIgnitionOnCandlePanel(RectTransform panel, Vector3 pos) {
        bool isInside = false;
        if (pos.x >= panel.transform.position.x - panel.rect.width * 0.5f * 0.01f && pos.x < panel.transform.position.x + panel.rect.width * 0.5f * 0.01f)
            if (pos.y >= panel.transform.position.y - panel.rect.height * 0.5f * 0.01f && pos.y < panel.transform.position.y + panel.rect.height * 0.5f * 0.01f) {
                isInside = true;
            }
        return isInside;
    }

    public override void ShowExplain()
    {
        m_fireOnCandleA.transform.rotation = new Quaternion(0,0,0,1);
        m_fireOnCandleB.transform.rotation = new Quaternion(0,0,0,1);
        m_fireOnCandleC.transform.rotation = new Quaternion(0,0,0,1);
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
    }

    /// <summary>
    /// Flickers one flame forever. Range(0, 1000) splits evenly, so half the loops scale to 1.1 and
    /// back, and the rest turn 5 degrees about z and back, each half taking 0.1 s. Then it rests a
    /// random 1 to 5 s. It ends only when stopped by name.
    /// </summary>
    IEnumerator FireAnimation(GameObject obj) {
        float time = 0.1f;
        float randomTime = 0f;
        int randomPattern = 0;
        while (true) {
            randomPattern = UnityEngine.Random.Range(0, 1000);
            if (randomPattern >= 500) {
                LeanTween.scale(obj, Vector3.one * 1.1f, time).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(time);
                LeanTween.scale(obj, Vector3.one, time).setEase(LeanTweenType.easeInSine);
            }
            else {
                LeanTween.rotateAround(obj, new Vector3(0, 0, 1), 5, time).setEase(LeanTweenType.easeOutSine);
                yield return new WaitForSeconds(time);
                LeanTween.rotateAround(obj, new Vector3(0, 0, 1), -5, time).setEase(LeanTweenType.easeOutSine);
            }
            randomTime = UnityEngine.Random.Range(1f, 5f);
            yield return new WaitForSeconds(randomTime);
        }
    }
    /// <summary>
    /// Reports the wrong answer at once, waits 1 s, then clears the flag and calls PrepareView to
    /// put the flames out, reset the flags and return the match.
    /// </summary>
    IEnumerator DelayWrong(){
        AnswerWrong();
        yield return new WaitForSeconds(1f);
        m_isStageWrong = false;
        PrepareView();
    }
}

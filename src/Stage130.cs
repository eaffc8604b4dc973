/*
 * Runs a two-figure punching stage. A long horizontal swipe on the touch panel, or a tilt that
 * pushes the filtered x acceleration low enough, sets m_isTurnFaceToAnySide, and that flag decides
 * what a punch button plays. With the flag set, a ManB*PunchAnimation lands a hit on man A and
 * ends in AnswerRight. Without it, a ManADodge*PunchAnimation plays a dodge and calls AnswerWrong,
 * whose callback re-enables the buttons and restarts the idle loops. Every coroutine is started
 * and stopped by string name, because Unity's StopCoroutine(string) only stops coroutines started
 * through the string overload; m_isAnimation locks the buttons and m_isGameStart gates the tilt
 * handling in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System.Collections;
using System.Collections.Generic;

public class Stage130 : BaseStage {
    public GameObject m_manARightPunchGroup;
    public GameObject m_manARightArm;
    public Image m_manARightFistImage;
    public GameObject m_manALeftPunchGroup;
    public GameObject m_manALeftArm;
    public Image m_manALeftFistImage;

    public GameObject m_manANormalFaceGroup;
    public GameObject m_manAHitFaceGroup;
    public GameObject m_manAFaceToRightGroup;
    public GameObject m_manAFaceToLeftGroup;

    public GameObject m_manARightFistGroup;
    public GameObject m_manALeftFistGroup;
    public GameObject m_manABody;

    public Image m_manBHeadImage;

    public GameObject m_manBFaceToRightGroup;
    public GameObject m_manBFaceToLeftGroup;

    public GameObject m_manBHitRightFaceGroup;
    public GameObject m_manBHitLeftFaceGroup;

    public GameObject m_manBRightPunchGroup;
    public GameObject m_manBRightArm;
    public Image m_manBPunchGroupRightFistImage;
    public GameObject m_manBLeftPunchGroup;
    public GameObject m_manBLeftArm;
    public Image m_manBPunchGroupLeftFistImage;

    public GameObject m_manBRightFistGroup;
    public Image m_manBFistGroupRightFistImage;
    public GameObject m_manBLeftFistGroup;
    public Image m_manBFistGroupLeftFistImage;

    public GameObject m_manBBody;

    public Image m_punchStar;

    public Button m_rightPunchButton;
    public Button m_leftPunchButton;

    public Text m_exclamationMarkText;

    /// <summary>
    /// Canvas-space start and latest point of the current swipe; both are zero between gestures and
    /// are compared in OnTouchPanelPointerUp.
    /// </summary>
    private Vector3 m_firstPosition = new Vector3();
    private Vector3 m_lastPosition = new Vector3();

    /// <summary>
    /// Minimum swipe length in canvas units that counts as a head turn; PrepareView sets it to 200.
    /// </summary>
    private float m_overSpecificDistance;
    
    /// <summary>
    /// Smoothing factor of the low-pass filter in Update; the same 0.1 value is also passed as a
    /// tween duration, a wait time and a collapsed arm scale throughout the animations.
    /// </summary>
    private const float AccelLowPass = 0.1f;
    /// <summary>
    /// Only the x component is ever written; _accelerationPrevious holds last frame's filtered
    /// value for the next blend.
    /// </summary>
    private Vector3 _acceleration = Vector3.zero;
    private Vector3 _accelerationPrevious = Vector3.zero;

    /// <summary>
    /// Readout that Update rewrites every frame with the rotate object's x position and the
    /// filtered acceleration.
    /// </summary>
    public Text m_text;
    
    /// <summary>
    /// Its anchored x is driven by the filtered tilt in Update, and crossing set x thresholds
    /// starts or stops the heart loop.
    /// </summary>
    public RectTransform m_rotateObject;
    public GameObject m_heartGroup;
    public GameObject m_headStarGroup;
    public Image m_headStar01Image;
    public Image m_headStar02Image;
    public Image m_headStar03Image;
    public Image m_headStar04Image;

    /// <summary>
    /// Seconds for each half of a head star's swing; stars are also staggered by half of this
    /// value. PrepareView sets it to 1.
    /// </summary>
    private float m_headStarAnimationTime;

    /// <summary>
    /// True while man B is turned away (after a swipe or in the tilt zone); a punch pressed while
    /// it is true lands instead of being dodged.
    /// </summary>
    private bool m_isTurnFaceToAnySide;
    /// <summary>
    /// Set by the first punch press and cleared only in the AnswerWrong callbacks, so repeated
    /// presses during a sequence are ignored.
    /// </summary>
    private bool m_isAnimation = false;
    /// <summary>
    /// Gates the tilt logic in Update; StartStage sets it and the landing punch sequences clear it.
    /// </summary>
    private bool m_isGameStart = false;
    /// <summary>
    /// True while WomanBlinkEyeAnimation is running, so Update starts the heart loop once per entry
    /// into the tilt zone and stops it once on leaving.
    /// </summary>
    private bool m_isWomanBlinkEyeAnimaiton = false;

    
    /// <summary>
    /// Restores every figure to its idle pose and clears all flags, so the stage starts with no
    /// turn, no running sequence and the tilt logic gated off.
    /// </summary>
    public override void PrepareView() {
        m_headStarAnimationTime = 1;

        m_manARightPunchGroup.SetActive(false);
        m_manALeftPunchGroup.SetActive(false);

        m_manANormalFaceGroup.SetActive(true);
        m_manAHitFaceGroup.SetActive(false);
        m_manAFaceToRightGroup.SetActive(false);
        m_manAFaceToLeftGroup.SetActive(false);

        m_manARightFistGroup.SetActive(true);
        m_manALeftFistGroup.SetActive(true);

        m_manBHeadImage.gameObject.SetActive(true);
        m_manBFaceToRightGroup.SetActive(false);
        m_manBFaceToLeftGroup.SetActive(false);
        
        m_manBRightPunchGroup.SetActive(false);
        m_manBLeftPunchGroup.SetActive(false);
        m_manBRightFistGroup.SetActive(true);
        m_manBLeftFistGroup.SetActive(true);

        m_overSpecificDistance = 200;
        m_isTurnFaceToAnySide = false;
        m_isAnimation = false;
        m_isGameStart = false;

        // The punch star is hidden by zero scale instead of deactivation, so the punch sequences
        // only need to tween its scale up.
        m_punchStar.transform.localScale = Vector3.zero;

        m_firstPosition = new Vector3();
        m_lastPosition = new Vector3();

        m_exclamationMarkText.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Opens the tilt gate and starts both endless idle loops by name so the punch handlers can
    /// stop them by name.
    /// </summary>
    public override void StartStage() {
        base.StartStage();

        m_isGameStart = true;

        StartCoroutine("ManABodyAndFistAnimation");
        StartCoroutine("ManBBodyAnimation");
    }

    public override void EndStage() {
        base.EndStage();
    }
    
    /// <summary>
    /// Both points are set to the press position, so a tap with no drag measures a distance of 0
    /// and never turns the head.
    /// </summary>
    public void OnTouchPanelPointerDown(BaseEventData baseEventData) {
        var pointerEventData = (PointerEventData)baseEventData;
        
        m_firstPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
        m_lastPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
    }

    public void OnTouchPanelDrag(BaseEventData baseEventData) {
        var pointerEventData = (PointerEventData)baseEventData;

        m_lastPosition = GameHelper.ToCanvasPoint(pointerEventData.position);
    }
    
    /// <summary>
    /// Example: press at x 100 and release at x 400 gives distance 300 &gt; 200 and first.x -
    /// last.x = -300 &lt; 0, so the head turns with "TurnRight"; a 150-unit swipe does nothing.
    /// </summary>
    public void OnTouchPanelPointerUp(BaseEventData baseEventData) {
        if (Vector3.Distance(m_firstPosition, m_lastPosition) > m_overSpecificDistance) {
            // Hides man B's plain head so the turned-face group enabled by TurnHeadAnimation shows
            // in its place.
            m_manBHeadImage.gameObject.SetActive(false);

            // Both turn coroutines are stopped first so a new swipe restarts the turn and its
            // timed turn-back instead of running alongside an older one.
            this.StopCoroutine("TurnBackHeadAnimation");
            this.StopCoroutine("TurnHeadAnimation");

            if(m_firstPosition.x - m_lastPosition.x < 0) {
                this.StartCoroutine("TurnHeadAnimation", "TurnRight");
            }
            else {
                this.StartCoroutine("TurnHeadAnimation", "TurnLeft");
            }

            // The flag is set at once on release, before TurnHeadAnimation's 0.3 s delay, so a
            // punch pressed right after the swipe already lands.
            m_isTurnFaceToAnySide = true;
        }

        // Clearing both points leaves no leftover swipe for the next gesture.
        m_firstPosition = new Vector3();
        m_lastPosition = new Vector3();
    }

    /// <summary>
    /// Locks both buttons and then branches on the turn flag: landing punch if man B is turned
    /// away, dodge otherwise. The idle loops are stopped in both branches.
    /// </summary>
    public void OnRightPunchButtonPointerDown() {
        if(m_isAnimation) {
            return;
        }

        m_rightPunchButton.interactable = false;
        m_leftPunchButton.interactable = false;

        m_isAnimation = true;
        
        if(m_isTurnFaceToAnySide) {
            StopCoroutine("ManABodyAndFistAnimation");
            StopCoroutine("ManBBodyAnimation");

            // Stopping the turn-back keeps man B turned away for the whole landing sequence
            // instead of snapping back after its 1 s timer.
            StopCoroutine("TurnBackHeadAnimation");
            this.StartCoroutine("ManBRightPunchAnimation");

            m_manANormalFaceGroup.SetActive(false);
        }
        else {
            StopCoroutine("ManABodyAndFistAnimation");
            StopCoroutine("ManBBodyAnimation");

            this.StartCoroutine("ManADodgeRightPunchAnimation");
        }
    }

    /// <summary>
    /// Mirror of OnRightPunchButtonPointerDown for the left side, with the same lock and the same
    /// choice between a landing punch and a dodge.
    /// </summary>
    public void OnLeftPunchButtonPointerDown() {
        if (m_isAnimation) {
            return;
        }

        m_rightPunchButton.interactable = false;
        m_leftPunchButton.interactable = false;

        m_isAnimation = true;
        
        if(m_isTurnFaceToAnySide) {
            StopCoroutine("ManABodyAndFistAnimation");
            StopCoroutine("ManBBodyAnimation");

            StopCoroutine("TurnBackHeadAnimation");
            this.StartCoroutine("ManBLeftPunchAnimation");

            m_manANormalFaceGroup.SetActive(false);
        }
        else {
            StopCoroutine("ManABodyAndFistAnimation");
            StopCoroutine("ManBBodyAnimation");

            this.StartCoroutine("ManADodgeLeftPunchAnimation");
        }
    }
    
    /// <summary>
    /// Landing right punch: m_isGameStart is cleared first so Update's tilt handling cannot change
    /// faces mid-sequence. Timing is 0.05 s extend, 0.6 s hold, 0.1 s star shrink, 0.1 s retract,
    /// then 1 s before AnswerRight, about 1.85 s in total.
    /// </summary>
    private IEnumerator ManBRightPunchAnimation() {
        m_isGameStart = false;

        m_manBRightFistGroup.SetActive(false);
        m_manBRightPunchGroup.SetActive(true);

        // The arm starts collapsed to 0.1 in y and grows to full length over 0.05 s while the fist
        // image rises from y 198 to 647, so the fist stays at the arm's tip.
        m_manBRightArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manBPunchGroupRightFistImage.transform.localPosition = new Vector3(19, 198);

        LeanTween.scaleY(m_manBRightArm, 1, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupRightFistImage.gameObject, 647, 0.05f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.05f);

        Handheld.Vibrate();
        
        // All other man A face groups are turned off before the hit face is shown, whichever of
        // them the swipe or tilt had left active.
        m_manANormalFaceGroup.SetActive(false);
        m_manAFaceToLeftGroup.SetActive(false);
        m_manAFaceToRightGroup.SetActive(false);
        m_manAHitFaceGroup.SetActive(true);

        // Rotation is reset before the relative 45 degree rotateAround so repeated hits do not
        // stack angles.
        m_manAHitFaceGroup.transform.localRotation = Quaternion.identity;
        m_exclamationMarkText.gameObject.SetActive(false);

        LeanTween.rotateAround(m_manAHitFaceGroup, Vector3.forward, 45, AccelLowPass).setEase(LeanTweenType.easeOutBounce);

        m_punchStar.transform.localScale = Vector3.zero;
        m_punchStar.transform.localPosition = new Vector3(100, 485);
        LeanTween.scale(m_punchStar.gameObject, Vector3.one * 1.5f, 0.3f).setEase(LeanTweenType.easeOutElastic);

        // Starts the four staggered head stars over man A.
        this.StartCoroutine("CallHeadStarAnimation");

        // Man A's idle fist groups are swapped for both punch groups while the hit is shown.
        m_manARightFistGroup.SetActive(false);
        m_manALeftFistGroup.SetActive(false);
        m_manARightPunchGroup.SetActive(true);
        m_manALeftPunchGroup.SetActive(true);

        yield return new WaitForSeconds(0.6f);

        LeanTween.scale(m_punchStar.gameObject, Vector3.zero, AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(AccelLowPass);

        // Retract mirrors the extend: arm back to 0.1 and fist back to 198, after which the idle
        // fist group replaces the punch group.
        LeanTween.scaleY(m_manBRightArm, AccelLowPass, AccelLowPass).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupRightFistImage.gameObject, 198, AccelLowPass).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(AccelLowPass);

        m_manBRightFistGroup.SetActive(true);
        m_manBRightPunchGroup.SetActive(false);
        
        yield return new WaitForSeconds(1f);

        AnswerRight();
    }

    /// <summary>
    /// Left-side mirror of ManBRightPunchAnimation: x positions are negated (-19, -100) and the hit
    /// face rotates -45 degrees; timing and the closing AnswerRight are the same.
    /// </summary>
    private IEnumerator ManBLeftPunchAnimation() {
        m_isGameStart = false;

        m_manBLeftFistGroup.SetActive(false);
        m_manBLeftPunchGroup.SetActive(true);

        m_manBLeftArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manBPunchGroupLeftFistImage.transform.localPosition = new Vector3(-19, 198);

        LeanTween.scaleY(m_manBLeftArm, 1, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupLeftFistImage.gameObject, 647, 0.05f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.05f);

        Handheld.Vibrate();

        m_manANormalFaceGroup.SetActive(false);
        m_manAFaceToLeftGroup.SetActive(false);
        m_manAFaceToRightGroup.SetActive(false);
        m_manAHitFaceGroup.SetActive(true);

        m_manAHitFaceGroup.transform.localRotation = Quaternion.identity;
        m_exclamationMarkText.gameObject.SetActive(false);

        LeanTween.rotateAround(m_manAHitFaceGroup, Vector3.forward, -45, AccelLowPass).setEase(LeanTweenType.easeOutBounce);

        m_punchStar.transform.localScale = Vector3.zero;
        m_punchStar.transform.localPosition = new Vector3(-100, 485);
        LeanTween.scale(m_punchStar.gameObject, Vector3.one * 1.5f, 0.3f).setEase(LeanTweenType.easeOutElastic);

        this.StartCoroutine("CallHeadStarAnimation");

        m_manARightFistGroup.SetActive(false);
        m_manALeftFistGroup.SetActive(false);
        m_manARightPunchGroup.SetActive(true);
        m_manALeftPunchGroup.SetActive(true);

        yield return new WaitForSeconds(0.6f);

        LeanTween.scale(m_punchStar.gameObject, Vector3.zero, AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(AccelLowPass);

        LeanTween.scaleY(m_manBLeftArm, AccelLowPass, AccelLowPass).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupLeftFistImage.gameObject, 198, AccelLowPass).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(AccelLowPass);

        m_manBLeftFistGroup.SetActive(true);
        m_manBLeftPunchGroup.SetActive(false);
        
        yield return new WaitForSeconds(1f);

        AnswerRight();
    }
    
    /// <summary>
    /// Dodged right punch: man B extends the arm while man A's face tilts 25 degrees and slides to
    /// x -40 in 0.05 s, holds 0.8 s, then both return. AnswerWrong's callback re-enables the
    /// buttons, restarts both idle loops and clears m_isAnimation.
    /// </summary>
    private IEnumerator ManADodgeRightPunchAnimation() {
        // Stopping ManBBodyAnimation does not cancel the tweens it already started, so man B's
        // body tweens are cancelled and its scale reset here.
        LeanTween.cancel(m_manBBody);
        m_manBBody.transform.localScale = Vector3.one;

        m_manBRightFistGroup.SetActive(false);
        m_manBRightPunchGroup.SetActive(true);

        m_manBRightArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manBPunchGroupRightFistImage.transform.localPosition = new Vector3(19, 198);
        // Resets the idle fist image that ManBBodyAnimation was moving, so it starts from a known
        // spot when the loop restarts.
        m_manBFistGroupRightFistImage.transform.localPosition = new Vector3(57, -60);

        LeanTween.scaleY(m_manBRightArm, 1, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupRightFistImage.gameObject, 647, 0.05f).setEase(LeanTweenType.easeOutBack);

        // Rotation and position are zeroed first because rotateAround is relative; the +25 here
        // and -25 later then bring the face back exactly to identity.
        m_manANormalFaceGroup.transform.localRotation = Quaternion.identity;
        m_manANormalFaceGroup.transform.localPosition = Vector3.zero;
        LeanTween.rotateAround(m_manANormalFaceGroup, Vector3.forward, 25, 0.05f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocal(m_manANormalFaceGroup, new Vector3(-40, 0), 0.05f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.8f);
        
        LeanTween.scaleY(m_manBRightArm, AccelLowPass, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupRightFistImage.gameObject, 198, 0.05f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.05f);

        LeanTween.rotateAround(m_manANormalFaceGroup, Vector3.forward, -25, AccelLowPass).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocal(m_manANormalFaceGroup, new Vector3(0, 0), AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(AccelLowPass);

        m_manBRightFistGroup.SetActive(true);
        m_manBRightPunchGroup.SetActive(false);
        // Leaves the hidden punch arm collapsed and its fist at 198, matching the state the next
        // punch sequence sets before extending.
        m_manBRightArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manBPunchGroupRightFistImage.transform.localPosition = new Vector3(19, 198);

        AnswerWrong(() => {
            m_rightPunchButton.interactable = true;
            m_leftPunchButton.interactable = true;

            StartCoroutine("ManABodyAndFistAnimation");
            StartCoroutine("ManBBodyAnimation");

            m_isAnimation = false;

            return;
        });
    }
    
    /// <summary>
    /// Left-side mirror of ManADodgeRightPunchAnimation: the face tilts -25 degrees and slides to x
    /// 40, the fist positions are negated, and the same AnswerWrong callback restores the idle
    /// state.
    /// </summary>
    private IEnumerator ManADodgeLeftPunchAnimation() {
        LeanTween.cancel(m_manBBody);
        m_manBBody.transform.localScale = Vector3.one;

        m_manBLeftFistGroup.SetActive(false);
        m_manBLeftPunchGroup.SetActive(true);

        m_manBLeftArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manBPunchGroupLeftFistImage.transform.localPosition = new Vector3(-19, 198);
        m_manBFistGroupLeftFistImage.transform.localPosition = new Vector3(-57, -60);

        LeanTween.scaleY(m_manBLeftArm, 1, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupLeftFistImage.gameObject, 647, 0.05f).setEase(LeanTweenType.easeOutBack);

        m_manANormalFaceGroup.transform.localRotation = Quaternion.identity;
        m_manANormalFaceGroup.transform.localPosition = Vector3.zero;
        LeanTween.rotateAround(m_manANormalFaceGroup, Vector3.forward, -25, 0.05f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocal(m_manANormalFaceGroup, new Vector3(40, 0), 0.05f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.8f);
        
        LeanTween.scaleY(m_manBLeftArm, AccelLowPass, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manBPunchGroupLeftFistImage.gameObject, 198, 0.05f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.05f);

        LeanTween.rotateAround(m_manANormalFaceGroup, Vector3.forward, 25, AccelLowPass).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveLocal(m_manANormalFaceGroup, new Vector3(0, 0), AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(AccelLowPass);

        m_manBLeftFistGroup.SetActive(true);
        m_manBLeftPunchGroup.SetActive(false);
        m_manBLeftArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manBPunchGroupLeftFistImage.transform.localPosition = new Vector3(-19, 198);

        AnswerWrong(() => {
            m_rightPunchButton.interactable = true;
            m_leftPunchButton.interactable = true;

            StartCoroutine("ManABodyAndFistAnimation");
            StartCoroutine("ManBBodyAnimation");

            m_isAnimation = false;

            return;
        });
    }
    
    /// <summary>
    /// Man A's right punch hitting man B: man B's left idle fist first lifts to y 28, man A's arm
    /// extends (fist from -97.3 to -367), man B's head is swapped for the left hit face rotated 45
    /// degrees, then everything retracts. It restarts only man A's idle loop before AnswerWrong,
    /// whose callback unlocks the buttons.
    /// </summary>
    private IEnumerator ManARightPunchAnimation() {
        m_manBFistGroupLeftFistImage.transform.localPosition = new Vector3(-57, -60);
        LeanTween.moveLocalY(m_manBFistGroupLeftFistImage.gameObject, 28, 0.05f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.05f);

        m_manARightFistGroup.SetActive(false);
        m_manARightPunchGroup.SetActive(true);

        // Same collapse-then-grow scheme as man B's punch, but with a negative y so the fist
        // travels downward.
        m_manARightArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manARightFistImage.transform.localPosition = new Vector3(0, -97.3f);
        LeanTween.scaleY(m_manARightArm, 1, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manARightFistImage.gameObject, -367, 0.05f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.05f);

        Handheld.Vibrate();

        // Hiding the plain head lets the hit-face group stand in for it until the head image is
        // restored near the end.
        m_manBHeadImage.gameObject.SetActive(false);
        m_manBHitLeftFaceGroup.SetActive(true);
        m_manBHitLeftFaceGroup.transform.localRotation = Quaternion.identity;
        LeanTween.rotateAround(m_manBHitLeftFaceGroup, Vector3.forward, 45, AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        m_punchStar.transform.localScale = Vector3.zero;
        m_punchStar.transform.localPosition = new Vector3(-100, -85);
        LeanTween.scale(m_punchStar.gameObject, Vector3.one * 1.5f, 0.3f).setEase(LeanTweenType.easeOutElastic);

        yield return new WaitForSeconds(0.6f);

        LeanTween.scale(m_punchStar.gameObject, Vector3.zero, AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(AccelLowPass);

        LeanTween.scaleY(m_manARightArm, AccelLowPass, AccelLowPass).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manARightFistImage.gameObject, -97.3f, AccelLowPass).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(AccelLowPass);

        m_manARightFistGroup.SetActive(true);
        m_manARightPunchGroup.SetActive(false);

        yield return new WaitForSeconds(AccelLowPass);

        m_manBHeadImage.gameObject.SetActive(true);
        m_manBHitLeftFaceGroup.SetActive(false);
        
        yield return new WaitForSeconds(AccelLowPass);

        // Returns man B's idle fist image to where ManBBodyAnimation expects it.
        m_manBFistGroupLeftFistImage.transform.localPosition = new Vector3(-57, -60);

        StartCoroutine("ManABodyAndFistAnimation");

        AnswerWrong(() => {
            m_rightPunchButton.interactable = true;
            m_leftPunchButton.interactable = true;
            
            m_isAnimation = false;

            return;
        });
    }

    /// <summary>
    /// Mirror of ManARightPunchAnimation with man A's left arm: man B's right idle fist lifts, the
    /// right hit face rotates -45 degrees and the star appears at x 100.
    /// </summary>
    private IEnumerator ManALeftPunchAnimation() {
        m_manBFistGroupRightFistImage.transform.localPosition = new Vector3(57, -60);
        LeanTween.moveLocalY(m_manBFistGroupRightFistImage.gameObject, 28, 0.05f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.05f);

        m_manALeftFistGroup.SetActive(false);
        m_manALeftPunchGroup.SetActive(true);

        m_manALeftArm.transform.localScale = new Vector3(1, AccelLowPass);
        m_manALeftFistImage.transform.localPosition = new Vector3(0, -97.3f);
        LeanTween.scaleY(m_manALeftArm, 1, 0.05f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manALeftFistImage.gameObject, -367, 0.05f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.05f);

        Handheld.Vibrate();

        m_manBHeadImage.gameObject.SetActive(false);        
        m_manBHitRightFaceGroup.SetActive(true);
        m_manBHitRightFaceGroup.transform.localRotation = Quaternion.identity;
        LeanTween.rotateAround(m_manBHitRightFaceGroup, Vector3.forward, -45, AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        m_punchStar.transform.localScale = Vector3.zero;
        m_punchStar.transform.localPosition = new Vector3(100, -85);
        LeanTween.scale(m_punchStar.gameObject, Vector3.one * 1.5f, 0.3f).setEase(LeanTweenType.easeOutElastic);

        yield return new WaitForSeconds(0.6f);

        LeanTween.scale(m_punchStar.gameObject, Vector3.zero, AccelLowPass).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(AccelLowPass);

        LeanTween.scaleY(m_manALeftArm, AccelLowPass, AccelLowPass).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(m_manALeftFistImage.gameObject, -97.3f, AccelLowPass).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(AccelLowPass);

        m_manALeftFistGroup.SetActive(true);
        m_manALeftPunchGroup.SetActive(false);

        yield return new WaitForSeconds(AccelLowPass);

        m_manBHeadImage.gameObject.SetActive(true);
        m_manBHitRightFaceGroup.SetActive(false);
        
        yield return new WaitForSeconds(AccelLowPass);

        m_manBFistGroupRightFistImage.transform.localPosition = new Vector3(57, -60);

        StartCoroutine("ManABodyAndFistAnimation");

        AnswerWrong(() => {
            m_rightPunchButton.interactable = true;
            m_leftPunchButton.interactable = true;

            m_isAnimation = false;

            return;
        });
    }
    
    /// <summary>
    /// Endless idle bob for man A: fists move to y 10 and y -10 while the body squashes to 0.98 and
    /// back. Each half is a 0.8 s tween plus 0.5 s hold, so one cycle is 2.6 s. It runs until
    /// stopped by name.
    /// </summary>
    private IEnumerator ManABodyAndFistAnimation() {
        float animationTime = 0.8f;
        
        while(true) {
            // Targets are absolute local y values, so stopping the loop mid-cycle and restarting
            // it simply resumes between 10 and -10.
            LeanTween.moveLocalY(m_manARightFistGroup, 10, animationTime);
            LeanTween.moveLocalY(m_manALeftFistGroup, 10, animationTime);

            LeanTween.scaleY(m_manABody, 0.98f, animationTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(animationTime + 0.5f);

            LeanTween.moveLocalY(m_manARightFistGroup, -10, animationTime);
            LeanTween.moveLocalY(m_manALeftFistGroup, -10, animationTime);

            LeanTween.scaleY(m_manABody, 1.00f, animationTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(animationTime + 0.5f);
        }
    }

    /// <summary>
    /// Endless idle breathing for man B: both idle fist images move between y -75 and -45 while the
    /// body scales between 0.95 and 1 over 2 s tweens. The waits are 2.1 s and 2.2 s, so each cycle
    /// takes 4.3 s and each tween finishes before the next starts.
    /// </summary>
    private IEnumerator ManBBodyAnimation() {
        float animationTime = 2f;

        while(true) {
            LeanTween.moveLocalY(m_manBFistGroupRightFistImage.gameObject, -75, animationTime);
            LeanTween.moveLocalY(m_manBFistGroupLeftFistImage.gameObject, -75, animationTime);

            LeanTween.scale(m_manBBody.gameObject, Vector3.one * 0.95f, animationTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(animationTime * 1.05f);

            LeanTween.moveLocalY(m_manBFistGroupRightFistImage.gameObject, -45, animationTime);
            LeanTween.moveLocalY(m_manBFistGroupLeftFistImage.gameObject, -45, animationTime);

            LeanTween.scale(m_manBBody.gameObject, Vector3.one, animationTime).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(animationTime * 1.10f);
        }
    }

    /// <summary>
    /// Only the exact string "TurnRight" selects the right-facing branch; any other value,
    /// including null, takes the left branch. After a 0.3 s delay, man A reacts to the opposite
    /// side with the exclamation mark above, then the timed turn-back is scheduled.
    /// </summary>
    private IEnumerator TurnHeadAnimation(string faceTo) {
        if(faceTo == "TurnRight") {
            this.m_manBFaceToRightGroup.SetActive(true);
            this.m_manBFaceToLeftGroup.SetActive(false);

            yield return new WaitForSeconds(0.3f);     
            
            m_exclamationMarkText.transform.localPosition = new Vector3(200, 550);
            m_exclamationMarkText.gameObject.SetActive(true);

            m_manANormalFaceGroup.SetActive(false);
            m_manAFaceToRightGroup.SetActive(false);
            m_manAFaceToLeftGroup.SetActive(true);
        }
        else {
            this.m_manBFaceToRightGroup.SetActive(false);
            this.m_manBFaceToLeftGroup.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            m_exclamationMarkText.transform.localPosition = new Vector3(-200, 550);
            m_exclamationMarkText.gameObject.SetActive(true);

            m_manANormalFaceGroup.SetActive(false);
            m_manAFaceToRightGroup.SetActive(true);
            m_manAFaceToLeftGroup.SetActive(false);
        }

        // The stop before the start ensures a single pending turn-back timer, even if a previous
        // one is still waiting.
        this.StopCoroutine("TurnBackHeadAnimation");
        this.StartCoroutine("TurnBackHeadAnimation");
    }
    
    /// <summary>
    /// After 1 s, man B's plain head returns; 0.3 s later, man A's normal face returns and the flag
    /// clears. A swipe therefore keeps punches landing for about 1.6 s (0.3 + 1 + 0.3).
    /// </summary>
    private IEnumerator TurnBackHeadAnimation() {
        yield return new WaitForSeconds(1f);

        m_manBHeadImage.gameObject.SetActive(true);        
        this.m_manBFaceToRightGroup.SetActive(false);
        this.m_manBFaceToLeftGroup.SetActive(false);

        yield return new WaitForSeconds(0.3f);

        m_exclamationMarkText.gameObject.SetActive(false);

        m_manANormalFaceGroup.SetActive(true);
        m_manAFaceToRightGroup.SetActive(false);
        m_manAFaceToLeftGroup.SetActive(false);

        m_isTurnFaceToAnySide = false;
    }

    /// <summary>
    /// Endless heart loop used while the tilt zone is held: the group grows from scale 0 at (-107,
    /// 71) to scale 1 at (-281, 264) over 1.5 s, wobbling 5 degrees, then resets and pauses 0.3 s,
    /// for a 1.8 s cycle.
    /// </summary>
    private IEnumerator WomanBlinkEyeAnimation() {
        m_heartGroup.transform.localPosition = new Vector3(-107, 71);
        m_heartGroup.transform.localScale = Vector3.zero;

        while (true) {
            LeanTween.moveLocal(m_heartGroup, new Vector3(-281, 264), 1.5f).setEase(LeanTweenType.easeInOutSine);
            // setLoopPingPong(-1) makes this wobble repeat without end, which is why the loop
            // cancels all tweens on the group before resetting it.
            LeanTween.rotateAround(m_heartGroup, Vector3.forward, 5, 0.3f).setEase(LeanTweenType.easeInOutSine).setLoopPingPong(-1);
            LeanTween.scale(m_heartGroup, Vector3.one, 1.5f).setEase(LeanTweenType.easeOutBack);

            yield return new WaitForSeconds(1.5f);

            LeanTween.cancel(m_heartGroup);

            m_heartGroup.transform.localPosition = new Vector3(-107, 71);
            m_heartGroup.transform.localScale = Vector3.zero;
            m_heartGroup.transform.localRotation = Quaternion.identity;

            yield return new WaitForSeconds(0.3f);
        }
    }
    
    /// <summary>
    /// Starts one HeadStarAnimation for each of i = 1 to 4, looking up children named with a
    /// two-digit index ("Head Star 01 Image" up to 04). They are staggered by half the star time,
    /// 0.5 s with the default of 1. A missing child makes Find return null and the .gameObject
    /// access throw.
    /// </summary>
    private IEnumerator CallHeadStarAnimation() {
        for(int i = 1; i < 5; i++) {
            this.StartCoroutine("HeadStarAnimation", m_headStarGroup.transform.Find( string.Format("Head Star {0:D2} Image", i)).gameObject);

            yield return new WaitForSeconds(m_headStarAnimationTime * 0.5f);
        }
    }
    
    /// <summary>
    /// Swings a star to x -150 and then x 150, each over m_headStarAnimationTime. A delayed second
    /// tween on each half makes y dip to -20 (or rise to 20) and return to 0, and scale pulse to
    /// 1.2 (or 0.8) and back. One full cycle takes twice the star time.
    /// </summary>
    private IEnumerator HeadStarAnimation(GameObject star) {
        star.SetActive(true);

        while(true) {
            LeanTween.moveLocalX(star, -150, m_headStarAnimationTime).setEase(LeanTweenType.easeInOutSine);

            LeanTween.moveLocalY(star, -20, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocalY(star, 0, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(m_headStarAnimationTime * 0.5f);

            LeanTween.scale(star, Vector3.one * 1.2f, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.scale(star, Vector3.one, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(m_headStarAnimationTime * 0.5f);

            yield return new WaitForSeconds(m_headStarAnimationTime);

            LeanTween.moveLocalX(star, 150, m_headStarAnimationTime).setEase(LeanTweenType.easeInOutSine);

            LeanTween.moveLocalY(star, 20, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocalY(star, 0, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(m_headStarAnimationTime * 0.5f);

            LeanTween.scale(star, Vector3.one * 0.8f, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.scale(star, Vector3.one, m_headStarAnimationTime * 0.5f).setEase(LeanTweenType.easeInOutSine).setDelay(m_headStarAnimationTime * 0.5f);

            yield return new WaitForSeconds(m_headStarAnimationTime);
        }
    }

    /// <summary>
    /// The filter runs and the readout updates every frame, before the game-over and start gates,
    /// so the smoothed value is already settled when the tilt logic turns on.
    /// </summary>
    private void Update() {
        // Example: from a previous value of 0 with a raw x of -1, the result is -0.1, then -0.19
        // on the next frame, approaching -1 by 10% of the gap each frame.
        _acceleration.x = Input.acceleration.x * AccelLowPass + _accelerationPrevious.x * (1.0f - AccelLowPass);
        _accelerationPrevious = _acceleration;

        m_text.text = string.Format("m_rotateObject.anchoredPosition.x = {0:F1}\n_acceleration.x {1:F1}\n", m_rotateObject.anchoredPosition.x, _acceleration.x);

        if (IsGameOver) {
            return;
        }

        if (!m_isGameStart) {
            return;
        }

        float threshold = -0.45f;
        
        if(_acceleration.x < threshold) {
            // The object only moves while the filtered x is below -0.45, by 3000 units per unit
            // past it. For example, x = -0.6 gives 3000 * (-0.15) = -450. Once x rises to -0.45 or
            // above, this block is skipped and the object keeps its last position.
            m_rotateObject.anchoredPosition = new Vector2(3000 * (_acceleration.x - threshold), m_rotateObject.anchoredPosition.y);

            float rotatePosition = -300;

            // Entering the zone needs x of -300 or less, meaning filtered acceleration of -0.55 or
            // less. The blink flag keeps this block from repeating every frame once it has run.
            if (m_rotateObject.anchoredPosition.x <= rotatePosition && !m_isWomanBlinkEyeAnimaiton) {
                m_text.text = string.Format("m_rotateObject.anchoredPosition.x = {0:F1}\n_acceleration.x {1:F1}\n開始轉頭", m_rotateObject.anchoredPosition.x, _acceleration.x);
                
                if (!m_isWomanBlinkEyeAnimaiton) {
                    m_isWomanBlinkEyeAnimaiton = true;

                    StopCoroutine("WomanBlinkEyeAnimation");
                    StartCoroutine("WomanBlinkEyeAnimation");
                }

                // Sets the same turn flag a swipe sets, so punches land while the device is held
                // in this zone.
                m_isTurnFaceToAnySide = true;

                m_exclamationMarkText.transform.localPosition = new Vector3(200, 550);
                m_exclamationMarkText.gameObject.SetActive(true);

                m_manANormalFaceGroup.SetActive(false);
                m_manAFaceToRightGroup.SetActive(false);
                m_manAFaceToLeftGroup.SetActive(true);
            }

            // Leaving needs x of -220 or more (filtered acceleration of about -0.523 or more). The
            // 80-unit gap after the -300 entry line keeps small shakes from toggling the heart on
            // and off.
            if (m_rotateObject.anchoredPosition.x >= rotatePosition + 80 && m_isWomanBlinkEyeAnimaiton) {
                StopCoroutine("WomanBlinkEyeAnimation");

                m_text.text = string.Format("m_rotateObject.anchoredPosition.x = {0:F1}\n_acceleration.x {1:F1}\n停止動畫", m_rotateObject.anchoredPosition.x, _acceleration.x);

                m_isTurnFaceToAnySide = false;

                if (m_isWomanBlinkEyeAnimaiton) {
                    // Stopping the coroutine leaves its tweens running, including the endless
                    // wobble, so the heart group's tweens are cancelled and its transform reset by
                    // hand.
                    LeanTween.cancel(m_heartGroup);

                    m_heartGroup.transform.localPosition = new Vector3(-107, 71);
                    m_heartGroup.transform.localScale = Vector3.zero;
                    m_heartGroup.transform.localRotation = Quaternion.identity;
                }
                m_isWomanBlinkEyeAnimaiton = false;

                m_exclamationMarkText.gameObject.SetActive(false);

                m_manANormalFaceGroup.SetActive(true);
                m_manAFaceToRightGroup.SetActive(false);
                m_manAFaceToLeftGroup.SetActive(false);
            }

            // Clamps the object at x -425, which any filtered acceleration at or below about
            // -0.592 would otherwise pass.
            if(m_rotateObject.anchoredPosition.x <= rotatePosition - 125) {
                m_rotateObject.anchoredPosition = new Vector2(rotatePosition - 125, m_rotateObject.anchoredPosition.y);
            }
        }
    }
}

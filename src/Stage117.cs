/*
 * Runs a tilt puzzle in which a recorded touch on the panel or eye must coincide with tilting the
 * device into a set range, followed by a further turn. StartStage launches per-frame coroutines:
 * DetectDirection turns accelerometer readings into isRightAngle, isTryHarder and IsDeviceBack,
 * while CheckAnswer combines those with IsTouchEyes, which the pointer handlers set and ResetTouch
 * clears. When CheckAnswer passes it sets isPassing, which moves DetectDirection to its second
 * loop and starts DetectDirectionBack, which calls AnswerRight once IsDeviceBack is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage117，按住眼睛並將裝置轉到一定角度後翻到背面
/// </summary>
public class Stage117 : BaseStage
{
    public GameObject ExplainText;
    public GameObject EyeImage;
    public GameObject TouchPanel;
    public Text XAngleText;
    public Text m_showAlertText;

    public bool isRightAngle;
    public bool isTryHarder;
    public bool IsDeviceBack;

    public bool IsTouchEyes;

    private bool isPassing;

    private bool isTryHarderIng;

    public GameObject TestImage;

    private bool isReseting;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
        isPassing = false;
        ExplainText.SetActive(false);
        isRightAngle = false;
        IsDeviceBack = false;
        isTryHarder = false;
        XAngleText.gameObject.SetActive(false);
        // Hides the alert by zeroing only its alpha, so showTextAnimation can later fade the same
        // color back in.
        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0.0f);
        TestImage.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();
        // Only DetectDirection reads the accelerometer, and it is not started in the editor, so
        // there the angle flags keep whatever value they already hold.
        if (!Application.isEditor) StartCoroutine("DetectDirection");
        StartCoroutine("CheckAnswer");
    }

    public override void EndStage()
    {
        StopCoroutine("DetectDirection");
        StopCoroutine("CheckAnswer");
        base.EndStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
        ExplainText.SetActive(true);
    }

    IEnumerator ResetTouch()
    {
        // The flag stops CheckAnswer from starting a second reset each frame; the pointer-down
        // handlers stop this coroutine and clear the flag, so the player has two seconds to touch
        // again before IsTouchEyes drops.
        isReseting = true;
        yield return new WaitForSeconds(2f);
        IsTouchEyes = false;
        if(GM.SceneMgr.GetScene<StageScene>().DevToolGroup.activeSelf)
        {
            TestImage.SetActive(false);
        }
    }

    IEnumerator CheckAnswer()
    {
        while(!isPassing)
        {
            // Lifting every finger while a touch is recorded schedules ResetTouch instead of
            // clearing the touch at once.
            if (!Application.isEditor && Input.touchCount == 0 && IsTouchEyes && !isReseting)
            {
                StartCoroutine("ResetTouch");
            }

            if (!IsTouchEyes)
            {
                yield return null;
                continue;
            }

            // isRightAngle is tested first, so at exactly 330, which both ranges include, the
            // stage passes instead of showing the alert.
            if (isRightAngle)
            {
                isPassing = true;

                EyeImage.SetActive(false);

                StopCoroutine("showTextAnimation");
                LeanTween.cancel(m_showAlertText.gameObject);
                m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0.0f);

                StartCoroutine("DetectDirectionBack");
            }
            else if(isTryHarder && !isTryHarderIng)
            {
                StartCoroutine("showTextAnimation");
            }

            yield return null;
        }
    }

    public void OnPointerDownTouchPanel(BaseEventData data)
    {
        if (isPassing) return;

        StopCoroutine("ResetTouch");
        isReseting = false;

        IsTouchEyes = true;

        if (GM.SceneMgr.GetScene<StageScene>().DevToolGroup.activeSelf)
        {
            TestImage.SetActive(true);
        }
    }

    public void OnPointerDownEyeImage(BaseEventData data)
    {
        if (isPassing) return;

        StageReaction.New(EyeImage).OnClick();

        StopCoroutine("ResetTouch");
        isReseting = false;

        IsTouchEyes = true;

        if (GM.SceneMgr.GetScene<StageScene>().DevToolGroup.activeSelf)
        {
            TestImage.SetActive(true);
        }
    }

    IEnumerator DetectDirection()
    {
        while(!isPassing)
        {
            // xangle is the tilt about the device's x axis in degrees, shifted by 180 into 0 to
            // 360. For example y = -0.5 and z = 0.87 give atan2 = 120°, so xangle = 300, inside
            // the passing range; y = -1 and z = 0 give 360, inside the alert range.
            float xrot = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
            float xangle = (xrot * Mathf.Rad2Deg) + 180;

            float yzmag = Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2));
            // The sideways tilt, from the x reading against the combined y and z magnitude, is
            // negated and applied as the eye's z rotation.
            float zrot = Mathf.Atan2(Input.acceleration.x, yzmag);
            float zangle = -zrot * Mathf.Rad2Deg;

            EyeImage.transform.eulerAngles = new Vector3(0, 0, zangle);

            if (GM.SceneMgr.GetScene<StageScene>().DevToolGroup.activeSelf)
            {
                XAngleText.gameObject.SetActive(true);
                XAngleText.text = string.Format("Angle {0:000}", xangle);
            }
            else
            {
                XAngleText.gameObject.SetActive(false);
            }

            isRightAngle = xangle <= 330 && xangle >= 270 ? true : false;
            isTryHarder = xangle <= 360 && xangle >= 330 ? true : false;

            yield return null;
        }

        // After passing, the same angle is watched for 30 to 90: y = -0.5 and z = -0.87 give -120°
        // + 180 = 60, which sets IsDeviceBack and ends the coroutine.
        while(isPassing)
        {
            float xrot = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
            float xangle = (xrot * Mathf.Rad2Deg) + 180;

            if(xangle <= 90 && xangle >= 30)
            {
                IsDeviceBack = true;
                yield break;
            }
            yield return null;
        }
    }

    IEnumerator DetectDirectionBack()
    {
        while (isPassing)
        {
            if(IsDeviceBack)
            {
                AnswerRight();
                yield break;
            }
            yield return null;
        }
    }

    IEnumerator showTextAnimation()
    {
        // The flag keeps CheckAnswer from restarting the alert each frame; it fades in over 0.5 s,
        // stays until 4.5 s after the start, then fades out over 0.1 s.
        isTryHarderIng = true;

        LeanTween.cancel(m_showAlertText.gameObject);

        m_showAlertText.color = new Color(m_showAlertText.color.r, m_showAlertText.color.g, m_showAlertText.color.b, 0.0f);
        LeanTween.textAlpha(m_showAlertText.rectTransform, 1, 0.5f).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(4.5f);

        LeanTween.textAlpha(m_showAlertText.rectTransform, 0, 0.1f).setEase(LeanTweenType.easeInSine);
        isTryHarderIng = false;
    }
}

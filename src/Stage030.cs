/*
 * Door puzzle: while the stage runs, DetectDirection polls the accelerometer each frame and shows
 * the door open when y is at least -0.5 and z at least 0.5, closed otherwise. Tapping the door
 * while it reads open stops polling, keeps the open art, slides the key to local y -500, and
 * reports the right answer after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Stage030 : BaseStage {
    public GameObject m_doorOpenGroup;
    public GameObject m_doorCloseGroup;
    public Image m_keyImage;
    bool m_doorIsOpen = false;


    public override void PrepareView()
    {
        m_doorIsOpen = false;
        m_doorOpenGroup.SetActive(false);
    }
    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
    }
    public void OnPointerDownDoorImage() {
        if (m_doorIsOpen) {
            m_doorCloseGroup.SetActive(false);
            m_doorOpenGroup.SetActive(true);
            StopCoroutine("DetectDirection");
            StopCoroutine("DelayPassAnimation");
            StartCoroutine("DelayPassAnimation");
        }
    }

    IEnumerator DelayPassAnimation() {
        LeanTween.moveLocalY(m_keyImage.gameObject, -500, 0.5f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(1f);
        AnswerRight();
    }

    /// <summary>
    /// The view and game-over guard runs only once at start; after that the loop runs every frame
    /// until it is stopped by name.
    /// </summary>
    IEnumerator DetectDirection() {
        if (m_view.activeSelf == false || IsGameOver) {
            yield break;
        }

        while (true) {
            if (Input.acceleration.y >= -0.5f && Input.acceleration.z >= 0.5f) {
                m_doorCloseGroup.SetActive(false);
                m_doorOpenGroup.SetActive(true);
                m_doorIsOpen = true;
            }
            else {
                m_doorCloseGroup.SetActive(true);
                m_doorOpenGroup.SetActive(false);
                m_doorIsOpen = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}

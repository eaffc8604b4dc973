/*
 * Loops a hint in which a circle is drawn around the long hand, then a pointing hand drags the
 * long hand to (0, 72.3). The long hand then grows to full scale and turns dark before everything
 * is reset. Its start position is captured each time the coroutine starts, after any
 * language-specific override, and the reset returns it there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;

public class SolutionPanel065 : SolutionStagePanel {
    public GameObject m_solutionObjectGroup;
    public Image m_handImage;
    public Image m_circleImage;
    public Image m_longHandImage;

    Vector3 m_originalLongHandImagePosition;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution065_SolutionText");
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        // For language codes containing zh-TW, the long hand and circle start from fixed positions
        // instead of the ones set in the scene.
        if (LocalizationManager.CurrentLanguageCode.Contains("zh-TW"))
        {
            m_longHandImage.transform.localPosition = new Vector3(-209f, 272f);
            m_circleImage.transform.localPosition = new Vector3(-210, 273f);
        }
        m_originalLongHandImagePosition = m_longHandImage.transform.localPosition;
        yield return new WaitForFixedUpdate();

        m_solutionObjectGroup.SetActive(true);
        while (true) {
            // The fill grows by 0.1 per frame from its current value, so starting from 0 the
            // circle is complete after about ten frames.
            while (m_circleImage.fillAmount < 1) {
                m_circleImage.fillAmount += 0.1f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(0.1f);
            m_handImage.gameObject.SetActive(true);
            // The hand first moves to a point 80 units below the long hand's current position.
            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(m_longHandImage.transform.localPosition.x, m_longHandImage.transform.localPosition.y - 80.0f), 0.5f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.5f);
            m_circleImage.gameObject.SetActive(false);
            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(21.9f, -14f), 0.5f).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocal(m_longHandImage.gameObject, new Vector3(0, 72.3f), 0.5f).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(0.5f);
            m_handImage.gameObject.SetActive(false);
            LeanTween.scale(m_longHandImage.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutSine);
            m_longHandImage.color = OGGameUtil.HexToColor("344D5A");
            // A child named Pointer Image must exist under the long hand; it is looked up by name
            // each time it is recolored.
            m_longHandImage.transform.Find("Pointer Image").GetComponent<Image>().color = OGGameUtil.HexToColor("344D5A");
            yield return new WaitForSeconds(2.5f);
            m_circleImage.fillAmount = 0;
            m_circleImage.gameObject.SetActive(true);
            m_longHandImage.transform.localPosition = m_originalLongHandImagePosition;
            m_handImage.transform.localPosition = new Vector3(-342f, -52f);
            m_longHandImage.color = OGGameUtil.HexToColor("EEEEEE");
            m_longHandImage.transform.Find("Pointer Image").GetComponent<Image>().color = OGGameUtil.HexToColor("EEEEEE");
            // Scale goes back to 0.5 so that the next cycle's 0.3 s tween to Vector3.one again
            // shows growth.
            m_longHandImage.transform.localScale = Vector3.one * 0.5f;
            yield return new WaitForSeconds(0.5f);
        }
    }
}

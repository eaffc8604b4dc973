/*
 * Runs a looping solution demo. A circle image fills, a hand drags the everything text down, the
 * question and box hide, and four covers fade in turn before everything is reset. The text's start
 * position is captured each time PlayAnimation starts and restored at the end of every pass.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel078 : SolutionStagePanel {

	//
	// Field
	//
	public GameObject m_solutionObjectGroup;
	public GameObject m_boxGroup;
	public Image m_circleImage;
	public Image m_handImage;
	public Text m_questionText;
	public Text m_everythingText;
	public RectTransform m_cover1Image;
	public RectTransform m_cover2Image;
	public RectTransform m_cover3Image;
	public RectTransform m_cover4Image;

	Vector3 m_originalEverythingText;


	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution078_SolutionText");
	}

	public override void PlaySolutionAnimation() {
		StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation() {
		StopCoroutine("PlayAnimation");
	}

	IEnumerator PlayAnimation(){
		// For language codes containing zh-TW, the text and circle move to (-229, 175) before the
		// position is captured, so every reset returns to that layout.
		if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("zh-TW")){       
			m_everythingText.transform.localPosition = new Vector3(-229, 175);
			m_circleImage.transform.localPosition = new Vector3(-229, 175);
		}
		m_originalEverythingText = m_everythingText.transform.localPosition;

		// Holds back activation of the group until after the next fixed update.
		yield return new WaitForFixedUpdate();
		m_solutionObjectGroup.SetActive(true);

		while (true) {
			// Fill rises by 0.1 per frame, so from empty the circle completes in about ten frames,
			// whatever those frames' length.
			while (m_circleImage.fillAmount < 1f) {
				m_circleImage.fillAmount += 0.1f;
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForSeconds(0.1f);

			m_handImage.gameObject.SetActive(true);
			LeanTween.moveLocal(m_handImage.gameObject, new Vector3(-178f,91f), 0.5f).setEase(LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.5f);

			m_circleImage.gameObject.SetActive(false);
			LeanTween.moveLocal(m_handImage.gameObject, new Vector3(20f,-274f), 0.5f).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocal(m_everythingText.gameObject, new Vector3(-6f,-185f), 0.5f).setEase(LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.5f);

			m_handImage.gameObject.SetActive(false);
			m_everythingText.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);

			m_questionText.gameObject.SetActive(false);
			m_everythingText.gameObject.SetActive(false);
			m_boxGroup.SetActive(false);
			// Covers step every 0.3 s and the fourth is held 2.5 s. With the earlier 0.1, 0.5, 0.5
			// and 0.5 s waits and the final 0.5 s, a pass lasts 5.5 s plus the fill frames.
			LeanTween.alpha(m_cover1Image, 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.3f);

			LeanTween.alpha(m_cover1Image, 0f, 0.3f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.alpha(m_cover2Image, 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.3f);

			LeanTween.alpha(m_cover2Image, 0f, 0.3f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.alpha(m_cover3Image, 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.3f);

			LeanTween.alpha(m_cover3Image, 0f, 0.3f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.alpha(m_cover4Image, 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(2.5f);

			m_questionText.gameObject.SetActive(true);
			m_everythingText.gameObject.SetActive(true);
			m_boxGroup.SetActive(true);
			m_circleImage.gameObject.SetActive(true);
			m_circleImage.fillAmount = 0f;
			// The colour is written directly rather than tweened, so the covers turn transparent
			// white at once and any tint on these images is replaced with white.
			m_cover1Image.GetComponent<Image>().color = new Color(1,1,1,0);
			m_cover2Image.GetComponent<Image>().color = new Color(1,1,1,0);
			m_cover3Image.GetComponent<Image>().color = new Color(1,1,1,0);
			m_cover4Image.GetComponent<Image>().color = new Color(1,1,1,0);
			m_everythingText.transform.localPosition = m_originalEverythingText;
			m_everythingText.gameObject.SetActive(true);
			// The hand is inactive at this point, so this is where it reappears on the next pass.
			m_handImage.transform.localPosition = new Vector3(-386f,-180f);
			yield return new WaitForSeconds(0.5f);
		}
	}
}

/*
 * Plays a repeating solution sequence. Four cover images light up one after another, the car group
 * appears, and the hand and elephant images rise while the elephant shrinks to half size. The
 * coroutine is started and stopped by its string name, so PlayAnimation must keep that name. Each
 * pass ends by restoring covers, positions and scale, so the next pass tweens from the same start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel071 : SolutionStagePanel {

	//
	// Field
	//
	public GameObject m_solutionObjectGroup;
	public GameObject m_carGroup;
	public Image m_handImage;
	public Image m_elephantImage;
	public RectTransform m_cover1Image;
	public RectTransform m_cover2Image;
	public RectTransform m_cover3Image;
	public RectTransform m_cover4Image;


	//
	// Method
	//
	public override string GetSolutionText () {
		return I2.Loc.ScriptLocalization.Get("Solution071_SolutionText");
	}

	public override void PlaySolutionAnimation() {
		StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation() {
		StopCoroutine("PlayAnimation");
	}

	IEnumerator PlayAnimation(){
		// This runs once, before the loop, and the group stays active between passes.
		m_solutionObjectGroup.SetActive(true);

		while (true) {
			// Each cover step takes 0.4 s, so the fourth cover is fully shown 1.6 s into a pass. A
			// whole pass takes 4.7 s.
			LeanTween.alpha(m_cover1Image, 1f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.4f);

			LeanTween.alpha(m_cover1Image, 0f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.alpha(m_cover2Image, 1f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.4f);

			LeanTween.alpha(m_cover2Image, 0f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.alpha(m_cover3Image, 1f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.4f);

			LeanTween.alpha(m_cover3Image, 0f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.alpha(m_cover4Image, 1f, 0.4f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.4f);

			LeanTween.alpha(m_cover4Image, 0f, 0.01f);
			yield return new WaitForSeconds(0.1f);
			m_carGroup.SetActive(true);
			yield return new WaitForSeconds(0.4f);

			LeanTween.moveLocalY(m_handImage.gameObject, 120f, 0.5f).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocalY(m_elephantImage.gameObject, 201f , 0.5f).setEase(LeanTweenType.easeOutSine);
			LeanTween.scale(m_elephantImage.gameObject, Vector3.one*0.5f, 0.5f).setEase(LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(2.5f);

			m_carGroup.SetActive(false);
			LeanTween.alpha(m_cover1Image, 0f, 0.01f);
			LeanTween.alpha(m_cover2Image, 0f, 0.01f);
			LeanTween.alpha(m_cover3Image, 0f, 0.01f);
			LeanTween.alpha(m_cover4Image, 0f, 0.01f);

			// These fixed values stand in for the start layout the next pass tweens from. If the
			// scene layout changes, these numbers have to change with it.
			m_handImage.transform.localPosition = new Vector3(23f,-213f);
			m_elephantImage.transform.localPosition = new Vector3(0f,-134f);
			m_elephantImage.transform.localScale = Vector3.one;

			yield return new WaitForSeconds(0.1f);
		}
	}
}

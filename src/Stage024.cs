/*
 * Shows a pair of shorts with two hole images that fall away after the stage starts, and passes
 * when the answer button is pressed. PrepareView restores the shorts' position and scale, both
 * holes and the hidden explanation images, undoing what HoleDropAnimation and ExplainAni change.
 * Pressing the button stops the fall and hides the holes before AnswerRight. ShowExplain shrinks
 * and shifts the shorts, slides in the inside view, then reveals the explanation texts and images.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage024 : BaseStage {

	public RectTransform Shorts;
	public RectTransform ShortsInside;
	public GameObject m_explainGroup;
	public Button m_answerButton;

	public Image m_holeAImage;
	public Image m_holeBImage;

	public override void PrepareView ()
	{
		IsShowPassAnimation = true;
		m_answerButton.interactable = true;
		Shorts.transform.localPosition = new Vector3 (0, 70);
		Shorts.transform.localScale = Vector3.one;
		ShortsInside.gameObject.SetActive (false);
		m_holeAImage.transform.localPosition = new Vector3 (0, 70);
		m_holeBImage.transform.localPosition = new Vector3 (0, 70);
		m_holeAImage.gameObject.SetActive (true);
		m_holeBImage.gameObject.SetActive (true);
		foreach (Image img in m_explainGroup.GetComponentsInChildren<Image>(true)) {
			img.gameObject.SetActive (false);
		}
	}
	public override void StartStage ()
	{
		base.StartStage ();
		// Stopping by name first keeps a single drop running if StartStage repeats.
		StopCoroutine ("HoleDropAnimation");
		StartCoroutine ("HoleDropAnimation");
	}

	public void PassGameButtonChange(){
		m_answerButton.interactable = false;
		// The coroutine and both tweens are stopped separately, because a running tween outlives
		// the coroutine that started it.
		StopCoroutine ("HoleDropAnimation");
		LeanTween.cancel (m_holeAImage.gameObject);
		LeanTween.cancel (m_holeBImage.gameObject);
		m_holeAImage.gameObject.SetActive (false);
		m_holeBImage.gameObject.SetActive (false);
		AnswerRight ();
	}

	public override void ShowExplain ()
	{
		StopCoroutine ("ExplainAni");
		StartCoroutine ("ExplainAni");
	}

	IEnumerator HoleDropAnimation(){
		float time = 2.5f;
		yield return new WaitForSeconds (1f);
		// Counting from StartStage, hole B lands at 3.5 s. Hole A starts 0.5 s later (2.5 × 0.2)
		// and lands at 4 s, which is when the 3 s wait below ends and both holes are hidden.
		LeanTween.moveLocalY (m_holeAImage.gameObject, -1400, time).setEase (LeanTweenType.easeInSine).setDelay (time * 0.2f);
		LeanTween.moveLocalY (m_holeBImage.gameObject, -1400, time).setEase (LeanTweenType.easeInSine);
		yield return new WaitForSeconds (3f);
		m_holeAImage.gameObject.SetActive (false);
		m_holeBImage.gameObject.SetActive (false);
	}

	IEnumerator ExplainAni(){
		float time = 0.3f;
		LeanTween.scale (Shorts, new Vector3 (0.655f, 0.655f, 0.655f), time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveX (Shorts, -243, time).setEase (LeanTweenType.easeInOutSine);
		// Each step waits out the previous 0.3 s tween before the next one starts.
		yield return new WaitForSeconds (time);
		ShortsInside.gameObject.SetActive (true);
		LeanTween.moveX (ShortsInside, 377, time).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		foreach (Text txt in m_explainGroup.GetComponentsInChildren<Text>(true)) {
			txt.gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (time);
		// Images appear one every 0.3 s, after all the texts are shown.
		foreach (Image sign in m_explainGroup.GetComponentsInChildren<Image>(true)) {
			sign.gameObject.SetActive (true);
			yield return new WaitForSeconds (time);
		}
	}
}

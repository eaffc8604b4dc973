/*
 * Shows a shirt-hole image that falls off screen soon after the stage starts, and passes the stage
 * when the answer button is pressed. PrepareView puts the hole back at y 135 and hides the
 * explanation images, so the stage can be replayed. ShowExplain halts the fall and reveals the
 * explanation images one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage019 : BaseStage {

	public GameObject m_explainGroup;
	public Image m_shirtHoleImage;
	public Button m_answerButton;

	public override void PrepareView ()
	{
		IsShowPassAnimation = true;
		m_shirtHoleImage.transform.localPosition = new Vector3(m_shirtHoleImage.transform.localPosition.x,135);
		m_shirtHoleImage.gameObject.SetActive (true);
		foreach (Image img in m_explainGroup.GetComponentsInChildren<Image>(true)) {
			img.gameObject.SetActive (false);
		}
		m_answerButton.interactable = true;
	}
	public override void StartStage ()
	{
		base.StartStage ();
		// Stopping by name before starting keeps only one drop running if StartStage is called
		// again.
		StopCoroutine ("HoleDropAnimation");
		StartCoroutine ("HoleDropAnimation");
	}

	public void PassStageButtonChange(){
		// Disabling the button before AnswerRight stops a second press from answering again.
		m_answerButton.interactable = false;
		AnswerRight ();
	}

	public override void ShowExplain ()
	{
		StopCoroutine ("ExplainAni");
		StartCoroutine ("ExplainAni");
	}

	IEnumerator ExplainAni(){
		float time = 0.4f;
		StopCoroutine ("HoleDropAnimation");
		// The tween is cancelled separately, because stopping the coroutine does not stop a tween
		// it already started.
		LeanTween.cancel (m_shirtHoleImage.gameObject);
		m_shirtHoleImage.gameObject.SetActive (false);
		foreach (Image sign in m_explainGroup.GetComponentsInChildren<Image>(true)) {
			sign.gameObject.SetActive (true);
			// Reveals one image every 0.4 s in child order, including images that start inactive.
			yield return new WaitForSeconds (time);
		}
	}

	IEnumerator HoleDropAnimation(){
		yield return new WaitForSeconds (1f);
		LeanTween.moveLocalY (m_shirtHoleImage.gameObject, -1300, 2f).setEase (LeanTweenType.easeInSine);
		yield return new WaitForSeconds (2f);
		m_shirtHoleImage.gameObject.SetActive (false);
	}
}

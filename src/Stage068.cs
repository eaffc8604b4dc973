/*
 * Runs a three-box choice stage: tapping box A or C reports a wrong answer and shows that box open
 * for two seconds, while box B opens, plays a shine and reports the right answer. After B, every
 * tap is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class Stage068 : BaseStage
{
	public GameObject ExplainGroup;
	public GameObject ARingboxOpenImage;
	public GameObject BRingboxOpenImage;
	public GameObject CRingboxOpenImage;
	public GameObject ShineImage;

	/// <summary>
	/// Set only by box B, so no wrong answer or second pass can follow.
	/// </summary>
	private bool isPassStage;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		ExplainGroup.SetActive (false);
	}

	public override void StartStage ()
	{
		base.StartStage ();
	}

	public override void ShowExplain ()
	{
		base.ShowExplain ();

		ExplainGroup.SetActive (true);
	}

	public void OnPointerDownOptionGroupA(BaseEventData baseEventData)
	{
		if (isPassStage)
			return;

		AnswerWrong (baseEventData);

		// Stopping by name before restarting makes a repeated tap restart the two-second timer, so
		// an earlier run cannot close the box early.
		StopCoroutine ("DelayToCloseBoxA");

		ARingboxOpenImage.SetActive (true);

		StartCoroutine ("DelayToCloseBoxA");
	}

	IEnumerator DelayToCloseBoxA()
	{
		yield return new WaitForSeconds (2f);

		ARingboxOpenImage.SetActive (false);
	}

	public void OnPointerDownOptionGroupB(BaseEventData baseEventData)
	{
		if (isPassStage)
			return;

		isPassStage = true;

		BRingboxOpenImage.SetActive (true);

		StartCoroutine ("ShiningAnimation");

		// AnswerRight runs one second after the tap, while the shine is still playing.
		LeanTween.delayedCall (1f, () => {
			AnswerRight();
		});
	}

	IEnumerator ShiningAnimation()
	{
		LeanTween.alpha (ShineImage.GetComponent<RectTransform> (), 0.6f, 1f);

		// Fill grows by 0.02 per frame, so from 0 it takes 50 frames.
		while (ShineImage.GetComponent<Image> ().fillAmount < 1f) {
			ShineImage.GetComponent<Image> ().fillAmount += 0.02f;
			yield return new WaitForEndOfFrame ();
		}

		LeanTween.alpha (ShineImage.GetComponent<RectTransform> (), 0f, 0.5f);
	}

	public void OnPointerDownOptionGroupC(BaseEventData baseEventData)
	{
		if (isPassStage)
			return;

		AnswerWrong (baseEventData);

		// Same timer restart as box A.
		StopCoroutine ("DelayToCloseBoxC");

		CRingboxOpenImage.SetActive (true);

		StartCoroutine ("DelayToCloseBoxC");
	}

	IEnumerator DelayToCloseBoxC()
	{
		yield return new WaitForSeconds (2f);

		CRingboxOpenImage.SetActive (false);
	}
}

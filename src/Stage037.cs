/*
 * The explanation slides the button group up from y -300 to 0, then reveals the answer frame and
 * keyboard that PrepareView hid.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage037 : BaseStage
{
	public GameObject m_buttonGroup;	
	public Image m_answerFrameImage;
	public Image m_keyboardImage;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		m_buttonGroup.transform.localPosition = new Vector3 (0f, -300f);

		m_answerFrameImage.gameObject.SetActive (false);
		m_keyboardImage.gameObject.gameObject.SetActive (false);
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public override void ShowExplain()
	{
		// Restarting by name keeps a single run if ShowExplain is called again.
		StopCoroutine("ExplainAni");
		StartCoroutine("ExplainAni");
	}

	IEnumerator ExplainAni()
	{
		yield return new WaitForSeconds (0.1f);
		LeanTween.moveY (m_buttonGroup.gameObject, 0f, 0.3f).setEase (LeanTweenType.easeInOutSine);

		// This wait matches the slide length, so the frame appears as it ends.
		yield return new WaitForSeconds (0.3f);
		m_answerFrameImage.gameObject.SetActive (true);
		m_keyboardImage.gameObject.gameObject.SetActive (true);
	}
}

/*
 * Returns the stage 012 solution text and loops an animation in which both hands slide outward
 * while m_leftCurtain and m_rightCurtain shrink their fill. After a hold, everything resets to
 * full curtains and hands at x ±88.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel012 : SolutionStagePanel 
{
	[Header("Text")]
	public Text	SolutionText;

	[Header("View")]
	public GameObject 	m_windowGroup;
	public GameObject 	m_handGroup;
	public Image		m_rightCurtain;
	public Image 		m_leftCurtain;
	public Image 		m_rightHandImage;
	public Image 		m_leftHandImage;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution012_SolutionText");
	}

	public override void PlaySolutionAnimation ()
	{
		StartCoroutine ("PlayAnimation");
	}

	public override void StopSolutionAnimation ()
	{
		StopCoroutine ("PlayAnimation");
	}

	IEnumerator PlayAnimation()
	{
		m_windowGroup.SetActive (true);

		yield return new WaitForSeconds (0.5f);

		while (true)
		{
			m_handGroup.SetActive (true);

			LeanTween.moveLocalX(m_rightHandImage.gameObject, 200, 0.5f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveLocalX(m_leftHandImage.gameObject, -200, 0.5f).setEase(LeanTweenType.easeInOutSine);

			// Both fills drop 0.02 per frame until the right one reaches 0.5, which takes 25
			// frames starting from 1. Their timing therefore depends on frame rate, while the hand
			// tweens take a fixed 0.5 s.
			while(m_rightCurtain.fillAmount > 0.5f)
			{
				m_leftCurtain.fillAmount -= 0.02f;
				m_rightCurtain.fillAmount -= 0.02f;
				yield return new WaitForEndOfFrame();	
			}		

			yield return new WaitForSeconds (2.5f);

			m_handGroup.SetActive(false);

			m_rightHandImage.transform.localPosition = new Vector3(88,-127);
			m_leftHandImage.transform.localPosition = new Vector3(-88,-127);

			m_leftCurtain.fillAmount = 1;
			m_rightCurtain.fillAmount = 1;
			
			yield return new WaitForEndOfFrame();
		}
	}
}

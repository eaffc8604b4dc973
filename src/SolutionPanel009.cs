/*
 * Returns the stage 009 solution text and loops an animation in which m_HandGroup drops to y -111
 * and presses. It fades m_smokingImage out while swinging between x -140 and -70 three times, then
 * sets CigaretteOffSprite and lifts the hand to y -190. After a hold it restores the sprite and
 * the opacity. Each step waits on the shared time value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel009 : SolutionStagePanel 
{
	public GameObject	m_HandGroup;
	public Image		m_handImage;
	public Image		m_handPressImage;
	public Image		m_smokingImage;
	public Image		m_cigaretteImage;
	public Sprite		CigaretteSprite;
	public Sprite		CigaretteOffSprite;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution009_SolutionText");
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
		// time = 0.3 s paces every move. With nine such waits plus 3 s and 0.5 s, one pass lasts
		// 0.3 × 9 + 3 + 0.5 = 6.2 seconds.
		float 	time = 0.3f;
	
		while (true)
		{
			// The RectTransform overloads of moveX and moveY tween the anchored position, unlike
			// the moveLocal calls used in other panels.
			LeanTween.moveY (m_HandGroup.GetComponent<RectTransform>(), -111, time).setEase (LeanTweenType.easeInOutSine);

			yield return new WaitForSeconds (time);

			m_handImage.gameObject.SetActive (false);

			m_handPressImage.gameObject.SetActive (true);

			yield return new WaitForSeconds (time);

			// The fade runs 1.8 s, the length of the six swings (6 × 0.3), so it finishes as the
			// swinging stops.
			LeanTween.alpha (m_smokingImage.GetComponent<RectTransform>(), 0, 1.8f).setEase (LeanTweenType.easeInOutSine);

			LeanTween.moveX (m_HandGroup.GetComponent<RectTransform>(), -140, time).setEase (LeanTweenType.easeInOutSine);
			
			yield return new WaitForSeconds (time);

			LeanTween.moveX (m_HandGroup.GetComponent<RectTransform>(), -70, time).setEase (LeanTweenType.easeInOutSine);
			
			yield return new WaitForSeconds (time);
			
			LeanTween.moveX (m_HandGroup.GetComponent<RectTransform>(), -140, time).setEase (LeanTweenType.easeInOutSine);
			
			yield return new WaitForSeconds (time);

			LeanTween.moveX (m_HandGroup.GetComponent<RectTransform>(), -70, time).setEase (LeanTweenType.easeInOutSine);
			
			yield return new WaitForSeconds (time);
			
			LeanTween.moveX (m_HandGroup.GetComponent<RectTransform>(), -140, time).setEase (LeanTweenType.easeInOutSine);
			
			yield return new WaitForSeconds (time);
			
			LeanTween.moveX (m_HandGroup.GetComponent<RectTransform>(), -70, time).setEase (LeanTweenType.easeInOutSine);
			
			yield return new WaitForSeconds (time);

			m_cigaretteImage.sprite = CigaretteOffSprite;

			m_handImage.gameObject.SetActive (true);

			m_handPressImage.gameObject.SetActive (false);
			
			yield return new WaitForSeconds (time);

			LeanTween.moveY (m_HandGroup.GetComponent<RectTransform>(), -190, time).setEase (LeanTweenType.easeInOutSine);

			yield return new WaitForSeconds (3);

			m_cigaretteImage.sprite = CigaretteSprite; 
			// Restoring alpha to 1 undoes the fade, so the next pass starts with the smoke
			// visible.
			m_smokingImage.color = new Color(1,1,1,1);
			
			yield return new WaitForSeconds (0.5f);
		}
	}
}

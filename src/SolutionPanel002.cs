/*
 * Returns the stage 002 solution text and loops an animation that turns m_phoneImage a half turn,
 * shows m_shakeText and m_arrowImage, bobs the phone five times, then hides the cues and resets
 * the rotation. Play and Stop are paired through the coroutine's string name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel002 : SolutionStagePanel 
{
	public GameObject   m_solutionGroup;
	public Image		m_phoneImage;
	public Image		m_arrowImage;
	public Text			m_shakeText;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution002_SolutionText");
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
		m_solutionGroup.SetActive (true);
		 
		// count tracks bobs in the inner loop. It is reset to 0 at the end of each outer pass;
		// without that reset the inner loop would run only on the first pass.
		int count = 0;
		
		yield return new WaitForSeconds (1);
		
		while (true)
		{            
            LeanTween.rotateAroundLocal(m_phoneImage.gameObject, Vector3.forward, -180f,1.5f).setEase(LeanTweenType.easeOutSine);
			
			yield return new WaitForSeconds(1.5f);
			
			m_shakeText.gameObject.SetActive(true);
			m_arrowImage.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.5f);
			
			while(count < 5)
			{
				LeanTween.moveLocalY(m_phoneImage.gameObject, -70,0.1f).setEase(LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds(0.1f);
				LeanTween.moveLocalY(m_phoneImage.gameObject, 0,0.1f).setEase(LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds(0.1f);
				count ++;
			}
			
			yield return new WaitForSeconds(1.5f);
			
			m_shakeText.gameObject.SetActive(false);
			m_arrowImage.gameObject.SetActive(false);
			
			m_phoneImage.transform.localRotation = Quaternion.identity;
			
			count = 0;

            yield return new WaitForSeconds(0.5f);
		}
	}
}

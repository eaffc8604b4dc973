/*
 * Returns the stage 004 solution text and loops an animation that swaps m_handImage for
 * m_handOpenImage while m_catImage and m_dogImage slide out to x -300 and x 300. After a hold it
 * restores the hand and both images' start positions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel004 : SolutionStagePanel 
{
	[Header("Text")]
	public Text	SolutionText;

	[Header("Image")]
	public Image 		m_catImage;
	public Image 		m_dogImage;
	public Image		m_handImage;
	public Image		m_handOpenImage;
	
	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution004_SolutionText");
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
		yield return new WaitForSeconds (0.5f);
        
		while (true)
		{
			m_handImage.gameObject.SetActive (false);
			m_handOpenImage.gameObject.SetActive (true);

			LeanTween.moveLocalX(m_catImage.gameObject,-300,0.5f).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocalX(m_dogImage.gameObject, 300, 0.5f).setEase(LeanTweenType.easeOutSine);

			yield return new WaitForSeconds(3);

			m_handImage.gameObject.SetActive (true);
			m_handOpenImage.gameObject.SetActive (false);
            
			// These literal positions act as the start pose. The 0.5 s slides finish well inside
			// the 3 s hold, so the snap back does not fight a running tween.
			m_catImage.transform.localPosition = new Vector3 (-130f, -59f);
			m_dogImage.transform.localPosition = new Vector3 (145.2f, -97.3f);

            yield return new WaitForSeconds(0.3f);
		}
	}
}

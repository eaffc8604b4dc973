/*
 * Returns the stage 006 solution text and loops an animation in which m_handGroup lowers toward y
 * -9 and swaps m_handImage for m_handPressImage for a second. It then resets to y -127 and hides.
 * The zh-TW layout moves and resizes m_circleImage before the loop starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel006 : SolutionStagePanel 
{
	public GameObject   m_solutionGroup;
	public GameObject	m_handGroup;
	public Image		m_circleImage;
	public Image 		m_handImage;
	public Image		m_handPressImage;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution006_SolutionText");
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
		// Only codes containing zh-TW get the circle at (69,127), sized 172×80; other languages
		// keep the layout as placed.
		if(I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("zh-TW"))
		{
			m_circleImage.transform.localPosition = new Vector3(69,127);
			m_circleImage.GetComponent<RectTransform>().sizeDelta = new Vector2(172,80);
		}

		// m_solutionGroup is shown only after one fixed-update step.
		yield return new WaitForFixedUpdate();

        m_solutionGroup.SetActive(true);

		while (true)
		{
            m_handGroup.gameObject.SetActive(true);
            LeanTween.moveLocalY(m_handGroup,-9,0.8f).setEase(LeanTweenType.easeInSine);
            
            yield return new WaitForSeconds(1.1f);

            m_handImage.gameObject.SetActive(false);

            m_handPressImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(1f);

            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);

            m_handGroup.transform.localPosition = new Vector3(m_handGroup.transform.localPosition.x, -127);
            m_handGroup.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);
        }
	}
}

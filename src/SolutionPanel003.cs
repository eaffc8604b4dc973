/*
 * Returns the stage 003 solution text and, based on the current language code, shows either the EN
 * or the ZH group and fills that group's arrow. PlaySolutionAnimation picks m_frameImage and
 * m_arrowImage before starting the coroutine that reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Collections;

public class SolutionPanel003 : SolutionStagePanel 
{
	[Header("Text")]
	public Text		QuestionText;
	public Text		QuestionDisplayText;
	public Text		SolutionText;

	[Header("EN Group")]
	public GameObject 	ENGroup;
	public Image		FrameENImage;
	public Image 		ArrowENImage;

	[Header("ZH Group")]
	public GameObject 	ZHGroup;
	public Image		FrameZHImage;
	public Image 		ArrowZHImage;

	private Image		m_frameImage;
	private Image 		m_arrowImage;

	public override string GetSolutionText ()
	{
		return ScriptLocalization.Get ("Solution003_SolutionText");
	}

	public override void PlaySolutionAnimation ()
	{
		ENGroup.SetActive (false);
		ZHGroup.SetActive (false);

		// Contains matches any code holding en or zh, so en-US and zh-TW both qualify, and en is
		// checked first.
		if (LocalizationManager.CurrentLanguageCode.Contains ("en"))
		{			
			m_frameImage = FrameENImage;
			m_arrowImage = ArrowENImage;

			ENGroup.SetActive (true);
		}
		else if (LocalizationManager.CurrentLanguageCode.Contains ("zh"))
		{
			m_frameImage = FrameZHImage;
			m_arrowImage = ArrowZHImage;

			ZHGroup.SetActive (true);
		}

		StartCoroutine ("PlayAnimation");
	}

	public override void StopSolutionAnimation ()
	{
		StopCoroutine ("PlayAnimation");
	}

	IEnumerator PlayAnimation()
	{
		m_frameImage.gameObject.SetActive (true);
		
		yield return new WaitForSeconds(0.3f);

		// Adds 0.1 each frame, so an empty arrow fills in about ten frames, and then the coroutine
		// ends.
		while(m_arrowImage.fillAmount < 1)
		{
			m_arrowImage.fillAmount += 0.1f;
			yield return new WaitForEndOfFrame();
		}
	}
}

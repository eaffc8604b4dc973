/*
 * Reveals three number images in a repeating loop. After an initial 0.3 s wait, the images appear
 * 0.3 s apart and hold for 3 s. Then all three hide, and the loop pauses 0.5 s before the next
 * cycle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel081 : SolutionStagePanel
{
	public Image m_numberImage1;

	public Image m_numberImage2;

	public Image m_numberImage3;

	public override string GetSolutionText()
	{
		return I2.Loc.ScriptLocalization.Get("Solution081_SolutionText");
	}

	public override void PlaySolutionAnimation()
	{
		// All three are hidden before starting, so a restart begins from an empty panel even if a
		// previous run stopped midway.
		this.m_numberImage1.gameObject.SetActive(false);
		this.m_numberImage2.gameObject.SetActive(false);
		this.m_numberImage3.gameObject.SetActive(false);
		base.StartCoroutine("PlayAnimation");
	}

	public override void StopSolutionAnimation()
	{
		base.StopCoroutine("PlayAnimation");
	}

	private IEnumerator PlayAnimation()
	{
		yield return new WaitForSeconds(0.3f);
		for (;;)
		{
			this.m_numberImage1.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			this.m_numberImage2.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			this.m_numberImage3.gameObject.SetActive(true);
			yield return new WaitForSeconds(3f);
			this.m_numberImage1.gameObject.SetActive(false);
			this.m_numberImage2.gameObject.SetActive(false);
			this.m_numberImage3.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);
		}
		yield break;
	}
}

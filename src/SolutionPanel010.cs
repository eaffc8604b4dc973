/*
 * Returns the stage 010 solution text and loops an animation in which m_handGroup rises to y 17
 * and presses. It then drags toward the lower left together with m_owl02Image, before both snap
 * back and the hand hides for half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel010 : SolutionStagePanel 
{
	public GameObject	m_handGroup;
	public Image 		m_owl02Image;
	public Image 		m_handImage;
	public Image 		m_handPressImage;	

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution010_SolutionText");
	}

	public override void PlaySolutionAnimation ()
	{
		// Setting the start pose here, as well as at the end of each pass, means a restart after a
		// stop mid-pass begins from (44,-180) and (0,150).
		m_handGroup.transform.localPosition = new Vector3 (44,-180);
		m_handGroup.gameObject.SetActive (true);
		m_owl02Image.transform.localPosition = new Vector3 (0,150);

		StartCoroutine ("PlayAnimation");
	}
	
	public override void StopSolutionAnimation ()
	{
		StopCoroutine ("PlayAnimation");
	}

    IEnumerator PlayAnimation()
    {
        while (true)
        {
            m_handGroup.gameObject.SetActive(true);
            LeanTween.moveLocalY(m_handGroup, 17, 0.3f).setEase(LeanTweenType.easeInSine);

            // The 0.4 s wait outlasts the 0.3 s rise, so the press sprite appears only once the
            // hand has arrived.
            yield return new WaitForSeconds(0.4f);

            m_handImage.gameObject.SetActive(false);

            m_handPressImage.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.3f);
            
            LeanTween.moveLocal(m_handGroup, new Vector3 (-105,-121), 0.3f).setEase(LeanTweenType.easeInSine);

            LeanTween.moveLocal(m_owl02Image.gameObject, new Vector3 (-147,15), 0.3f).setEase(LeanTweenType.easeInSine);


            yield return new WaitForSeconds(1);

            m_handImage.gameObject.SetActive(true);
            m_handPressImage.gameObject.SetActive(false);

            m_handGroup.transform.localPosition = new Vector3 (44,-180);
            m_owl02Image.transform.localPosition = new Vector3 (0,150);

            m_handGroup.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);
        }
    }

}

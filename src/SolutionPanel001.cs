/*
 * Supplies the localized solution text for stage 001 and loops an animation in which m_handImage
 * tweens through five positions, hiding LotteryCover0Image to LotteryCover3Image one after
 * another, then resets everything and repeats. PlaySolutionAnimation first sets the vertical
 * position of the Text under m_outsideFrameImage by language and then starts the coroutine by its
 * string name. Starting it by name is what lets StopSolutionAnimation stop it with the matching
 * StopCoroutine overload.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SolutionPanel001 : SolutionStagePanel 
{
	public Image 	m_handImage;
	public Image	m_outsideFrameImage;
	public Image	LotteryCover0Image;
	public Image	LotteryCover1Image;
	public Image	LotteryCover2Image;
	public Image	LotteryCover3Image;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution001_SolutionText");
	}

	public override void PlaySolutionAnimation ()
	{
        // Only the exact language name ChineseTraditional gets y 152, and every other language
        // gets 168. The x coordinate is kept, and z becomes 0 because the two-argument Vector3
        // constructor is used.
        if (I2.Loc.LocalizationManager.CurrentLanguage == "ChineseTraditional")
        {
            m_outsideFrameImage.GetComponentInChildren<Text>().transform.localPosition = new Vector3(m_outsideFrameImage.GetComponentInChildren<Text>().transform.localPosition.x, 152);
        }
        else
        {
            m_outsideFrameImage.GetComponentInChildren<Text>().transform.localPosition = new Vector3(m_outsideFrameImage.GetComponentInChildren<Text>().transform.localPosition.x, 168);
        }

        StartCoroutine ("PlayAnimation");
	}

	public override void StopSolutionAnimation ()
	{
		StopCoroutine ("PlayAnimation");
	}

	/// <summary>
	/// Each pass takes 0.3 × 4 + (2.5 + 0.3) + 0.5 = 4.5 seconds: four 0.3 s hand moves, each
	/// followed by hiding one cover, then a fifth move with a long hold, then the reset. The loop
	/// has no exit, so only StopCoroutine ends it.
	/// </summary>
	IEnumerator PlayAnimation()
	{
		float   time = 0.3f;

       
        while (true)
        {
            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(-25.4f,-109.6f),time).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(time);
            
            LotteryCover0Image.gameObject.SetActive(false);
            
            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(-60.5f, -220.3f), time).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(time);

            LotteryCover1Image.gameObject.SetActive(false);

            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(66.9f,-127.25f),time).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(time);

            LotteryCover2Image.gameObject.SetActive(false);

            LeanTween.moveLocal(m_handImage.gameObject, new Vector3(37.4f, -215.8f), time).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(time);

            LotteryCover3Image.gameObject.SetActive(false);

            LeanTween.moveLocal(m_handImage.gameObject,new Vector3(124,-141.5f),time).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(2.5f+time);

            // Snapping the hand back and reactivating all four covers restores the starting state,
            // so the next pass can hide the covers again in order.
            m_handImage.transform.localPosition = new Vector3(-79,-175);
            LotteryCover0Image.gameObject.SetActive(true);
            LotteryCover1Image.gameObject.SetActive(true);
            LotteryCover2Image.gameObject.SetActive(true);
            LotteryCover3Image.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);          
        }
	}
}

/*
 * Returns the stage 011 solution text and loops an animation built from two hand groups, each
 * holding a normal pose at child 0 and a pressed pose at child 1. HandGroup1 fades in, presses,
 * and slides with Orange2Image to x -300. HandGroup2 then fades in and both hands press together.
 * Finally the hands and oranges fade, HandGroup1 and Orange2Image jump back to x 300, and
 * Orange2Image fades back in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel011 : SolutionStagePanel 
{
	[Header("Text")]
	public Text SolutionText;

	[Header("View")]
	public GameObject View;
	public GameObject Orange1Image;
	public GameObject Orange2Image;
	public GameObject HandGroup1;
	public GameObject HandGroup2;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution011_SolutionText");
	}

	public override void PlaySolutionAnimation ()
	{
		View.SetActive (true);

		StartCoroutine ("PlayAnimation");
	}

	public override void StopSolutionAnimation ()
	{
		StopCoroutine ("PlayAnimation");
	}

	IEnumerator PlayAnimation()
	{
		while(true)
		{
			// GetChild(0) and GetChild(1) depend on child order in the hierarchy, so swapping the
			// children swaps which pose is shown as pressed.
			LeanTween.alpha(HandGroup1.transform.GetChild (0).GetComponent<RectTransform>(),1,0.3f);
			
			yield return new WaitForSeconds(0.3f);

			HandGroup1.transform.GetChild (0).gameObject.SetActive (false);
			HandGroup1.transform.GetChild (1).gameObject.SetActive (true);
	
			yield return new WaitForSeconds(0.3f);

			// Orange2Image and HandGroup1 move together over 0.2 s, and the 0.5 s wait lets both
			// settle.
			LeanTween.moveX(Orange2Image.GetComponent<RectTransform>(),-300,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.moveX(HandGroup1.GetComponent<RectTransform>(),-300,0.2f).setEase(LeanTweenType.easeInOutSine);

			yield return new WaitForSeconds(0.5f);

			HandGroup1.transform.GetChild (0).gameObject.SetActive (true);
			HandGroup1.transform.GetChild (1).gameObject.SetActive (false);
			
			yield return new WaitForSeconds(0.3f);

			LeanTween.alpha(HandGroup2.transform.GetChild (0).GetComponent<RectTransform>(),1,0.3f);
			
			yield return new WaitForSeconds(0.6f);

			HandGroup1.transform.GetChild (0).gameObject.SetActive (false);
			HandGroup1.transform.GetChild (1).gameObject.SetActive (true);

			HandGroup2.transform.GetChild (0).gameObject.SetActive (false);
			HandGroup2.transform.GetChild (1).gameObject.SetActive (true);

			yield return new WaitForSeconds(0.3f);
			
			HandGroup1.transform.GetChild (0).gameObject.SetActive (true);
			HandGroup1.transform.GetChild (1).gameObject.SetActive (false);
			
			HandGroup2.transform.GetChild (0).gameObject.SetActive (true);
			HandGroup2.transform.GetChild (1).gameObject.SetActive (false);

			yield return new WaitForSeconds(0.3f);


			// Child 0 alpha returns to 1 only through the fade at the start of the next pass.
			LeanTween.alpha(HandGroup1.transform.GetChild (0).GetComponent<RectTransform>(),0,0.3f);

			LeanTween.alpha(HandGroup2.transform.GetChild (0).GetComponent<RectTransform>(),0,0.3f);


			yield return new WaitForSeconds(0.3f);

			// Only x is reset; y is kept from the current anchored position.
			HandGroup1.GetComponent<RectTransform>().anchoredPosition = new Vector2(300,HandGroup1.GetComponent<RectTransform>().anchoredPosition.y);

			LeanTween.alpha(Orange1Image.GetComponent<RectTransform>(),0,0.3f);

			LeanTween.alpha(Orange2Image.GetComponent<RectTransform>(),0,0.3f);

			yield return new WaitForSeconds(0.8f);

			Orange2Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(300,Orange2Image.GetComponent<RectTransform>().anchoredPosition.y);

			LeanTween.alpha(Orange2Image.GetComponent<RectTransform>(),1,0.3f);

			yield return new WaitForSeconds(0.3f);

			// Setting Color.white restores Orange1Image to full opacity after its fade, whereas
			// Orange2Image gets a 0.3 s fade back instead.
			Orange1Image.GetComponent<Image>().color = Color.white;
			
			yield return new WaitForSeconds(0.5f);
		}
	}
}

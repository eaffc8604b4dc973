/*
 * Returns the stage 013 solution text. Play and Stop call the base methods as well as running
 * HandAction, which loops ZoomFinger1Image and Tag2Image between two poses and fades them out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel013 : SolutionStagePanel 
{
	[Header("Text")]
	public Text SolutionText;

	[Header("View")]
	public GameObject ZoomFinger1Image;
	public GameObject Tag2Image;
	public Sprite ZoomFinger1Sprite;
	public Sprite ZoomFinger2Sprite;

	public override string GetSolutionText ()
	{
		return I2.Loc.ScriptLocalization.Get ("Solution013_SolutionText");
	}

	public override void PlaySolutionAnimation ()
	{
		base.PlaySolutionAnimation ();

		// Stopping before starting keeps a single HandAction running when PlaySolutionAnimation is
		// called twice.
		StopCoroutine ("HandAction");
		StartCoroutine ("HandAction");
	}

	public override void StopSolutionAnimation ()
	{
		base.StopSolutionAnimation ();

		StopCoroutine ("HandAction");
	}

	/// <summary>
	/// Each pass first resets sprite, color, position and rotation, which undoes the previous
	/// pass's fade to alpha 0. The 1 s fades end inside the 1.5 s wait.
	/// </summary>
	IEnumerator HandAction()
	{ 
		while(true)
		{
			ZoomFinger1Image.GetComponent<Image>().sprite = ZoomFinger1Sprite;
			ZoomFinger1Image.GetComponent<Image>().color = Color.white;
			
			Tag2Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2.43f,0);
			Tag2Image.GetComponent<RectTransform>().localRotation = Quaternion.Euler (Vector3.back * 0f);
			Tag2Image.GetComponent<Image>().color = Color.white;
			
			
			yield return new WaitForSeconds(0.5f);
				
			ZoomFinger1Image.GetComponent<Image>().sprite = ZoomFinger2Sprite;
					
			Tag2Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(145.0f,109f);
			Tag2Image.GetComponent<RectTransform>().localRotation = Quaternion.Euler (Vector3.back * 20f);

			yield return new WaitForSeconds(0.5f);

			LeanTween.alpha(ZoomFinger1Image.GetComponent<RectTransform>(),0f,1);
			LeanTween.alpha(Tag2Image.GetComponent<RectTransform>(),0f,1);

			yield return new WaitForSeconds(1.5f);
		}
	}
}

/*
 * Sets up the stage view by marking the pass animation to show, clearing isPassing and hiding the
 * explain text. StartStage, EndStage and ShowExplain only defer to BaseStage, and OnPointerDown
 * returns early once isPassing is set. DetectDirection yields each frame until isPassing becomes
 * true.
 */
using UnityEngine;

using System.Collections;

public class Stage000 : BaseStage
{
	/********** メンバ変数 ***********/
	
	private bool isPassing = false;
	
	public GameObject ExplainText;

	/********** クラス ***********/
	
	public override void PrepareView ()
	{
		IsShowPassAnimation = true;
		isPassing = false;
		ExplainText.SetActive(false);
	}
	
	public override void StartStage()
	{
		base.StartStage();
	}
	
	
	public override void EndStage()
	{
		base.EndStage();
	}
	
	public override void ShowExplain()
	{
		base.ShowExplain();
	}

	/********** カスタムクラス ***********/



	public void OnPointerDown(UnityEngine.EventSystems.BaseEventData data)
	{

		if(isPassing){return;}
		

	}

	private IEnumerator DetectDirection()
	{		
		while(!isPassing)
		{	                	
			yield return null;
		}
		yield return null;
		
	}

}

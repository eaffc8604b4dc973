/*
 * A scene with empty view hooks whose one handler goes to the home scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsScene : BaseScene
{
	override protected void OnViewEnable()
	{
	}

	override protected void OnViewDisable()
	{
	}

	public void HomeButtonClicked()
	{
		GameMgr.GoToHomeScene();
	}
}

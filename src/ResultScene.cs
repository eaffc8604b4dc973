/*
 * Gives two button handlers: one shares a screenshot with a message and link, the other returns
 * home.
 */
using UnityEngine;

public class ResultScene : BaseScene {

	protected override void OnViewEnable ()
	{
	}

	protected override void OnViewDisable ()
	{
	}

	public void ShareButtonClicked() {
		NativeHelper.TakeScreenshotAndShare (OGKey.OGNativeShareMessage, OGKey.OGNativeShareUrl);

	}

	public void HomeButtonClicked() {
		GameMgr.GoToHomeScene ();
	}
	 
}

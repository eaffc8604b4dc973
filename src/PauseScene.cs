/*
 * Drives the pause overlay. Enabling the view pauses the game, sets the clue button label and
 * whether the previous-solution button shows, then slides the button group in over a darkening
 * background. The back button slides it out and closes the scene only after that animation ends,
 * and disabling the view resumes the game. The other buttons set a GameMgr flag before opening the
 * clue or solution popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PauseScene : BaseScene {

	public GameObject PauseBlackBgImage;
	public GameObject PauseBtnGroup;
	public GameObject BackBtn;
	public GameObject ClueBtn;
	public GameObject SolutionBtn;
    public GameObject PrevSolutionBtn;

    protected override void OnViewEnable()
    {
        GameMgr.Pause();
		PrepareView ();
		ShowPauseScene();
    }

    protected override void OnViewDisable()
    {
        GameMgr.Resume();
    }

	public void PrepareView() {
		// A paid version or a clue cost above zero shows the normal label. Only an unpaid version
		// with a clue cost of zero or less shows the free label.
		if (GameMgr.ClueCostCoin () > 0 || OGKey.IsPaidVersion) {
			ClueBtn.transform.GetChild (0).GetComponent<Text> ().text = ScriptLocalization.Get("Pause_ClueBtnText");
		} else {
			ClueBtn.transform.GetChild (0).GetComponent<Text> ().text = ScriptLocalization.Get("Pause_ClueBtnFreeText");
		}

		// The back button stays inactive until ShowPauseSceneAnimation turns it on.
		BackBtn.SetActive (false);

        // For example, a CurStageNum of 0 hides the previous-solution button and 1 shows it.
        if (GameMgr.CurStageNum < 1)
        {
            PrevSolutionBtn.SetActive(false);
        }
        else
        {
            PrevSolutionBtn.SetActive(true);
        }
	}

	public void ShowPauseScene() {
		StopAllAnimations ();
		StartCoroutine ("ShowPauseSceneAnimation");
	}

	private void RefreshStageFooter()
	{
		SceneMgr.GetScene<StageScene> ().PrepareClueSolution ();
	}


	/// <summary>
	/// The coroutines are started by string name, so stopping them by the same names works here.
	/// Cancelling the tweens on PauseBtnGroup keeps an unfinished slide from competing with the new
	/// one.
	/// </summary>
	private void StopAllAnimations() {
		StopCoroutine("HidePauseSceneAnimation");
		StopCoroutine("ShowPauseSceneAnimation");
        LeanTween.cancel(PauseBtnGroup);
	}

	/// <summary>
	/// The footer refresh and timer restart happen at once, but the scene closes only after the 0.3
	/// s hide animation.
	/// </summary>
	public override void OnBackBtnClick() {
		RefreshStageFooter ();
        GameMgr.StartTimer();
		StopAllAnimations();
		StartCoroutine("HidePauseSceneAnimation");
	} 

	public void OnHomeBtnClick() {

        // The stage whose sku is "105" does not go home. It asks a Stage105 object, if one exists,
        // to delay-pass the stage and then only closes the pause scene.
        if(StageData.Get(GameMgr.CurStageNum).sku == "105")
        {
            Stage105 stage = FindObjectOfType<Stage105>();
            if (stage != null)
            {
                stage.DelayPassStage();
            }
            GameMgr.ClosePauseScene();
            return;
        }

		GameMgr.GoToHomeScene ();
	}

    public void OnPrevSolutionBtnClick()
    {
        GameMgr.IsPrevSolutionClick = true;
        GameMgr.PopUpSolutionScene();
    }

	public void OnClueBtnClick() {
		GameMgr.IsClueBtnClick = true;
		GameMgr.PopUpClueScene ();
	}

	public void OnSolutionBtnClick() {
		GameMgr.IsSolutionBtnClick = true;
		GameMgr.PopUpSolutionScene ();
	}

	IEnumerator ShowPauseSceneAnimation() {
		float time = 0.4f;
		BackBtn.SetActive (true);
		LeanTween.alpha (PauseBlackBgImage.GetComponent<RectTransform>(), 0.8f, time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveX (PauseBtnGroup.GetComponent<RectTransform> (), 495f, time).setEase (LeanTweenType.easeInOutSine);
		// Waits out the 0.4 s tween length. Nothing follows the wait.
		yield return new WaitForSeconds (time);

	}



	IEnumerator HidePauseSceneAnimation() {
		float time = 0.3f;
		BackBtn.SetActive (false);
		LeanTween.alpha (PauseBlackBgImage.GetComponent<RectTransform>(), 0f, time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveX (PauseBtnGroup.GetComponent<RectTransform> (), -495f, time).setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		// Closing waits until the slide-out to x -495 has finished.
		GameMgr.ClosePauseScene ();
	}
	 
}

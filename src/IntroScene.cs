using UnityEngine;

/// <summary>
/// The game's introduction, shown after the first stage and from Home's Intro button. Leaving it
/// goes back Home when opened from there, else on to the next stage.
/// </summary>
public class IntroScene : BaseScene
{
    public bool goBackToHome = false;

    protected override void OnViewEnable()
    {
    }

    protected override void OnViewDisable()
    {
    }

    public override void OnBackBtnClick()
    {
        if (goBackToHome)
        {
            GameMgr.GoToHomeScene();
            return;
        }

        StageScene stageScene = SceneMgr.GetScene<StageScene>();
        stageScene.CloseAllStage();
        stageScene.PrepareStageView();
        GameMgr.Play();
    }
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One stage, the root of the prefab Prefabs/Stages/Stage&lt;sku&gt;. StageScene prepares it
/// (PrepareView, then shows m_view), starts it, and is told of each answer. The answer methods
/// without a position are public so a prefab can wire them to a button or an event trigger.
/// </summary>
public abstract class BaseStage : MonoBehaviour, IBaseStage
{
    public GameObject m_view;

    /// <summary>
    /// Set in PrepareView by stages that show their explanation (ShowExplain) after the first pass.
    /// </summary>
    public bool IsShowPassAnimation = false;

    /// <summary>
    /// True from the right answer on, so a second AnswerRight (two paths, or one from ShowExplain)
    /// passes the stage only once.
    /// </summary>
    public bool IsGameOver { get; protected set; }

    /// <summary>
    /// The sku as a number, from the class name: Stage017 is 17.
    /// </summary>
    public int StageNum
    {
        get { return int.Parse(GetType().Name.Substring(5, 3)); }
    }

    public abstract void PrepareView();

    public virtual void StartStage()
    {
        IsGameOver = false;
    }

    public virtual void EndStage()
    {
        IsGameOver = true;
    }

    public virtual void ShowExplain()
    {
    }

    /// <summary>
    /// Called when the player comes back to the app.
    /// </summary>
    public virtual void ResumeStage()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            ResumeStage();
        }
    }

    #region answer
    public void AnswerRight()
    {
        if (IsGameOver)
        {
            return;
        }
        IsGameOver = true;

        GM.SceneMgr.GetScene<StageScene>().AnswerCorrect();
    }

    public void AnswerRight(BaseEventData eventData)
    {
        AnswerRight();
    }

    public void AnswerRight(Vector2 canvasPos)
    {
        AnswerRight();
    }

    /// <summary>
    /// The wrong mark goes where the player last touched.
    /// </summary>
    public void AnswerWrong()
    {
        AnswerWrong(GameHelper.ToCanvasPoint(Input.mousePosition));
    }

    public void AnswerWrong(BaseEventData eventData)
    {
        AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
    }

    /// <summary>
    /// canvasPos is in canvas units (GameHelper.ToCanvasPoint, or an anchoredPosition).
    /// </summary>
    public void AnswerWrong(Vector2 canvasPos)
    {
        AnswerWrong(canvasPos, null);
    }

    /// <summary>
    /// answerWrongCallback runs after the wrong-answer animation.
    /// </summary>
    public void AnswerWrong(StageScene.AnswerWrongCallback answerWrongCallback)
    {
        AnswerWrong(GameHelper.ToCanvasPoint(Input.mousePosition), answerWrongCallback);
    }

    public void AnswerWrong(Vector2 canvasPos, StageScene.AnswerWrongCallback answerWrongCallback)
    {
        GM.SceneMgr.GetScene<StageScene>().AnswerWrong(canvasPos, answerWrongCallback);
    }
    #endregion

    #region shortcuts
    // As in BaseScene: named as their types, static.
    protected static GameMgr GameMgr { get { return GM.GameMgr; } }
    protected static GameDb GameDb { get { return OG.Datastore.GameDb; } }
    protected static OGAdMgr AdMgr { get { return OG.AdMgr; } }
    #endregion
}

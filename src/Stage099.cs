/*
 * Passes the stage only when the left and right areas are held down at the same time. Pressing one
 * side sets its flag and, while the other side is not held, shows the cat image on the opposite
 * side. Releasing a side clears its flag and hides that cat. Once both flags are set, m_isPassGame
 * latches and every handler returns at once.
 */
using UnityEngine;
using UnityEngine.UI;


public class Stage099 : BaseStage
{
    public Text m_explainText;
    public Image m_leftRabbitImage;
    public Image m_leftCatImage;
    public Image m_rightRabbitImage;
    public Image m_rightCatImage;

    private bool m_isLeftTouch;
    private bool m_isRightTouch;
    private bool m_isPassGame;
    /// <summary>
    /// Clears all three flags so no earlier touch state carries into the stage.
    /// </summary>
    public override void PrepareView()
    {
        this.IsShowPassAnimation = true;
        m_isLeftTouch = false;
        m_isRightTouch = false;
        m_isPassGame = false;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
    }

    public void OnLeftPointerDown()
    {
        if (m_isPassGame == true)
        {
            return;
        }

        m_isLeftTouch = true;

        // m_isLeftTouch was just set and m_isPassGame is false past the early return, so this only
        // waits on the right side being held.
        if (m_isLeftTouch == true && m_isRightTouch == true && m_isPassGame == false)
        {
            m_isPassGame = true;
            AnswerRight();
        }
        else
        {
            // Shown only while the left side alone is held; OnLeftPointerUp hides it again.
            m_rightCatImage.gameObject.SetActive(true);
        }
    }

    public void OnLeftPointerUp()
    {
        if (m_isPassGame == true)
        {
            return;
        }

        m_isLeftTouch = false;
        m_rightCatImage.gameObject.SetActive(false);
    }

    public void OnRightPointerDown()
    {
        if (m_isPassGame == true)
        {
            return;
        }
        m_isRightTouch = true;
        // Mirrors the left handler: AnswerRight runs once, and the latched flag blocks later
        // calls.
        if (m_isLeftTouch == true && m_isRightTouch == true && m_isPassGame == false)
        {
            m_isPassGame = true;
            AnswerRight();
        }
        else
        {
            m_leftCatImage.gameObject.SetActive(true);
        }
    }

    public void OnRightPointerUp()
    {
        if (m_isPassGame)
        {
            return;
        }
        m_isRightTouch = false;
        m_leftCatImage.gameObject.SetActive(false);
    }
}

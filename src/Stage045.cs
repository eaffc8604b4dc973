/*
 * Passes the stage when the device tilts enough for Input.acceleration.x to reach 0.83. A
 * coroutine, restarted by StartStage, checks this once per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage045 : BaseStage
{
    public Text m_explainText;

    private bool m_isStagePass;
     
	public override void PrepareView()
    {
        IsShowPassAnimation = true;
        m_isStagePass = false;
    }

    public override void StartStage()
    {
        base.StartStage();

        StopCoroutine("StartDetect");
        StartCoroutine("StartDetect");
    }


    IEnumerator StartDetect()
	{ 
		while (true) {
			// Checks are skipped while the view is hidden or the game is over, and the pause test
			// stops a tilt during a pause from counting.
			if (m_view.activeSelf && !IsGameOver) {
				if (Input.acceleration.x >= 0.830f && !m_isStagePass && !GM.GameMgr.IsPausing())
				{
					m_isStagePass = true;
					StopCoroutine("StartDetect");
					AnswerRight();
					break;
				}
			}
			yield return new WaitForEndOfFrame();
		}
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }


    IEnumerator EditorPass()
    {
        yield  return new WaitForSeconds(2);
        m_isStagePass = true;
        AnswerRight();
    }
		
}

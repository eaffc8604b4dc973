/*
 * A stage with no input handlers of its own; its explanation text starts fully transparent and
 * fades in over half a second on ShowExplain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage035 : BaseStage
{
	public Text m_explainText;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;
		m_explainText.color = new Color (m_explainText.color.r, m_explainText.color.g, m_explainText.color.b, 0f);
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public override void ShowExplain()
	{
		LeanTween.textAlpha (m_explainText.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
	}
}

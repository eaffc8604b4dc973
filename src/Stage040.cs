/*
 * A counter stage: pressing plus or minus steps m_count at once and, while held, keeps repeating
 * with a shrinking delay until release. OK accepts exactly 3. The count has no bounds in either
 * direction and is shown after every change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage040 : BaseStage
{
	public GameObject m_operationGroup;
	public Text m_countText;
	public Text m_explainText;

	private int m_count;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		m_count = 0;
		m_countText.GetComponent<Text> ().text = m_count.ToString ();
		m_explainText.color = new Color (m_explainText.color.r, m_explainText.color.g, m_explainText.color.b, 0f);
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnPlusButtonDown()
	{
		m_count++;
		m_countText.GetComponent<Text> ().text = m_count.ToString ();
		// Restarting keeps a single repeat loop for this button; OnPlusButtonUp ends it.
		StopCoroutine ("PlusButtonContinuous");
		StartCoroutine ("PlusButtonContinuous");
	}

	public void OnPlusButtonUp()
	{
		StopCoroutine ("PlusButtonContinuous");
	}

	IEnumerator PlusButtonContinuous()
	{
		float delayTime = 0.3f;
		int speedUpCount = 0;
		// The first repeat waits 0.3 s; every fifth repeat halves the delay, 0.3, 0.15, 0.075,
		// then 0.0375, where the greater-than check stops further halving.
		yield return new WaitForSeconds (delayTime);

		while (true)
		{
			m_count++;
			speedUpCount++;
			m_countText.GetComponent<Text> ().text = m_count.ToString ();
			yield return new WaitForSeconds (delayTime);

			if (speedUpCount % 5 == 0 && delayTime > 0.0375f)
			{
				delayTime *= 0.5f;
			}
		}
	}

	public void OnMinusButttonDown()
	{
		m_count--;
		m_countText.GetComponent<Text> ().text = m_count.ToString ();
		StopCoroutine ("MinusButtonContinuous");
		StartCoroutine ("MinusButtonContinuous");
	}

	public void OnMinusButtonUp()
	{
		StopCoroutine ("MinusButtonContinuous");
	}

	IEnumerator MinusButtonContinuous()
	{
		float delayTime = 0.3f;
		int speedUpCount = 0;
		// Same timing as the plus loop, counting down.
		yield return new WaitForSeconds (delayTime);

		while (true)
		{
			m_count--;
			speedUpCount++;
			m_countText.GetComponent<Text> ().text = m_count.ToString ();
			yield return new WaitForSeconds (delayTime);

			if (speedUpCount % 5 == 0 && delayTime > 0.0375f)
			{
				delayTime *= 0.5f;
			}
		}
	}

	public void OnOKButtonDown()
	{
		if (m_count == 3)
		{
			AnswerRight ();
		}
		else
		{
			AnswerWrong ();
		}
	}

	public override void ShowExplain()
	{
		m_operationGroup.SetActive (true);
		LeanTween.textAlpha (m_explainText.GetComponent<RectTransform>(), 1f, 0.5f).setEase(LeanTweenType.easeInOutSine);
	}
}

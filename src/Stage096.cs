/*
 * Runs an ordered-tap puzzle in which five boxes must be tapped in the sequence held in
 * m_boxOrder. Each correct tap hides its box, and the fifth correct tap passes the stage. A wrong
 * tap restarts the sequence and brings back all five boxes.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage096 : BaseStage
{
	// Widget
	public Text m_explainText;
	public GameObject m_box01Group;
	public GameObject m_box02Group;
	public GameObject m_box03Group;
	public GameObject m_box04Group;
	public GameObject m_box05Group;

	/// <summary>
	/// Entries are matched with Contains against the tapped box's name, so the fourth tap must hit
	/// a group whose name contains "Gift 2 Group".
	/// </summary>
	private string[] m_boxOrder = new string[] { "Box 01 Group", "Box 02 Group", "Box 03 Group", "Gift 2 Group", "Box 05 Group" };

	public override void PrepareView()
	{
		IsShowPassAnimation = true;
	}

	public override void StartStage()
	{
		base.StartStage();
	}

	public override void ShowExplain()
	{
		LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
	}

	private int m_ansIndex;

	public void OnBoxPointerDown(BaseEventData baseEventData)
	{
		PointerEventData eventData = (PointerEventData)baseEventData;
		// The tapped element's parent is taken as the box.
		RectTransform box = eventData.pointerEnter.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();

		string curAnsName = m_boxOrder[m_ansIndex];
		Debug.Log(string.Format("{0} / {1}", curAnsName, box.name));
		if(box.name.Contains(curAnsName))
		{
			box.gameObject.SetActive(false);
			m_ansIndex++;
			if(m_ansIndex >= 5)
			{
				AnswerRight();
			}
		}
		else
		{
			// You are wrong answer, reset it
			m_ansIndex = 0;
			m_box01Group.SetActive(true);
			m_box02Group.SetActive(true);
			m_box03Group.SetActive(true);
			m_box04Group.SetActive(true);
			m_box05Group.SetActive(true);
			AnswerWrong();
		}
	}
}

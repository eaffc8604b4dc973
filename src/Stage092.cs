/*
 * Runs a stage with two tap counters. Each press adds one, up to 10, and the stage passes once
 * both counters reach 10. A press on a full counter shakes its group instead. The second counter's
 * group can also be dragged sideways. OnButtonPointer02Down records where the group sits, and
 * OnDrag makes it trail the pointer by 300 units once the pointer is more than 300 away. After a
 * release that followed such an over-drag, later drags place the group directly under the pointer.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage092 : BaseStage
{
	// Widget
	public Text m_counterNumber01Text;
	public Text m_counterNumber02Text;
	public GameObject m_counter01Group;
	public GameObject m_counter02Group;

	// Flag
	private bool m_isPlaying = true;
	/// <summary>
	/// Set only in OnButtonPointer02Up after an over-drag, and cleared only by PrepareView.
	/// </summary>
	private bool m_isDrag;
	private bool m_isOverDrag;

	// Temp
	private int m_answer01Index;
	private int m_answer02Index;
	private Vector2 m_buttonPointer02Position;
	private Vector2 m_buttonPointer02LastPosition;

	public override void PrepareView()
	{
		m_isPlaying = true;
		m_isDrag = false;
		m_isOverDrag = false;

		m_buttonPointer02Position = Vector3.zero;
		m_buttonPointer02LastPosition = Vector3.zero;
	}

	public override void StartStage()
	{
		base.StartStage();
	}

	#region Button Function

	public void OnButtonPointer01Down(BaseEventData eventData)
	{
		if(!m_isPlaying) { return; }

		// At 10 a press only replays the shake, so the counter never goes past 10.
		if(m_answer01Index >= 10)
		{
			this.StopCoroutine("FrameShakeAnimation");
			this.StartCoroutine("FrameShakeAnimation", m_counter01Group);
		}
		else
		{
			m_counter01Group.SetActive(true);
			m_answer01Index++;
			m_counterNumber01Text.text = string.Format("{0}", m_answer01Index);

			if(m_answer01Index >= 10 && m_answer02Index >= 10)
			{
				// 遊戲完成
				m_isPlaying = false;
				AnswerRight();
			}
		}
	}

	public void OnButtonPointer02Down(BaseEventData baseEventData)
	{
		if(!m_isPlaying) { return; }

		if(m_answer02Index >= 10)
		{
			this.StopCoroutine("FrameShakeAnimation");
			this.StartCoroutine("FrameShakeAnimation", m_counter02Group);
		}
		else
		{
			PointerEventData eventData = (PointerEventData)baseEventData;
			RectTransform counterGroupTrans =
				eventData.pointerEnter.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();
			// Both positions restart at the group's current place on each counting press, so
			// OnDrag measures distance from here.
			m_buttonPointer02Position = counterGroupTrans.anchoredPosition;
			m_buttonPointer02LastPosition = counterGroupTrans.anchoredPosition;
			m_answer02Index++;
			m_counterNumber02Text.text = string.Format("{0}", m_answer02Index);

			if(m_answer01Index >= 10 && m_answer02Index >= 10)
			{
				// 遊戲完成
				m_isPlaying = false;
				AnswerRight();
			}
		}
	}

	public void OnDrag(BaseEventData baseEventData)
	{
		PointerEventData eventData = (PointerEventData)baseEventData;
		RectTransform counterGroupTrans =
			eventData.pointerDrag.GetComponent<RectTransform>().parent.GetComponent<RectTransform>();
		// The y comes from the group, not the pointer, so vertical pointer motion does not change
		// the distance.
		m_buttonPointer02LastPosition = new Vector2(GameHelper.ToCanvasPoint(eventData.position).x,
			counterGroupTrans.transform.localPosition.y);

		// Example, with matching y: group pressed at x 0 and pointer dragged to canvas x 350 gives
		// distance 350, so the group is set to x 50. At pointer x -350 the group goes to -50.
		if(Vector3.Distance(m_buttonPointer02Position, m_buttonPointer02LastPosition) > 300f)
		{
			m_isOverDrag = true;

			if(m_buttonPointer02LastPosition.x >= 0)
			{
				counterGroupTrans.anchoredPosition = new Vector2(
					GameHelper.ToCanvasPoint(eventData.position).x - 300f,
					counterGroupTrans.transform.localPosition.y);
			}
			else
			{
				counterGroupTrans.anchoredPosition =	new Vector2(
					GameHelper.ToCanvasPoint(eventData.position).x + 300f,
					counterGroupTrans.transform.localPosition.y);
			}
		}

		// This runs after the offset branch, so once m_isDrag is set it overrides that result and
		// the group sits exactly at the pointer's x.
		if(m_isDrag)
		{
			counterGroupTrans.anchoredPosition =	new Vector2(
				GameHelper.ToCanvasPoint(eventData.position).x,
				counterGroupTrans.transform.localPosition.y);
		}
	}

	public void OnButtonPointer02Up(BaseEventData baseEventData)
	{
		if(m_isOverDrag)
		{
			m_isDrag = true;
		}
	}

	#endregion

	/// <summary>
	/// Cancels tweens and zeroes rotation, swings +20, -20 and +20 degrees at 0.1 s each, then
	/// snaps level. Zeroing first keeps a run that a restart cut short from leaving the next run
	/// tilted.
	/// </summary>
	private IEnumerator FrameShakeAnimation(GameObject target)
	{
		LeanTween.cancel(target);
		target.transform.localRotation = Quaternion.identity;

		float time = 0.1f;
		LeanTween.rotateAround(target, Vector3.back, 20f, time).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(time);

		LeanTween.rotateAround(target, Vector3.back, -20f, time).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(time);

		LeanTween.rotateAround(target, Vector3.back, 20f, time).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(time);

		target.transform.localRotation = Quaternion.identity;
	}
}

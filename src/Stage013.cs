/*
 * Runs a stage with a price tag image and cash buttons. The tag can be dragged with one finger,
 * and a two-finger drag tears it off and fades it into a panel. Each button adds its Stage013Price
 * value to a running total shown as text. The stage passes once the total is exactly 24 and the
 * tag is torn, in either order. A total above 24 counts as a wrong answer, flashes red and resets
 * to 0. PrepareView restores the tag, the total and the flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage013 : BaseStage
{
	public GameObject m_priceRImage;
	public GameObject m_priceText;
	public GameObject PricePicePanel;
	public GameObject m_tagGroup;
	public Sprite CashBtnSprite;
	public Sprite CashPressBtnSprite;
	public Image m_TouchPanel;

	/// <summary>
	/// Layout position of the tag, read on the first PrepareView only, so later resets return to it
	/// rather than to wherever a drag left the tag.
	/// </summary>
	private Vector2 m_priceRImageInitPos;
	private bool isInit = false;
	private bool isPriceTeared;
	private int priceCount;
	private bool isPassing = false;

	public override void PrepareView ()
	{
		if (false == isInit) {
			isInit = true;
			m_priceRImageInitPos = m_priceRImage.GetComponent<RectTransform> ().anchoredPosition;
		}
		m_priceRImage.GetComponent<RectTransform> ().anchoredPosition = m_priceRImageInitPos;
		m_priceRImage.GetComponent<Image> ().color = Color.white;
		m_priceRImage.SetActive (true);
		PricePicePanel.SetActive (false);
		m_TouchPanel.raycastTarget = true;
		m_priceRImage.GetComponent<RectTransform> ().localRotation = Quaternion.Euler (Vector3.zero);
		LeanTween.alpha (m_priceRImage.GetComponent<RectTransform> (), 1f, 0.01f);
		isPriceTeared = false;
		priceCount = 0;
		m_priceText.GetComponent<Text> ().text = priceCount.ToString ();
		// Stops a pending pass from the previous attempt so it cannot call AnswerRight after the
		// reset.
		StopCoroutine ("DelayShowPass");
		isPassing = false;
	}

	public override void StartStage ()
	{
		base.StartStage ();

	}

	public void OnPriceImageDrag (BaseEventData eventData)
	{
		if (true == isPassing) {
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)eventData;
		Vector2 pointerDelta = pointerEventData.delta;
		// Any touch count other than two, including mouse input where touchCount is 0, is handled
		// as a one-finger move of the tag group.
		if (Input.touchCount != 2) {
			// The drag comes from a child, so its parent is what moves. The delta is scaled by
			// 2272/Screen.height: on a 1136-pixel-tall screen, one pixel of finger motion moves 2
			// canvas units. The result is clamped to x in [-800, 500] and y in [-770, 700].
			GameObject draggingObject = pointerEventData.pointerDrag.transform.parent.gameObject;
			draggingObject.GetComponent<RectTransform> ().anchoredPosition = draggingObject.GetComponent<RectTransform> ().anchoredPosition + pointerDelta*(2272/(float)Screen.height);
			if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.x < -800) {
				draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-800, draggingObject.GetComponent<RectTransform> ().anchoredPosition.y);
			}
			if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.x > 500) {
				draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(500, draggingObject.GetComponent<RectTransform> ().anchoredPosition.y);
			}
			if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.y > 700) {
				draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(draggingObject.GetComponent<RectTransform> ().anchoredPosition.x, 700);
			}
			if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.y < -770) {
				draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(draggingObject.GetComponent<RectTransform> ().anchoredPosition.x, -770);
			}
		} else {
			// A two-finger drag tears the tag. This step nudges it by the delta and blocks the
			// touch panel. In the same call, the next block tweens it to PricePicePanel, tilts it
			// -30 degrees and fades it out over 0.3 s.
			if (false == isPriceTeared) {
				m_TouchPanel.raycastTarget = false;
				m_priceRImage.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (m_priceRImage.GetComponent<RectTransform> ().anchoredPosition.x + pointerDelta.x*(2272/(float)Screen.height), m_priceRImage.GetComponent<RectTransform> ().anchoredPosition.y + pointerDelta.y*(2272/(float)Screen.height));
			}
			if (false == isPriceTeared) {
				isPriceTeared = true;
				m_TouchPanel.raycastTarget = false;
				LeanTween.move (m_priceRImage.GetComponent<RectTransform> (), PricePicePanel.GetComponent<RectTransform> ().anchoredPosition, 0.3f);
				LeanTween.rotate (m_priceRImage.GetComponent<RectTransform> (), -30, 0.3f);
				LeanTween.alpha (m_priceRImage.GetComponent<RectTransform> (), 0, 0.3f);
			}
			// If the buttons already reached 24 before the tear, the tear is what starts the pass.
			if (24 == priceCount && true == isPriceTeared) {
				StopCoroutine ("DelayShowPass");
				StartCoroutine("DelayShowPass");
			}
		}
	}

	/// <summary>
	/// On release the same clamp runs once more, so a tag left outside the range snaps to the
	/// nearest edge.
	/// </summary>
	public void OnPriceImagePointerUp (BaseEventData eventData)
	{
		if (true == isPassing) {
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)eventData;
		GameObject draggingObject = pointerEventData.pointerDrag.transform.parent.gameObject;
		if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.x < -800) {
			draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-800, draggingObject.GetComponent<RectTransform> ().anchoredPosition.y);
		}
		if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.x > 500) {
			draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(500, draggingObject.GetComponent<RectTransform> ().anchoredPosition.y);
		}
		if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.y > 700) {
			draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(draggingObject.GetComponent<RectTransform> ().anchoredPosition.x, 700);
		}
		if (draggingObject.GetComponent<RectTransform> ().anchoredPosition.y < -770) {
			draggingObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(draggingObject.GetComponent<RectTransform> ().anchoredPosition.x, -770);
		}
	}

	/// <summary>
	/// The pressed sprite and the label lowered by 23 are applied before the isPassing check, so
	/// buttons still look pressed during the pass delay. OnPriceTextUp undoes both through
	/// pointerPress.
	/// </summary>
	public void OnPriceTextDown (BaseEventData baseEventData)
	{
		PointerEventData pointerEventData = (PointerEventData)baseEventData;
		GameObject selectedObject = pointerEventData.pointerEnter;
		selectedObject.GetComponent<Image> ().sprite = CashPressBtnSprite;
		selectedObject.GetComponentInChildren<Text> ().GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -23f);
		if (true == isPassing) {
			return;
		}
		// Example: presses worth 10, 10 and 4 give 24, which passes if the tag is torn. A further
		// press of 1 makes 25 and fails.
		int price = selectedObject.GetComponent<Stage013Price> ().Price;
		priceCount += price;
		if (24 == priceCount && true == isPriceTeared) {
			StopCoroutine ("DelayShowPass");
			StartCoroutine("DelayShowPass");
		} else if (priceCount > 24) {
			AnswerWrong ();
			StopCoroutine ("FailAnimation");
			StartCoroutine ("FailAnimation");
		}
		m_priceText.GetComponent<Text> ().text = priceCount.ToString ();
	}

	public void OnPriceTextUp (BaseEventData baseEventData)
	{
		PointerEventData pointerEventData = (PointerEventData)baseEventData;
		GameObject selectedObject = pointerEventData.pointerPress;
		selectedObject.GetComponent<Image> ().sprite = CashBtnSprite;
		selectedObject.GetComponentInChildren<Text> ().GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 0f);
	}

	/// <summary>
	/// Shows the over-limit total in red for 1 s, then resets it to 0. Presses made during that
	/// second still add to the total, and each one calls AnswerWrong and restarts this coroutine.
	/// </summary>
	private IEnumerator FailAnimation() {
		Text priceText = m_priceText.GetComponent<Text> ();
		priceText.color = Color.red;
		yield return new WaitForSeconds (1f);
		priceText.color = Color.white;
		priceCount= 0;
		priceText.text = "0";
	}

	/// <summary>
	/// Sets isPassing at once, so drags and presses are ignored during the 0.75 s before
	/// AnswerRight.
	/// </summary>
	private IEnumerator DelayShowPass() {
		isPassing = true;
		yield return new WaitForSeconds (0.75f);
		AnswerRight ();
	}
}

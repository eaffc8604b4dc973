/*
 * Passes the stage when the switch is tapped; the player brings it into reach by tilting the
 * device so that SwitchGroup slides sideways. Update low-pass filters the accelerometer's x axis
 * every frame. Once StartStage has set isGameStart, Update moves SwitchGroup from the filtered
 * value. Tapping the lamp instead counts as a wrong answer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage023 : BaseStage {

	public GameObject ExplainText;
	public GameObject LampOnImage;
	public GameObject SwitchOnImage;
	public GameObject SwitchGroup;
	public GameObject BlackPanel;

	private bool isPass;
	private bool isGameStart;
	private RectTransform SwitchGroupRectTransform;

	/// <summary>
	/// Filter weight: each frame keeps 90% of the previous value and adds 10% of the new reading. A
	/// steady -0.5 reading gives -0.05, then -0.095, and so on.
	/// </summary>
	private const float AccelLowPass = 0.1f;   
	private Vector3 _acceleration = Vector3.zero; 
	private Vector3 _accelerationPrevious = Vector3.zero;

	public override void PrepareView ()
	{
		IsShowPassAnimation = true;
		ExplainText.SetActive (false);
		SwitchGroupRectTransform = SwitchGroup.GetComponent<RectTransform> ();
	}
	public override void StartStage ()
	{
		isGameStart = true;
	}

	public override void ShowExplain ()
	{
		ExplainText.SetActive (true);
	}

	public void OnPointerDownSwitchOffImage(BaseEventData baseEventData){
		if (isPass) {
			return;
		}
		isPass = true;
		LampOnImage.SetActive (false);
		SwitchOnImage.SetActive (false);
		BlackPanel.SetActive (true);
		// isPass is set first, so taps during the 1 s delay are ignored.
		LeanTween.delayedCall (1f, () => {
			AnswerRight();
		});
	}

	public void OnPointerDownLampOffImage(BaseEventData baseEventData){
		if (isPass) {
			return;
		}
		AnswerWrong();
	}

	void Update () {
		// The filter runs before the gate below, so the value is already current when movement is
		// allowed.
		_acceleration.x = Input.acceleration.x * AccelLowPass + _accelerationPrevious.x * (1.0f - AccelLowPass); 
		_accelerationPrevious = _acceleration;

		if (!isGameStart || isPass || !m_view.activeSelf || IsGameOver) {
			return;
		}
		if (Application.isEditor) {
			// The editor has no accelerometer, so there the group is placed at x -600 directly.
			SwitchGroupRectTransform.anchoredPosition = new Vector2 (-600, SwitchGroupRectTransform.anchoredPosition.y);
		} else {
			if (!IsGameOver && !isPass && isGameStart) {
				float lowLimit = -0.1F;
				// Only tilts past -0.1 move the group. A filtered -0.3 gives x = 3000 × -0.2 =
				// -600. Smaller tilts leave the group where it is.
				if (_acceleration.x < lowLimit)
					SwitchGroupRectTransform.anchoredPosition = new Vector2 (3000f * (_acceleration.x - lowLimit), SwitchGroupRectTransform.anchoredPosition.y);
			}
		}
	}
}

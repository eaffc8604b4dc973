/*
 * Tilting the device slides the owl group sideways, and tapping the owl passes the stage. Update
 * smooths the x acceleration and, once the stage has started, moves the owl while the smoothed
 * tilt is below -0.45. A tap fades in the explanation and reports a right answer one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage052 : BaseStage
{
    public GameObject OwlGroup;
    public Text m_explainText;

    private bool isPass;
    private bool isGameStart;
     
    private RectTransform OwlGroupRectTransform;
    #region AccelerationLowPass
    private const float AccelLowPass = 0.1f;
    Vector3 _acceleration = Vector3.zero;
    Vector3 _accelerationPrevious = Vector3.zero;
    #endregion

    public override void PrepareView()
    {
        OwlGroupRectTransform = OwlGroup.GetComponent<RectTransform>();
    }

	public override void StartStage()
	{	
		isGameStart = true;
	}


    public override void ShowExplain()
    {
    }

    public void OnPointerDownOwlImage(BaseEventData baseEventData)
    {
        if(isPass)
            return;

        isPass = true;
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.delayedCall(1.0f, () =>
        {
            AnswerRight();
        });
    }

    void Update()
    {
		#region Acceleration Low Pass
		// This low-pass filter smooths x only. Each frame keeps 90% of the previous value and adds
		// 10% of the new reading, so a steady -1 gives -0.1, -0.19, -0.271 and creeps toward -1.
		// It runs before the early return, so it keeps tracking before the start.
		_acceleration.x = Input.acceleration.x * AccelLowPass + _accelerationPrevious.x * (1f - AccelLowPass);
		_accelerationPrevious = _acceleration;
		#endregion
		
        if(!isGameStart || isPass || !m_view.activeSelf || IsGameOver)
            return;

		if (Application.isEditor) {
			OwlGroupRectTransform.anchoredPosition = new Vector2(-600, OwlGroupRectTransform.anchoredPosition.y);
		} else if (!IsGameOver && !isPass && isGameStart) {
			float passDir = -0.45f;
			if (_acceleration.x < passDir) {
				// Example: a smoothed x of -0.55 places the owl at 3000 × (-0.55 + 0.45) = -300.
				OwlGroupRectTransform.anchoredPosition = new Vector2(3000f * (_acceleration.x - passDir), OwlGroupRectTransform.anchoredPosition.y);
			} 
		}
    }
}

/*
 * A camera puzzle in which a countdown sweeps a radial image until the player drags the word.
 * Dropping the word inside the camera frame slides it into place and starts pinch detection.
 * Spreading two fingers grows the answer text and the lens together, and a text scale of 2 fires a
 * flash and then AnswerRight. Coroutines are started by name so StopCoroutine with the same string
 * can cancel them. m_isInThePanel and m_levelPass latch once set, so the drop and the pass each
 * happen once until PrepareView clears them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class Stage034 : BaseStage
{
	public Text m_explainText;
	public Text m_answerText;
	public Text m_countdownText;
	public GameObject m_countDownGroup;
	public Image m_countDownImage;
	public Image m_flashLightImage;
	public Image m_cameraImage;
	public Image m_cameraLensImage;
	public RectTransform m_cameraFramePanel;

	bool m_isInThePanel;
	bool m_levelPass;
	/// <summary>
	/// Finger-spread change from the last two-finger frame; a frame is applied only if its change
	/// is at least this large.
	/// </summary>
	float m_lastDeltaMagnitudeDiff;
	/// <summary>
	/// Target scale from the last applied pinch frame; it starts at zero, so the first frame never
	/// counts as shrinking.
	/// </summary>
	Vector3 m_lastScale;

	/// <summary>
	/// Text scale added per pixel of spread; the lens uses 0.01, so it grows a third as fast.
	/// </summary>
	private float m_zoomIn_zoomInSpeed = 0.03f;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		m_isInThePanel = false;
		m_levelPass = false;
		m_lastScale = Vector3.zero;

		// The lens starts at 0.7 and is set to 1 on pass.
		m_cameraLensImage.transform.localScale = Vector3.one * 0.7f;
		m_flashLightImage.gameObject.SetActive (false);

		// Language codes containing zh-TW get their own answer text position.
		if (LocalizationManager.CurrentLanguageCode.Contains ("zh-TW"))
		{
			m_answerText.transform.localPosition = new Vector3 (40, 809);
		}
	}

	public override void StartStage()
	{
		base.StartStage ();
		// Stopping first keeps a single countdown if StartStage runs again.
		StopCoroutine ("CountDownAnimation");
		StartCoroutine ("CountDownAnimation");
	}

	public void OnDragWord(BaseEventData eventData)
	{
		if (m_isInThePanel)
			return;

		// Any drag ends the countdown early and leaves the same finished view its tail sets.
		StopCoroutine ("CountDownAnimation");
		m_countDownGroup.gameObject.SetActive (false);
		m_countdownText.gameObject.SetActive (false);
		m_cameraImage.color = Color.white;

		PointerEventData pointerEventData = (PointerEventData)eventData;

		RectTransform magnifyingGlassRect = pointerEventData.pointerDrag.GetComponent<RectTransform> ();
		magnifyingGlassRect.anchoredPosition = GameHelper.ToCanvasPoint (pointerEventData.position);
		bool isInFrame = IsWordIncameraFrame (m_cameraFramePanel, new Vector3 (magnifyingGlassRect.anchoredPosition.x, magnifyingGlassRect.anchoredPosition.y));
		if (isInFrame)
		{
			m_isInThePanel = true;
			LeanTween.moveLocal (m_answerText.gameObject, new Vector3 (150f, -70f), 0.1f).setEase (LeanTweenType.easeOutSine);

			StopCoroutine ("DetectTouch");
			StartCoroutine ("DetectTouch");
		}
	}

	/// <summary>
	/// Half-open rectangle centred on the panel's localPosition: with the panel at (0,0) and width
	/// 200, x in [-100, 100) is inside. The point is the dragged object's anchoredPosition, so both
	/// are read as the same coordinates.
	/// </summary>
	bool IsWordIncameraFrame(RectTransform panel, Vector3 pos)
	{
		bool isInside = false;
		if (pos.x >= panel.transform.localPosition.x - panel.rect.width * 0.5f)
		{
			if (pos.x < panel.transform.localPosition.x + panel.rect.width * 0.5f)
			{
				if (pos.y >= panel.transform.localPosition.y - panel.rect.height * 0.5f)
				{
					if (pos.y < panel.transform.localPosition.y + panel.rect.height * 0.5f)
					{
						isInside = true;
					}
				}
			}
		}

		return isInside;
	}

	IEnumerator DetectTouch()
	{
		while (!m_levelPass)
		{
			// The editor has no multi-touch, so there the stage passes after half a second.
			if (Application.isEditor)
			{
				yield return new WaitForSeconds (0.5f);
				m_levelPass = true;
				m_answerText.transform.localScale = Vector3.one * 2f;
				m_cameraLensImage.transform.localScale = Vector3.one;
				StopCoroutine ("DelayPassAnimation");
				StartCoroutine ("DelayPassAnimation");
			}

			if (Input.touchCount == 2)
			{
				Touch touchZero = Input.GetTouch (0);
				Touch touchOne = Input.GetTouch (1);

				// Subtracting deltaPosition gives each finger's position in the previous frame.
				Vector2 touchZeroLastPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOneLastPos = touchOne.position - touchOne.deltaPosition;

				float lastMagnitude = (touchZeroLastPos - touchOneLastPos).magnitude;
				float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
				// Positive when the fingers spread, negative when they close.
				float deltaMagnitudeDiff = currentMagnitude - lastMagnitude;

				if (deltaMagnitudeDiff >= m_lastDeltaMagnitudeDiff)
				{
					// Example: a 10 pixel spread adds 0.3 to the text scale and 0.1 to the lens
					// scale.
					Vector3 scaleVec3 = m_answerText.transform.localScale + Vector3.one * deltaMagnitudeDiff * m_zoomIn_zoomInSpeed;
					Vector3 scaleVec3_Lens = m_cameraLensImage.transform.localScale + Vector3.one * deltaMagnitudeDiff * 0.01f;
					// A target no larger than the last one cancels the text tween instead of
					// applying it.
					if (scaleVec3.x <= m_lastScale.x)
					{
						LeanTween.cancel (m_answerText.gameObject);
					}
					else if (scaleVec3.x >= 2f)
					{
						m_levelPass = true;
						// Final sizes are set directly, so the pass does not wait on any tween.
						m_answerText.transform.localScale = Vector3.one * 2f;
						m_cameraLensImage.transform.localScale = Vector3.one;
						StopCoroutine ("DelayPassAnimation");
						StartCoroutine ("DelayPassAnimation");
					}
					else
					{
						LeanTween.scale (m_answerText.gameObject, scaleVec3, 0.01f);
						LeanTween.scale (m_cameraLensImage.gameObject, scaleVec3_Lens, 0.01f);
					}
					m_lastScale = scaleVec3;
				}
				m_lastDeltaMagnitudeDiff = deltaMagnitudeDiff;
			}

			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator CountDownAnimation()
	{
		// Three sweeps, for 2, 1 and 0: even counts drain the fill counter-clockwise and the odd
		// count refills it clockwise, at 0.02 per frame, about 50 frames for a full sweep. Each
		// digit is shown after its sweep ends.
		int count = 2;
		while (count >= 0)
		{
			if (count % 2 == 0)
			{
				while (m_countDownImage.fillAmount > 0)
				{
					m_countDownImage.fillClockwise = false;
					m_countDownImage.fillAmount -= 0.02f;
					yield return new WaitForEndOfFrame ();
				}
			}
			else
			{
				while (m_countDownImage.fillAmount < 1)
				{
					m_countDownImage.fillClockwise = true;
					m_countDownImage.fillAmount += 0.02f;
					yield return new WaitForEndOfFrame ();
				}
			}

			yield return new WaitForSeconds (0.01f);

			m_countdownText.text = string.Format ("{0}", count);			

			count--;
		}

		m_countDownGroup.SetActive (false);
		m_countdownText.gameObject.SetActive (false);
		m_cameraImage.color = Color.white;
	}

	IEnumerator DelayPassAnimation()
	{
		// Click sound and a 0.1 second flash, then half a second before AnswerRight.
		Singleton<OGAudioMgr>.Instance.PlaySfx (GM.GameMgr.Audios.BtnClickSFX);
		m_flashLightImage.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		m_flashLightImage.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		AnswerRight ();
	}

	public override void ShowExplain ()
	{
		LeanTween.textAlpha (m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeOutSine);
	}
}

/*
 * A tilt puzzle: two tear images scroll their own material copies through the _ShiftY shader
 * float, and Update reads the accelerometer to flip them, set their scroll speed and pass the
 * stage. Tapping the moai counts as a wrong answer until the stage is passed. Passing flips both
 * tears, drains their fill and then calls AnswerRight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage036 : BaseStage
{
	public GameObject ExplainText;
	public GameObject TearImage1;
	public GameObject TearImage2;
	public Material TearMaterial;

	bool isStagePass;
	bool isGameStart;

	float speed = 0.02f;

	RectTransform TearRT1, TearRT2;

	public override void PrepareView()
	{
		IsShowPassAnimation = true;

		// Each image gets its own material instance, so setting _ShiftY on one does not move the
		// other.
		TearImage1.GetComponent<Image>().material = Instantiate(TearMaterial);
		TearImage2.GetComponent<Image>().material = Instantiate(TearMaterial);

		TearRT1 = TearImage1.GetComponent<RectTransform>();
		TearRT2 = TearImage2.GetComponent<RectTransform>();
	}

	public override void StartStage()
	{
		isGameStart = true;

		StartCoroutine("TearAnimation", TearImage1.GetComponent<Image>());
		StartCoroutine("TearAnimation", TearImage2.GetComponent<Image>());
	}

	public override void ShowExplain()
	{
		ExplainText.SetActive(true);
	}

	private IEnumerator TearAnimation(Image image)
	{
		float offset = 0;
		while (true)
		{
			if (GM.GameMgr.IsPausing())
			{
				yield return new WaitForEndOfFrame();
				continue;
			}

			// Abs keeps negative tilt speeds scrolling the same way; the offset wraps to 0 once it
			// passes 2.
			offset += Mathf.Abs(speed);
			image.material.SetFloat("_ShiftY", offset);

			if (offset > 2)
			{
				offset = 0;
			}

			yield return new WaitForEndOfFrame();
		}
	}

	private void DisableTouchEvents()
	{
		isStagePass = true;
	}

	public void OnPointerDownMoaiImage(BaseEventData baseEventData)
	{
		if (isStagePass)
			return;

		AnswerWrong(baseEventData);
	}

	// 強制上下轉條件
	void Update()
	{
		if(!isGameStart || IsGameOver || isStagePass || GM.GameMgr.IsPausing())
		{
			return;
		}

		if (!Application.isEditor)
		{
			// Flip above 0.3 and turn back below -0.1; between those the last orientation stays.
			if (Input.acceleration.y > 0.3f)
			{
				TearRT1.localScale = new Vector3(1, -1, 0);
				TearRT2.localScale = new Vector3(1, -1, 0);
			}
			else if(Input.acceleration.y < -0.1f)
			{
				TearRT1.localScale = new Vector3(1, 1, 0);
				TearRT2.localScale = new Vector3(1, 1, 0);
			}

			if (Input.acceleration.y > 0.6f)
			{
				if (isStagePass)
					return;

				DisableTouchEvents();
				PassStage();
			}
			else if(!(Input.acceleration.y >= -0.3f && Input.acceleration.y <= 0.1f))
			{
				speed = 0.05f * Input.acceleration.y;
			}
			else
			{
				speed = 0.02f;
			}
		}
	}

	void PassStage()
	{
		StartCoroutine("PassAnimation");
	}

	IEnumerator PassAnimation()
	{
		if (Application.isEditor)
		{
			yield return new WaitForSeconds(3);	
			speed = 0.01f;
		}

		TearRT1.localScale = new Vector3(1, -1, 0);
		TearRT2.localScale = new Vector3(1, -1, 0);

		yield return new WaitForSeconds(0.3f);

		// Waiting on PassAnimation2 holds AnswerRight until the fill has drained.
		yield return StartCoroutine("PassAnimation2");

		AnswerRight();				
	}

	IEnumerator PassAnimation2()
	{
		Image image1 = TearImage1.GetComponent<Image>();
		Image image2 = TearImage2.GetComponent<Image>();

		float fillAmount = 1;
		// Fill drops 0.03 per frame, about 34 frames from full to empty.
		while (true)
		{
			fillAmount -= 0.03f;
			image1.fillAmount = fillAmount;
			image2.fillAmount = fillAmount;

			yield return new WaitForEndOfFrame();  
			if (fillAmount <= 0)
			{
				break;
			}
		}
		yield return new WaitForSeconds(0.3f);
	}
}

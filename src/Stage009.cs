/*
 * Runs a stage in which smoke rises from a cigarette and is faded out by repeated drops.
 * PrepareView restores the smoke's opacity, scale and start position and the lit cigarette sprite.
 * SmokingAnimation then loops the smoke rise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage009 : BaseStage
{
	public Image m_upperMaskImage;
	public Image m_smokingImage;
	public Image m_cigaretteImage;

	public Sprite CigaretteSprite;
	public Sprite CigaretteOffSprite;

	private bool isPassing;


	// Use this for initialization
	public override void PrepareView () {
		isPassing = false;
		m_smokingImage.color = new Color (1f, 1f, 1f, 1f);
		m_smokingImage.transform.localScale = Vector3.one;
		m_upperMaskImage.gameObject.SetActive (true);
		m_cigaretteImage.sprite = CigaretteSprite;
		m_smokingImage.transform.localPosition = new Vector3 (-443f, 95f);
	}

	public override void StartStage () {
		base.StartStage ();
		StopCoroutine ("SmokingAnimation");
		StartCoroutine ("SmokingAnimation");
	}

	/// <summary>
	/// Moves the smoke up to local y 195 over 2 s, then snaps it back to y 95, endlessly.
	/// </summary>
	IEnumerator SmokingAnimation ()
	{
		while (true) {
			LeanTween.moveLocalY (m_smokingImage.gameObject, 195f, 2f);
			yield return new WaitForSeconds (2f);
			m_smokingImage.transform.localPosition = new Vector3 (-443f, 95f);
		}
	}

	/// <summary>
	/// Each drop lowers alpha by about 0.008 while above 0.9, then by about 0.02. Starting from 1,
	/// about 13 drops reach 0.9 and about 41 more reach 0.1. At that point the smoke is hidden, the
	/// cigarette switches off and the stage passes.
	/// </summary>
	public void OnDropCigarettesOff (BaseEventData eventData) {
		Image img = m_smokingImage.GetComponent<Image> ();
		if (img.color.a <= 0.9f) {
			img.color = new Color (1f, 1f, 1f, img.color.a - 0.0196078446194047f);
		} else {
			img.color = new Color (1f, 1f, 1f, img.color.a - 0.00784313768243725f);
		}

		if (img.color.a <= 0.1f) {
			img.color = new Color (1f, 1f, 1f, 0f);
			m_cigaretteImage.sprite = CigaretteOffSprite;
			isPassing = true;
			AnswerRight (eventData);
		}
	}

	/// <summary>
	/// After the cigarette is switched off, releases on this target no longer count as wrong.
	/// </summary>
	public void OnPointerUpNoSign (BaseEventData eventData) {
		if (isPassing)
			return;

		AnswerWrong (eventData);
	}
}

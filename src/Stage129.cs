/*
 * Runs one cooking puzzle stage in which the soup only counts as fixed when it is salted, then
 * ladled, then eaten. PrepareView resets positions and flags, and StartStage launches
 * OpeningAnimation, which plays a tasting and a "Tasteless!" bubble before enabling input. The
 * salt tap, scoop drag and eat tap handlers each check and clear m_canTouch before starting their
 * coroutine. Each coroutine sets the flag again when it finishes, so player-triggered animations
 * never overlap. EatSoupAnimation chooses AnswerRight or AnswerWrong from m_isAddSalt and
 * m_isLadleOutSoup; the wrong path passes a callback that restores the scene for another try.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using EventSystem = UnityEngine.EventSystems.EventSystem;
using BaseEventData = UnityEngine.EventSystems.BaseEventData;
using PointerEventData = UnityEngine.EventSystems.PointerEventData;
public class Stage129 : BaseStage
{
	public GameObject m_talkFrame;
	public GameObject m_talkYummyFrame;
	public GameObject m_gasStoveGroup;
	public GameObject m_recycleGroup;
	public Image m_eyeFullOpenImage;
	public Image m_eyeHalfOpenImage;
	public Image m_scoopImage;
	public Image m_saltBottleImage;
	public Image m_potImage;
	public Button m_eatButton;
	public Text m_explainText;

	/// <summary>
	/// Input gate, cleared by every handler before its animation starts and set again when that
	/// animation (or the wrong-answer callback) finishes.
	/// </summary>
	bool m_canTouch;
	bool m_isAddSalt;
	/// <summary>
	/// Set only when the scoop reaches the pot after salting, so ladling before salting does not
	/// count toward the win.
	/// </summary>
	bool m_isLadleOutSoup;

	public override void PrepareView()
	{
		m_canTouch = false;
		m_isAddSalt = false;
		m_isLadleOutSoup = false;

		m_talkFrame.transform.localScale = Vector3.zero;
		// The opening ends by changing this text to "??", so it is reset here for a replay.
		m_talkFrame.transform.Find("Talk Frame Image").Find("Talk Frame Text").GetComponent<Text>().text = "Tasteless!";
		m_talkYummyFrame.transform.localScale = Vector3.zero;

		// Rest position of the scoop; every scoop animation returns it to (360, 162).
		m_scoopImage.transform.localPosition = new Vector3(360f, 162f);
		m_saltBottleImage.transform.localPosition = new Vector3(-307, 149f);
		m_saltBottleImage.transform.localRotation = Quaternion.identity;
		m_eatButton.gameObject.SetActive(false);
	}

	public override void StartStage()
	{
		base.StartStage();
		StartCoroutine("OpeningAnimation");
	}

	public override void EndStage()
	{
		base.EndStage();
	}

	public void OnSaltPointerDown()
	{
		if(!m_canTouch) return;
		m_canTouch = false;
		StartCoroutine("SaltAnimation");
	}

	public void OnEatPointerDown()
	{
		if(!m_canTouch) return;
		m_canTouch = false;
		StartCoroutine("EatSoupAnimation");
	}

	public void OnDrag(BaseEventData baseEventData)
	{
		if(!m_canTouch) return;
		PointerEventData pointerEventData = (PointerEventData)baseEventData;
		Vector2 delta = pointerEventData.delta;
		GameObject dragObject = pointerEventData.pointerDrag.transform.gameObject;
		// The pointer delta is in screen pixels and is scaled by 2272 / Screen.height into
		// anchored units; at a height of 1136 the factor is 2, so a 10-pixel drag moves the object
		// 20 units.
		dragObject.GetComponent<RectTransform>().anchoredPosition += delta * (2272f / Screen.height);
		dragObject.transform.SetAsLastSibling();

		// The test always uses the scoop and pot marker images, whichever object is dragged. A
		// scale of 0.01 shrinks each half-extent to 1%, so a 100-unit-wide marker counts only
		// within 0.5 units of its center, which requires the two centers to nearly coincide.
		if(CheckIsInZone(m_scoopImage.transform.Find("Scoop Position Image").GetComponent<RectTransform>(), m_potImage.transform.Find("Pot Position Image").GetComponent<RectTransform>(), 0.01f))
		{
			m_canTouch = false;
			// Without salt the ladle animation still plays, but the stage stays unsolved.
			if(m_isAddSalt) m_isLadleOutSoup = true;
			StartCoroutine("LadleOutSoupAnimation");
		}
	}

	public override void ShowExplain()
	{
		LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
	}

	//Start Opening Animation
	private IEnumerator OpeningAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		m_scoopImage.transform.SetSiblingIndex(4);
		
		// Starts an endless flicker coroutine for each of "Fire 01" to "Fire 04"; D2 pads the
		// index to two digits.
		for(int i=1; i<5; i++)
		{
			StartCoroutine("FireAnimation", m_gasStoveGroup.transform.Find(string.Format("Fire {0:D2}", i)).gameObject);
		}

		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(77, -255f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);

		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(76.7f, 225.8f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);

		m_eyeFullOpenImage.gameObject.SetActive(false);
		m_eyeHalfOpenImage.gameObject.SetActive(true);
		// Tilts the scoop 50 degrees around the x axis while the half-open eye image is shown; the
		// matching -50 rotation below undoes it.
		LeanTween.rotateAround(m_scoopImage.gameObject, Vector3.right, 50f, 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);

		m_eyeFullOpenImage.gameObject.SetActive(true);
		m_eyeHalfOpenImage.gameObject.SetActive(false);
		LeanTween.rotateAround(m_scoopImage.gameObject, Vector3.right, -50f, 0.3f).setEase(LeanTweenType.easeInOutSine);

		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(360f, 162f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);

		LeanTween.scale(m_talkFrame, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds(1f);

		m_talkFrame.transform.localScale = Vector3.zero;
		yield return new WaitForEndOfFrame();
		m_talkFrame.transform.Find("Talk Frame Image").Find("Talk Frame Text").GetComponent<Text>().text = "??";
		// Input is enabled only once the whole opening has played.
		m_canTouch = true;
	}

	//Eat Soup Animation
	private IEnumerator EatSoupAnimation()
	{
		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(76.7f, 225.8f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);

		m_eyeFullOpenImage.gameObject.SetActive(false);
		m_eyeHalfOpenImage.gameObject.SetActive(true);
		LeanTween.rotateAround(m_scoopImage.gameObject, Vector3.right, 50f, 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);

		m_eyeFullOpenImage.gameObject.SetActive(true);
		m_eyeHalfOpenImage.gameObject.SetActive(false);
		LeanTween.rotateAround(m_scoopImage.gameObject, Vector3.right, -50f, 0.3f).setEase(LeanTweenType.easeInOutSine);

		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(360f, 162f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		

		// Winning needs both flags. Salting alone, or ladling before salting, leads to the
		// wrong-answer path.
		if(m_isAddSalt && m_isLadleOutSoup)
		{
			yield return new WaitForSeconds(0.4f);
			m_eatButton.gameObject.SetActive(false);
			LeanTween.scale(m_talkYummyFrame, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce);
			yield return new WaitForSeconds(0.4f);
			AnswerRight();
		}
		else
		{
			yield return new WaitForSeconds(0.4f);
			LeanTween.scale(m_talkFrame, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce);
			yield return new WaitForSeconds(0.4f);

			// The callback brings back the salt bottle, which SaltAnimation scaled to zero,
			// returns the scoop and hides the eat button. It then sets m_canTouch so the player
			// can retry.
			AnswerWrong(() => 
			{
				m_talkFrame.transform.localScale = Vector3.zero;
				m_eatButton.gameObject.SetActive(false);
				m_scoopImage.transform.localPosition = new Vector3(360f, 162f);
				m_saltBottleImage.transform.localScale = Vector3.one;
				m_saltBottleImage.transform.localPosition = new Vector3(-307, 149f);
				m_saltBottleImage.transform.localRotation = Quaternion.identity;
				m_canTouch = true;
			});
		}
	}

	//Ladle Out Soup Animation
	private IEnumerator LadleOutSoupAnimation()
	{
		// Dips the scoop into the pot and back out. Its sibling index drops to 3 for the dip and
		// rises to 9 before it leaves, which changes which siblings draw over it.
		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(76.7f, -118f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);
		m_scoopImage.transform.SetSiblingIndex(3);

		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(76.7f, -255f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);
		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(76.7f, -118f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.2f);
		m_scoopImage.transform.SetSiblingIndex(9);
		yield return new WaitForSeconds(0.1f);

		LeanTween.moveLocal(m_scoopImage.gameObject, new Vector3(360f, 162f), 0.3f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.4f);

		m_canTouch = true;
	}

	//Salt Animation
	private IEnumerator SaltAnimation()
	{
		// The bottle shrinks, reappears over the pot and tilts -135 degrees around z. It shakes
		// twice, spawning 20 grains per shake, then shrinks away before the eat button appears.
		LeanTween.scale(m_saltBottleImage.gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.2f);

		m_saltBottleImage.transform.localPosition = new Vector3(-113f, -127f);
		LeanTween.scale(m_saltBottleImage.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds(0.2f);

		LeanTween.rotateAround(m_saltBottleImage.gameObject, Vector3.forward, -135f, 0.1f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.1f);

		LeanTween.moveLocal(m_saltBottleImage.gameObject, new Vector3(-77.2f, -162.8f), 0.1f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.1f);
		for(int i=0; i<20; i++)
		{
			CreateSalt();
		}

		LeanTween.moveLocal(m_saltBottleImage.gameObject, new Vector3(-113f, -127f), 0.1f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.1f);

		LeanTween.moveLocal(m_saltBottleImage.gameObject, new Vector3(-77.2f, -162.8f), 0.1f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.1f);
		for(int i=0; i<20; i++)
		{
			CreateSalt();
		}

		LeanTween.moveLocal(m_saltBottleImage.gameObject, new Vector3(-113f, -127f), 0.1f).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(0.2f);


		LeanTween.scale(m_saltBottleImage.gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.3f);

		m_eatButton.gameObject.SetActive(true);
		m_canTouch = true;
		// Set last, so m_isAddSalt only becomes true once the whole salting animation has
		// finished.
		m_isAddSalt = true;
	}

	//Fire Animation(GameObject fire)
	private IEnumerator FireAnimation(GameObject fire)
	{
		fire.transform.localScale = Vector3.one;
		// A random first delay of 0.1 to 3 seconds keeps the four flames out of step.
		float delayTime = UnityEngine.Random.Range(0.1f, 3);
		yield return new WaitForSeconds(delayTime);

		// The loop never exits by itself. It ends only when this component's coroutines are
		// stopped or its object is disabled or destroyed.
		while (true)
		{
			delayTime = UnityEngine.Random.Range(0.1f, 3);
			LeanTween.scale(fire, Vector3.one * 0.8f, 0.25f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.25f);
			LeanTween.scale(fire, Vector3.one, 0.3f).setEase(LeanTweenType.easeInOutSine);
			// Each cycle lasts 0.55 seconds plus a fresh random pause of 0.1 to 3 seconds.
			yield return new WaitForSeconds(0.3f + delayTime);
		}
	}

	//Check Is In Zone Function
	private bool CheckIsInZone(RectTransform passZone, RectTransform trans, float scaleSize = 1f)
	{
		// An axis-aligned overlap test: world-space centers plus half the rect sizes, each scaled
		// by scaleSize, and touching edges count as inside. Example with scale 0.01, both widths
		// 100, passZone x = 0 and trans x = 1: 0 - 0.5 <= 1 + 0.5 and 0 + 0.5 >= 1 - 0.5, so the x
		// test passes. With trans x = 1.1 the second check fails.
		bool isInZone = false;
		if(passZone.transform.position.x - passZone.rect.width*0.5f*scaleSize <= trans.transform.position.x + trans.rect.width*0.5f*scaleSize)
		{
			if(passZone.transform.position.x + passZone.rect.width*0.5f*scaleSize >= trans.transform.position.x - trans.rect.width*0.5f*scaleSize)
			{
				if(passZone.transform.position.y - passZone.rect.height*0.5f*scaleSize <= trans.transform.position.y + trans.rect.height*0.5f*scaleSize)
				{
					if(passZone.transform.position.y + passZone.rect.height*0.5f*scaleSize >= trans.transform.position.y - trans.rect.height*0.5f*scaleSize)
					{
						isInZone = true;
					}
				}
			}
		}
		return isInZone;
	}

	//Create Salt 
	private void CreateSalt()
	{
		// Builds one 6x6 grain from the "onePixel" sprite, tinted EEEEEE and parented to the
		// recycle group.
		GameObject saltObject = new GameObject();
		saltObject.AddComponent<Image>().sprite = Singleton<OGResourceMgr>.Instance.LoadSprite("onePixel");
		saltObject.GetComponent<Image>().color = OGGameUtil.HexToColor("EEEEEE");
		saltObject.GetComponent<RectTransform>().sizeDelta = new Vector2(6f, 6f);
		saltObject.name = "Salt";

		saltObject.transform.SetParent(m_recycleGroup.transform);
		// The start point is random within a small box just below the tilted bottle's spout.
		saltObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(-29.6f, -7.5f), UnityEngine.Random.Range(-234.8f, -212.7f));
		saltObject.transform.localScale = Vector3.one;

		// The integer overload of Random.Range yields a fall of 100 to 149 units over 0.3 seconds.
		LeanTween.moveLocalY(saltObject.gameObject, saltObject.transform.localPosition.y - UnityEngine.Random.Range(100, 150), 0.3f).setEase(LeanTweenType.easeInOutSine);
		// The fade starts after a random 0 to 0.15 second delay, and its completion destroys the
		// grain so spawned objects do not pile up.
		LeanTween.alpha(saltObject.GetComponent<RectTransform>(), 0, 0.3f).setDelay(UnityEngine.Random.Range(0f, 0.15f)).setEase(LeanTweenType.easeInOutSine).setOnComplete
		(
			() =>
			{
				GameObject.Destroy(saltObject.gameObject);
			}
		);
	}
}

/*
 * Runs a two-egg stage in which the player drags eggs sideways and the stage is passed by holding
 * both eggs at once and bringing them together. Pointer-down records up to two touched eggs. The
 * drag handler moves the dragged egg, keeps the shadows in step and, while only one egg is held,
 * makes it shove the other. Pointer-up on a held egg puts both eggs back at the x values that
 * PrepareView cached, so PrepareView must run before any input. Once willPass is set, all three
 * input handlers return at once, so ShowPassAnimation starts only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage079 : BaseStage {

	public GameObject ExplainText;
    public GameObject EggImage1;
    public GameObject EggImage2;
    public GameObject EggShadowImage1;
    public GameObject EggShadowImage2;
    public Sprite EggBreakSpr;

    /// <summary>
    /// Starting x of each egg, read in PrepareView and restored by ResetTouchAndEgg.
    /// </summary>
    float EggImage1PosX;
    float EggImage2PosX;
    bool willPass;
    bool isDoubleTouch;
    /// <summary>
    /// The first and second eggs pressed in the current gesture. They stay null until pressed and
    /// are cleared on release.
    /// </summary>
    GameObject TouchObj1, TouchObj2;
    /// <summary>
    /// The egg that a single-finger drag has pushed away from. While it is set, a second touch is
    /// refused, so a two-egg hold has to begin before either egg moves.
    /// </summary>
    GameObject LockObj;

    public override void PrepareView() {
        IsShowPassAnimation = true;
        // Stops a pass sequence from an earlier run so that it cannot call AnswerRight on the new
        // one.
        StopCoroutine("ShowPassAnimation");
        EggImage1PosX = EggImage1.GetComponent<RectTransform>().anchoredPosition.x;
        EggImage2PosX = EggImage2.GetComponent<RectTransform>().anchoredPosition.x;
        willPass = false;
        isDoubleTouch = false;
        TouchObj1 = null;
        TouchObj2 = null;
        LockObj = null;
		ExplainText.SetActive (false);
	}

	public override void StartStage () {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        base.ShowExplain();
		ExplainText.SetActive (true);
    }

    public void OnClickDownEggImage(BaseEventData data)
    {
        if (willPass)
        {
            return;
        }
        PointerEventData Point = (PointerEventData)data;
        // The first press always registers. A second press only counts if it lands on a different
        // egg and no lock is set.
        if (TouchObj1 == null)
        {
            TouchObj1 = Point.pointerEnter;
            StartCoroutine("ButtonClick", TouchObj1);
        }
        else if (TouchObj2 == null)
        {
            if (Point.pointerEnter != TouchObj1)
            {
                if (LockObj == null)
                {
                    TouchObj2 = Point.pointerEnter;
                    isDoubleTouch = true;
                    StartCoroutine("ButtonClick", TouchObj2);
                }
            }
        }
    }

	/// <summary>
	/// Gives a quick 1.2x pulse over about 0.2 s. It first snaps the scale to 1 so that a pulse
	/// which is still running starts again from normal size.
	/// </summary>
	IEnumerator ButtonClick(GameObject obj) {
		LeanTween.scale (obj.GetComponent<RectTransform> (), Vector2.one, 0.01f);
		yield return new WaitForEndOfFrame ();
		LeanTween.scale (obj.GetComponent<RectTransform> (), new Vector2 (1.2f, 1.2f), 0.1f);
		yield return new WaitForSeconds (0.1f);
		LeanTween.scale (obj.GetComponent<RectTransform> (), Vector2.one, 0.1f);
		yield return new WaitForSeconds (0.1f);
	}

    public void OnDragEggImage(BaseEventData data)
    {
        if (willPass)
        {
            return;
        }
        PointerEventData Point = (PointerEventData)data;
        Vector2 delta = Point.delta;
        GameObject DragObj = Point.pointerDrag;
        RectTransform DragRect = DragObj.GetComponent<RectTransform>();
        // Only drags on an egg that was registered at pointer-down move anything.
        if (DragObj != TouchObj1 && DragObj != TouchObj2)
        {
            return;
        }
        // Converts the screen-pixel delta into canvas units for a 2272-unit-tall reference. For
        // example, with Screen.height 1136 a 10 px drag moves the egg 20 units. Only x changes.
        DragRect.anchoredPosition = new Vector2(DragRect.anchoredPosition.x + delta.x * (2272f / Screen.height), DragRect.anchoredPosition.y);
        // Keeps any dragged egg within x from -470 to 470.
        if (DragRect.anchoredPosition.x <= -470f)
        {
            DragRect.anchoredPosition = new Vector2(-470, DragRect.anchoredPosition.y);
        }
        else if (DragRect.anchoredPosition.x >= 470f)
        {
            DragRect.anchoredPosition = new Vector2(470, DragRect.anchoredPosition.y);
        }
        // Places each shadow 83 units to the right of its egg, since Mathf.Abs(-700 + 783) is 83.
        EggShadowImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage1.GetComponent<RectTransform>().anchoredPosition.x + Mathf.Abs(-700 + 783), EggShadowImage1.GetComponent<RectTransform>().anchoredPosition.y);
        EggShadowImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage2.GetComponent<RectTransform>().anchoredPosition.x + Mathf.Abs(-700 + 783), EggShadowImage2.GetComponent<RectTransform>().anchoredPosition.y);
        if (!isDoubleTouch)
        {
            if (LockObj != null)
            {
                // A locked egg cannot be dragged on its own.
                if (DragObj == LockObj)
                {
                    return;
                }
            }
            if (DragObj == EggImage1)
            {
                if (LockObj == null)
                {
                    // A move of 5 units or more from the start locks the other egg.
                    if (DragRect.anchoredPosition.x >= EggImage1PosX + 5 || DragRect.anchoredPosition.x <= EggImage1PosX - 5)
                    {
                        LockObj = EggImage2;
                    }
                }
                // Egg 1 may not pass x 145, and egg 2 is mirrored at -145, so they cannot cross.
                if (DragRect.anchoredPosition.x >= 145)
                {
                    DragRect.anchoredPosition = new Vector2(145, DragRect.anchoredPosition.y);
                }
                // Once the eggs are within 325 units, the other egg is set 325 units to the side
                // and at the dragged egg's y. A single finger therefore pushes the pair and never
                // brings them closer than 325.
                if (Vector2.Distance(EggImage1.GetComponent<RectTransform>().anchoredPosition, EggImage2.GetComponent<RectTransform>().anchoredPosition) <= 325)
                {
                    EggImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(DragRect.anchoredPosition.x + 325, DragRect.anchoredPosition.y);
                }
            }
            else if (DragObj == EggImage2)
            {
                if (LockObj == null)
                {
                    if (DragRect.anchoredPosition.x >= EggImage1PosX + 5 || DragRect.anchoredPosition.x <= EggImage1PosX - 5)
                    {
                        LockObj = EggImage1;
                    }
                }
                if (DragRect.anchoredPosition.x <= -145)
                {
                    DragRect.anchoredPosition = new Vector2(-145, DragRect.anchoredPosition.y);
                }
                if (Vector2.Distance(EggImage1.GetComponent<RectTransform>().anchoredPosition, EggImage2.GetComponent<RectTransform>().anchoredPosition) <= 325)
                {
                    EggImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(DragRect.anchoredPosition.x - 325, DragRect.anchoredPosition.y);
                }
            }
            EggShadowImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage1.GetComponent<RectTransform>().anchoredPosition.x + Mathf.Abs(-700 + 783), EggShadowImage1.GetComponent<RectTransform>().anchoredPosition.y);
            EggShadowImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage2.GetComponent<RectTransform>().anchoredPosition.x + Mathf.Abs(-700 + 783), EggShadowImage2.GetComponent<RectTransform>().anchoredPosition.y);
        }
        else
        {
            // With both eggs held, coming within 350 units passes the stage. Pointer-up is what
            // resets the eggs, so this is the only way to win on a device.
            if (Vector2.Distance(EggImage1.GetComponent<RectTransform>().anchoredPosition, EggImage2.GetComponent<RectTransform>().anchoredPosition) <= 350)
            {
                if (willPass)
                {
                    return;
                }
                willPass = true;
                StartCoroutine("ShowPassAnimation");
            }
        }
        // Inside the editor, a pushed pair held at exactly 325 units also passes, which lets one
        // pointer finish the stage.
        if (Application.isEditor)
        {
            if (Vector2.Distance(EggImage1.GetComponent<RectTransform>().anchoredPosition, EggImage2.GetComponent<RectTransform>().anchoredPosition) <= 325)
            {
                if (willPass)
                {
                    return;
                }
                willPass = true;
                StartCoroutine("ShowPassAnimation");
            }
        }
    }

    public void OnClickUpEggImage(BaseEventData data)
    {
        if (willPass)
        {
            return;
        }
        PointerEventData Point = (PointerEventData)data;
        // Releasing either registered egg cancels the whole gesture. Releasing elsewhere does not.
        if (Point.rawPointerPress == TouchObj1 || Point.rawPointerPress == TouchObj2)
        {
            ResetTouchAndEgg();
        }
    }

    /// <summary>
    /// Clears all touch state and returns the eggs and shadows to their cached x, keeping their
    /// current y.
    /// </summary>
    void ResetTouchAndEgg()
    {
        TouchObj1 = null;
        TouchObj2 = null;
        isDoubleTouch = false;
        LockObj = null;
        EggImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage1PosX, EggImage1.GetComponent<RectTransform>().anchoredPosition.y);
        EggImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage2PosX, EggImage2.GetComponent<RectTransform>().anchoredPosition.y);
        EggShadowImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage1.GetComponent<RectTransform>().anchoredPosition.x + Mathf.Abs(-700 + 783), EggShadowImage1.GetComponent<RectTransform>().anchoredPosition.y);
        EggShadowImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(EggImage2.GetComponent<RectTransform>().anchoredPosition.x + Mathf.Abs(-700 + 783), EggShadowImage2.GetComponent<RectTransform>().anchoredPosition.y);
    }

    IEnumerator ShowPassAnimation()
    {
        // Slides egg 2 to sit 325 units right of egg 1 over 0.1 s. After that egg 1 shows the
        // broken sprite, and AnswerRight is called 0.5 s later.
        LeanTween.moveX(EggImage2.GetComponent<RectTransform>(), EggImage1.GetComponent<RectTransform>().anchoredPosition.x + 325, 0.1f);
        yield return new WaitForSeconds(0.1f);
        EggImage1.GetComponent<Image>().sprite = EggBreakSpr;
        yield return new WaitForSeconds(0.5f);
        AnswerRight();
    }
}

/*
 * Runs a drag-and-drop subtraction stage. Six item images can be dragged into three slot panels,
 * Subtrahend, Minuend and Diffrence, and the answer is judged as soon as all three slots are
 * filled. OnDrag moves the item under the pointer, snaps it into the first free slot it overlaps
 * and records the item's name for that slot. OnPointerUp sends back an item that did not snap, and
 * OnPointerDown on a slot empties it. CheckAnswer then either plays PassAnimation or, through
 * DelayWrong, calls AnswerWrong and puts every item back at the home positions captured in
 * PrepareView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage062 : BaseStage
{
    public Text m_explainText01;
    public Text m_explainText02;
    public Text m_explainText03;
    public Text m_explainText04;
    public Text m_explainText05;

    public GameObject m_itemGameObject;
    public Image m_fishImage;
    public Image m_starImage;
    public Image m_candyImage;
    public Image m_jellyFishImage;
    public Image m_bucksImage;
    public Image m_jellyImage;

    /// <summary>
    /// Slot panels; a snap tweens the item to the panel's world position.
    /// </summary>
    public RectTransform m_subtrahendZonePanel;
    public RectTransform m_minuendZonePanel;
    public RectTransform m_diffrenceZonePanel;

    /// <summary>
    /// Whether each slot is taken: round one is the Subtrahend panel, round two the Minuend panel
    /// and round three the Diffrence panel.
    /// </summary>
    private bool m_hasItemInRoundOne;
    private bool m_hasItemInRoundTwo;
    private bool m_hasItemInRoundThree;

    /// <summary>
    /// One flag per item, set while it sits in a slot; OnDrag refuses to move an item while its
    /// flag is set.
    /// </summary>
    private bool m_isFishInZone;
    private bool m_isStarInZone;
    private bool m_isCandyInZone;
    private bool m_isJellyFishInZone;
    private bool m_isBucksInZone;
    private bool m_isJellyInZone;

    /// <summary>
    /// Set while a full set of three is being judged; together with m_isPass it blocks every
    /// pointer handler.
    /// </summary>
    private bool m_isCanAnswer;
    private bool m_isPass;
    /// <summary>
    /// Set when the current drag has snapped its item into a slot, so OnPointerUp leaves the item
    /// there; cleared on every pointer-up.
    /// </summary>
    private bool m_isItemInTheRound;

    /// <summary>
    /// Counts snaps into slots; reaching 3 triggers the check.
    /// </summary>
    private int m_count;

    /// <summary>
    /// Home positions read in PrepareView. Every reset writes these back, so PrepareView must run
    /// before any drag.
    /// </summary>
    private Vector3 m_originalFishImagePosition;
    private Vector3 m_originalStarImagePosition;
    private Vector3 m_originalCandyImagePosition;
    private Vector3 m_originalJellyFishImagePosition;
    private Vector3 m_originalBucksImagePosition;
    private Vector3 m_originalJellyImagePosition;

    /// <summary>
    /// Name of the item in each slot, empty while the slot is free; CheckAnswer compares these
    /// exact strings.
    /// </summary>
    private string m_round01String = string.Empty;
    private string m_round02String = string.Empty;
    private string m_round03String = string.Empty;

    public override void PrepareView()
    {
        // 設定是否需要通關動畫
        IsShowPassAnimation = true;

        m_hasItemInRoundOne = false;
        m_hasItemInRoundTwo = false;
        m_hasItemInRoundThree = false;

        m_isFishInZone = false;
        m_isStarInZone = false;
        m_isCandyInZone = false;
        m_isJellyFishInZone = false;
        m_isBucksInZone = false;
        m_isJellyInZone = false;

        m_isCanAnswer = false;
        m_isPass = false;
        m_isItemInTheRound = false;

        m_count = 0;

        m_round01String = string.Empty;
        m_round02String = string.Empty;
        m_round03String = string.Empty;

        m_originalFishImagePosition = m_fishImage.transform.localPosition;
        m_originalStarImagePosition = m_starImage.transform.localPosition;
        m_originalCandyImagePosition = m_candyImage.transform.localPosition;
        m_originalJellyFishImagePosition = m_jellyFishImage.transform.localPosition;
        m_originalBucksImagePosition = m_bucksImage.transform.localPosition;
        m_originalJellyImagePosition = m_jellyImage.transform.localPosition;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText01.GetComponent<RectTransform>(), 1f, 0.3f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.textAlpha(m_explainText02.GetComponent<RectTransform>(), 1f, 0.3f)
            .setEase(LeanTweenType.easeInOutSine);

        LeanTween.textAlpha(m_explainText03.GetComponent<RectTransform>(), 1f, 0.3f)
            .setEase(LeanTweenType.easeInOutSine);

        // The fourth and fifth texts start fading in half a second after the first three.
        LeanTween.textAlpha(m_explainText04.GetComponent<RectTransform>(), 1f, 0.3f)
            .setEase(LeanTweenType.easeInOutSine)
            .setDelay(0.5f);

        LeanTween.textAlpha(m_explainText05.GetComponent<RectTransform>(), 1f, 0.3f)
            .setEase(LeanTweenType.easeInOutSine)
            .setDelay(0.5f);
    }

    public void OnPointerDown(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass || m_isCanAnswer)
        {
            return;
        }

        // The object acted on is the parent of the object under the pointer. The cast assumes the
        // event data is pointer data.
        UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)baseEventData;
        Vector2 delta = pointerEventData.delta;
        GameObject draggableItem = pointerEventData.pointerEnter.transform.parent.gameObject;

        // Every press lowers the count, floored at zero, whether it lands on a slot or on an item
        // that is about to be dragged.
        m_count--;

        if (m_count < 0)
        {
            m_count = 0;
        }

        // A press on a slot empties it: the item named in the slot goes home, ResetCurrentPosition
        // clears its in-zone flag, and the slot is free again. On a slot that is already empty the
        // name is empty, so nothing moves.
        if (draggableItem.name.Contains("Subtrahend"))
        {
            ResetCurrentPosition(m_round01String);
            m_hasItemInRoundOne = false;
            m_round01String = string.Empty;
        }
        else if (draggableItem.name.Contains("Minuend"))
        {
            ResetCurrentPosition(m_round02String);
            m_hasItemInRoundTwo = false;
            m_round02String = string.Empty;
        }
        else if (draggableItem.name.Contains("Diffrence"))
        {
            ResetCurrentPosition(m_round03String);
            m_hasItemInRoundThree = false;
            m_round03String = string.Empty;
        }
    }

    public void OnDrag(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass || m_isCanAnswer)
        {
            return;
        }

        UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)baseEventData;
        Vector2 delta = pointerEventData.delta;
        GameObject draggableItem = pointerEventData.pointerDrag.transform.parent.gameObject;

        // An item already in a slot cannot be dragged out; it leaves only through a press on its
        // slot or a full reset.
        if (CheckIsInTheZone(draggableItem.name))
        {
            return;
        }

        // Pointer movement is scaled by 2272 over the screen height. On a 1136-pixel-tall screen,
        // for example, a 10-pixel move shifts the item 20 units.
        draggableItem.GetComponent<RectTransform>().anchoredPosition = draggableItem.GetComponent<RectTransform>().anchoredPosition + delta * (2272f / Screen.height);

        // With scaleSize 0.01 both rectangles shrink to 1 percent, so a snap needs the centres
        // almost on top of each other. Slots are tried in order, and a slot that is taken is
        // skipped.
        if (IsInTheZone(m_subtrahendZonePanel, draggableItem.GetComponent<RectTransform>(), 0.01f) && !m_hasItemInRoundOne)
        {
            m_isItemInTheRound = true;
            // Making the item the first sibling draws it behind its siblings.
            draggableItem.transform.SetAsFirstSibling();
            m_hasItemInRoundOne = true;
            SetTrueInZone(draggableItem.name);
            m_round01String = draggableItem.name;

            // The snap tweens to the slot's world position in 0.1 seconds; from then on the
            // in-zone flag stops further drag moves.
            LeanTween.move(draggableItem, m_subtrahendZonePanel.transform.position, 0.1f)
                .setEase(LeanTweenType.easeOutSine);

            m_count++;
        }
        else if (IsInTheZone(m_minuendZonePanel, draggableItem.GetComponent<RectTransform>(), 0.01f) && !m_hasItemInRoundTwo)
        {
            m_isItemInTheRound = true;
            draggableItem.transform.SetAsFirstSibling();
            m_hasItemInRoundTwo = true;
            SetTrueInZone(draggableItem.name);
            m_round02String = draggableItem.name;

            LeanTween.move(draggableItem, m_minuendZonePanel.transform.position, 0.1f)
                .setEase(LeanTweenType.easeOutSine);

            m_count++;
        }
        else if (IsInTheZone(m_diffrenceZonePanel, draggableItem.GetComponent<RectTransform>(), 0.01f) && !m_hasItemInRoundThree)
        {
            m_isItemInTheRound = true;
            draggableItem.transform.SetAsFirstSibling();
            m_hasItemInRoundThree = true;
            SetTrueInZone(draggableItem.name);
            m_round03String = draggableItem.name;

            LeanTween.move(draggableItem, m_diffrenceZonePanel.transform.position, 0.1f)
                .setEase(LeanTweenType.easeOutSine);

            m_count++;
        }

        // The third filled slot locks input and judges the answer at once.
        if (m_count >= 3)
        {
            m_isCanAnswer = true;

            CheckAnswer();
        }
    }

    public void OnPointerUp(UnityEngine.EventSystems.BaseEventData baseEventData)
    {
        if (m_isPass || m_isCanAnswer)
        {
            return;
        }

        UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)baseEventData;
        Vector2 delta = pointerEventData.delta;
        GameObject draggableItem = pointerEventData.pointerDrag.transform.parent.gameObject;

        // An item released outside every slot goes back home. Jellyfish is tested before Jelly
        // because a Jellyfish name also contains Jelly; Fish does not match Jellyfish, whose
        // letters there are lower case.
        if (!m_isItemInTheRound)
        {
            if (draggableItem.name.Contains("Fish"))
            {
                m_fishImage.transform.localPosition = m_originalFishImagePosition;
            }
            else if (draggableItem.name.Contains("Star"))
            {
                m_starImage.transform.localPosition = m_originalStarImagePosition;
            }
            else if (draggableItem.name.Contains("Candy"))
            {
                m_candyImage.transform.localPosition = m_originalCandyImagePosition;
            }
            else if (draggableItem.name.Contains("Jellyfish"))
            {
                m_jellyFishImage.transform.localPosition = m_originalJellyFishImagePosition;
            }
            else if (draggableItem.name.Contains("Bucks"))
            {
                m_bucksImage.transform.localPosition = m_originalBucksImagePosition;
            }
            else if (draggableItem.name.Contains("Jelly"))
            {
                m_jellyImage.transform.localPosition = m_originalJellyImagePosition;
            }
        }

        m_isItemInTheRound = false;
    }

    /// <summary>
    /// Axis-aligned overlap test. It returns true when the two rectangles, centred on their world
    /// positions with width and height scaled by scaleSize, touch or overlap on both axes. For
    /// example, with scaleSize 0.01, a slot 400 wide and an item 200 wide, the half-widths become 2
    /// and 1, so the x test passes only while the centres are at most 3 units apart.
    /// </summary>
    private bool IsInTheZone(RectTransform passZone, RectTransform trans, float scaleSize = 1.0f)
    {
        bool isInZone = false;

        if ((passZone.transform.position.x - (passZone.rect.width * 0.5f * scaleSize) <= trans.transform.position.x + (trans.rect.width * 0.5f * scaleSize)))
        {
            if (passZone.transform.position.x + (passZone.rect.width * 0.5f * scaleSize) >= trans.transform.position.x - (trans.rect.width * 0.5f * scaleSize))
            {
                if (passZone.transform.position.y - (passZone.rect.height * 0.5f * scaleSize) <= trans.transform.position.y + (trans.rect.height * 0.5f * scaleSize))
                {
                    if (passZone.transform.position.y + (passZone.rect.height * 0.5f * scaleSize) >= trans.transform.position.y - (trans.rect.height * 0.5f * scaleSize))
                    {
                        isInZone = true;
                    }
                }
            }
        }

        return isInZone;
    }

    /// <summary>
    /// The name must contain the full Jellyfish Image or Jelly Image, and neither of these contains
    /// the other, so the order of these tests does not change the result.
    /// </summary>
    private void SetTrueInZone(string name)
    {
        if (name.Contains("Fish Image"))
        {
            m_isFishInZone = true;
        }
        else if (name.Contains("Star Image"))
        {
            m_isStarInZone = true;
        }
        else if (name.Contains("Candy Image"))
        {
            m_isCandyInZone = true;
        }
        else if (name.Contains("Jellyfish Image"))
        {
            m_isJellyFishInZone = true;
        }
        else if (name.Contains("Bucks Image"))
        {
            m_isBucksInZone = true;
        }
        else if (name.Contains("Jelly Image"))
        {
            m_isJellyInZone = true;
        }
    }

    /// <summary>
    /// Reports whether the named item is flagged as placed; a name that matches none of the six
    /// gives false.
    /// </summary>
    private bool CheckIsInTheZone(string name)
    {
        bool isInThezone = false;

        if (m_isFishInZone && name.Contains("Fish Image"))
        {
            isInThezone = true;
        }
        else if (m_isStarInZone && name.Contains("Star Image"))
        {
            isInThezone = true;
        }
        else if (m_isCandyInZone && name.Contains("Candy Image"))
        {
            isInThezone = true;
        }
        else if (m_isJellyFishInZone && name.Contains("Jellyfish Image"))
        {
            isInThezone = true;
        }
        else if (m_isBucksInZone && name.Contains("Bucks Image"))
        {
            isInThezone = true;
        }
        else if (m_isJellyInZone && name.Contains("Jelly Image"))
        {
            isInThezone = true;
        }

        return isInThezone;
    }

    /// <summary>
    /// Sends the named item home and clears its in-zone flag, testing Jellyfish before Jelly as in
    /// OnPointerUp. An empty name matches nothing and changes nothing.
    /// </summary>
    public void ResetCurrentPosition(string imageName)
    {
        if (imageName.Contains("Fish"))
        {
            m_fishImage.transform.localPosition = m_originalFishImagePosition;
            m_isFishInZone = false;
        }
        else if (imageName.Contains("Star"))
        {
            m_starImage.transform.localPosition = m_originalStarImagePosition;
            m_isStarInZone = false;
        }
        else if (imageName.Contains("Candy"))
        {
            m_candyImage.transform.localPosition = m_originalCandyImagePosition;
            m_isCandyInZone = false;
        }
        else if (imageName.Contains("Jellyfish"))
        {
            m_jellyFishImage.transform.localPosition = m_originalJellyFishImagePosition;
            m_isJellyFishInZone = false;
        }
        else if (imageName.Contains("Bucks"))
        {
            m_bucksImage.transform.localPosition = m_originalBucksImagePosition;
            m_isBucksInZone = false;
        }
        else if (imageName.Contains("Jelly"))
        {
            m_jellyImage.transform.localPosition = m_originalJellyImagePosition;
            m_isJellyInZone = false;
        }
    }

    /// <summary>
    /// Returns the whole board to its start: all items home, all flags and slot names cleared, and
    /// the count at zero. It leaves m_isCanAnswer unchanged; DelayWrong clears that just before
    /// calling this.
    /// </summary>
    public void ResetAllPosition()
    {
        m_fishImage.transform.localPosition = m_originalFishImagePosition;
        m_starImage.transform.localPosition = m_originalStarImagePosition;
        m_candyImage.transform.localPosition = m_originalCandyImagePosition;
        m_jellyFishImage.transform.localPosition = m_originalJellyFishImagePosition;
        m_bucksImage.transform.localPosition = m_originalBucksImagePosition;
        m_jellyImage.transform.localPosition = m_originalJellyImagePosition;

        m_isFishInZone = false;
        m_isStarInZone = false;
        m_isCandyInZone = false;
        m_isJellyFishInZone = false;
        m_isBucksInZone = false;
        m_isJellyInZone = false;

        m_hasItemInRoundOne = false;
        m_hasItemInRoundTwo = false;
        m_hasItemInRoundThree = false;

        m_count = 0;

        m_round01String = string.Empty;
        m_round02String = string.Empty;
        m_round03String = string.Empty;
    }

    private void CheckAnswer()
    {
        bool roundOne = false;
        bool roundTwo = false;
        bool roundThree = false;

        if (m_isCanAnswer)
        {
            // These are exact comparisons. The Subtrahend and Minuend slots must each hold Jelly
            // Image or Fish Image, and the Diffrence slot must hold Jellyfish Image. A placed item
            // cannot be dragged again, so a passing set has the jelly and the fish in the first
            // two slots, in either order.
            if (string.Compare(m_round01String, "Jelly Image") == 0 || string.Compare(m_round01String, "Fish Image") == 0)
            {
                roundOne = true;
            }
            else
            {
                roundOne = false;
            }

            if (string.Compare(m_round02String, "Jelly Image") == 0 || string.Compare(m_round02String, "Fish Image") == 0)
            {
                roundTwo = true;
            }
            else
            {
                roundTwo = false;
            }

            if (string.Compare(m_round03String, "Jellyfish Image") == 0)
            {
                roundThree = true;
            }
            else
            {
                roundThree = false;
            }

            // m_isPass locks input for good. After a wrong set, m_isCanAnswer stays true until
            // DelayWrong clears it.
            if (roundOne && roundTwo && roundThree)
            {
                m_isPass = true;

                StopCoroutine("PassAnimation");
                StartCoroutine("PassAnimation");
            }
            else
            {
                StopCoroutine("DelayWrong");
                StartCoroutine("DelayWrong");
            }
        }
    }

    /// <summary>
    /// The wrong set stays on screen for 0.3 seconds before AnswerWrong, then for 0.3 more before
    /// input unlocks and every item goes home.
    /// </summary>
    IEnumerator DelayWrong()
    {
        yield return new WaitForSeconds(0.3f);

        AnswerWrong();

        yield return new WaitForSeconds(0.3f);

        m_isCanAnswer = false;
        m_isItemInTheRound = false;
        ResetAllPosition();
    }

    public void OnSubmitPointerDown()
    {
        // The check already runs once all three slots are filled, so a press while that set is
        // being judged or has passed does nothing.
        if (m_isPass || m_isCanAnswer)
        {
            return;
        }

        CheckAnswer();
    }

    IEnumerator PassAnimation()
    {
        yield return new WaitForSeconds(0.1f);

        // On a pass the jelly slides to x -400 and the fish to x 0, each keeping its current
        // height; AnswerRight follows 0.1 seconds later.
        LeanTween.moveLocal(m_jellyImage.gameObject, new Vector3(-400, m_jellyImage.transform.localPosition.y), 0.1f)
            .setEase(LeanTweenType.easeOutSine);

        LeanTween.moveLocal(m_fishImage.gameObject, new Vector3(0, m_fishImage.transform.localPosition.y), 0.1f)
            .setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(0.1f);

        AnswerRight();
    }
}

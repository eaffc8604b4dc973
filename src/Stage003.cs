/*
 * Runs a drag puzzle in which the localized elephant word must be dragged onto the fridge image.
 * On its first call PrepareView chooses the English or the Chinese word group and stores the
 * starting positions of the word, the elephant and the fridge. Every call of PrepareView restores
 * those positions. OnDropElephantWord moves the word with the pointer, and once the pointer is
 * over the fridge it sets isStageOver and starts DelayPass, which tweens the word into the fridge
 * before AnswerRight. Dragging the elephant or fridge images instead snaps them back on release
 * and counts as a wrong answer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage003 : BaseStage
{
    public GameObject ENGroup;
    public GameObject ZHGroup;

    public GameObject m_ElephantWordENText;
    public GameObject m_ElephantWordZHText;
    public GameObject m_elephantImage;
    public GameObject m_fridgeImage;

    /// <summary>
    /// Guards the one-time language choice and position capture, so later calls restore the first
    /// stored positions rather than recording wherever the objects happen to be.
    /// </summary>
    bool isInit = false;
    bool isStageOver = false;
    Vector2 m_elephantTextInitPos;
    Vector2 m_elephantInitPos;
    Vector2 m_fridgeInitPos;

    GameObject m_elephantText;

    public override void PrepareView()
    {
        if (!isInit)
        {
            isInit = true;
            ENGroup.SetActive(false);
            ZHGroup.SetActive(false);
            // Any code containing "en" (such as en-US) shows the English group, and any code
            // containing "zh" (such as zh-TW) the Chinese group.
            if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("en"))
            {
                ENGroup.SetActive(true);
                m_elephantText = m_ElephantWordENText;
            }
            else if (I2.Loc.LocalizationManager.CurrentLanguageCode.Contains("zh"))
            {
                ZHGroup.SetActive(true);
                m_elephantText = m_ElephantWordZHText;
            }

            // Positions are read only after a group is chosen, because m_elephantText is assigned
            // by the branch above.
            m_elephantTextInitPos = m_elephantText.GetComponent<RectTransform>().anchoredPosition;
            m_elephantInitPos = m_elephantImage.GetComponent<RectTransform>().anchoredPosition;
            m_fridgeInitPos = m_fridgeImage.GetComponent<RectTransform>().anchoredPosition;
        }

        isStageOver = false;
        m_elephantText.GetComponent<RectTransform>().anchoredPosition = m_elephantTextInitPos;
        // DelayPass spins the word and shrinks it to zero, so a replay must reset its rotation and
        // scale as well as its position.
        m_elephantText.transform.rotation = new Quaternion(0, 0, 0, 1);
        m_elephantText.transform.localScale = Vector3.one;
        m_elephantText.GetComponent<RectTransform>().anchoredPosition = m_elephantTextInitPos;
        m_elephantImage.GetComponent<RectTransform>().anchoredPosition = m_elephantInitPos;
        m_fridgeImage.GetComponent<RectTransform>().anchoredPosition = m_fridgeInitPos;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnDropElephantWord(BaseEventData eventData)
    {
        if (isStageOver)
            return;

        var fridgeRectTransform = m_fridgeImage.GetComponent<RectTransform>();

        var pointerEventData = (PointerEventData)eventData;

        var delta = pointerEventData.delta;

        // The pointer delta is in screen pixels and is multiplied by 2272 over the screen height,
        // so on a 1136-pixel-tall screen a 10-pixel drag moves the word 20 units.
        m_elephantText.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_elephantText.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272f / Screen.height), m_elephantText.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272f / Screen.height));

        // The test uses the pointer position, not the word's rectangle, so the stage ends as soon
        // as the finger itself enters the fridge.
        var isOverFridge = RectTransformUtility.RectangleContainsScreenPoint(
            fridgeRectTransform,
            pointerEventData.position,
            Camera.main);

        if (isOverFridge)
        {
            // Setting the flag first makes later drag calls and OnElephantWordUp return early, so
            // the word is neither moved nor snapped back while DelayPass runs.
            isStageOver = true;

            StopCoroutine("DelayPass");
            StartCoroutine("DelayPass");
        }
    }

    public void OnObjectDrag(BaseEventData eventData)
    {
        var pointerEventData = (PointerEventData)eventData;
        // An object whose scale differs from one is not moved.
        if (pointerEventData.pointerDrag.GetComponent<RectTransform>().localScale != Vector3.one)
            return;

        var delta = pointerEventData.delta;

        pointerEventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(pointerEventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272f / Screen.height), pointerEventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272f / Screen.height));
    }

    public void OnObjectPointerUp(BaseEventData eventData)
    {
        var pointerEventData = (PointerEventData)eventData;
        var pointerDrag = pointerEventData.pointerDrag;

        // The image to reset is chosen by the dragged object's name. A name containing neither
        // word leaves every position unchanged, but the release still counts as wrong.
        if (pointerDrag.name.Contains("Elephant"))
        {
            m_elephantImage.GetComponent<RectTransform>().anchoredPosition = m_elephantInitPos;
        }
        else if (pointerDrag.name.Contains("Fridge"))
        {
            m_fridgeImage.GetComponent<RectTransform>().anchoredPosition = m_fridgeInitPos;
        }

        AnswerWrong();
    }

    IEnumerator DelayPass()
    {
        // The three tweens run together: the move and two full turns end after 0.5 seconds, and
        // the shrink to zero ends after 0.7, which matches the wait before AnswerRight.
        LeanTween.moveLocal(m_elephantText.gameObject, m_fridgeImage.transform.localPosition, 0.5f).setEase(LeanTweenType.easeInSine);
        LeanTween.rotateAround(m_elephantText.gameObject, Vector3.back, 720, 0.5f).setEase(LeanTweenType.easeInSine);
        LeanTween.scale(m_elephantText.gameObject, Vector3.zero, 0.7f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.7f);

        // pass stage here
        AnswerRight();
    }

    public void OnElephantWordUp()
    {
        if (isStageOver)
            return;

        // Releasing the word before it reaches the fridge tweens it back to its stored start in
        // 0.25 seconds.
        LeanTween.move(m_elephantText.GetComponent<RectTransform>(), (Vector3)m_elephantTextInitPos, 0.25f).setEase(LeanTweenType.easeInOutSine);
    }
}

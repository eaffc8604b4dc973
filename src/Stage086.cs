using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// A digit-block puzzle in which blocks are dragged onto nine panels that, in child order, form
/// three three-digit numbers; the capsule button passes the stage when the first two numbers add up
/// to the third. Each block remembers the panel it sits on through PutPanel, and each panel records
/// whether it holds a block and that block's Num. Pressing a placed block sends it home and frees
/// its panel, and the following pointer-up clears PutPanel. The capsule button is enabled only
/// while all panels are filled, and a looping hand tutorial runs until the first block is pressed.
/// </summary>
public class Stage086 : BaseStage {
    public GameObject ExplainGroup;
    public GameObject BlockGroup;
    public GameObject PanelGroup;

    public GameObject CapsuleBtnImage;

    public GameObject TutorialGroup;
    public GameObject HandImage;
    public GameObject HandPressImage;
    public GameObject BlockImage;

    /// <summary>
    /// Set while an answer is being checked and kept after a correct one, so every block and button
    /// handler ignores input from then on.
    /// </summary>
    bool isPassing = false;


    public override void PrepareView() {
        IsShowPassAnimation = true;
    }
    public override void StartStage() {
        base.StartStage();
        StartCoroutine("ShowTurtial");
    }
    /// <summary>
    /// The loop condition is checked only once per 3.1-second cycle, so hiding TutorialGroup ends
    /// the animation after the current pass finishes.
    /// </summary>
    IEnumerator ShowTurtial() {
        while (TutorialGroup.activeSelf) {
            LeanTween.alpha(HandImage.GetComponent<RectTransform>(), 1, 0.3f);
            yield return new WaitForSeconds(0.3f);
            HandImage.SetActive(false);
            HandPressImage.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            BlockImage.SetActive(true);
            LeanTween.move(TutorialGroup.GetComponent<RectTransform>(), new Vector2(380, 440), 0.3f);
            yield return new WaitForSeconds(0.6f);
            HandImage.SetActive(true);
            HandPressImage.SetActive(false);
            LeanTween.alpha(HandImage.GetComponent<RectTransform>(), 0, 0.3f);
            yield return new WaitForSeconds(1.3f);
            BlockImage.SetActive(false);
            TutorialGroup.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
    }
    public override void ShowExplain() {
        ExplainGroup.SetActive(true);
    }

    public void OnPointerDownBlockImage(BaseEventData eventData) {
        if (isPassing) { return; }

        // The first block press hides the tutorial, which also ends the ShowTurtial loop.
        TutorialGroup.SetActive(false);
        PointerEventData mEventData = (PointerEventData)eventData;
        RectTransform pointerObject = mEventData.pointerEnter.GetComponent<RectTransform>();
        // Moves the pressed block to the end of its sibling order so it renders above the other
        // blocks.
        pointerObject.SetSiblingIndex(999);

        Stage086Block block = pointerObject.GetComponent<Stage086Block>();
        // A block not yet placed stays where it is so it can be dragged. A placed block is sent
        // back to its origin and its panel freed, but PutPanel stays set until pointer-up, which
        // keeps OnDragBlockImage from moving it during the same press; with a panel now empty, the
        // capsule button is disabled.
        if (block.PutPanel == null) { return; }
        pointerObject.anchoredPosition = block.OriginAnchoredPosition;
        block.PutPanel.GetComponent<Stage086Panel>().HaveBlock = false;
        CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("444444");
        CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("444444");
        CapsuleBtnImage.GetComponent<Image>().raycastTarget = false;
    }
    public void OnDragBlockImage(BaseEventData eventData) {
        if (isPassing) { return; }

        PointerEventData mEventData = (PointerEventData)eventData;
        RectTransform pointerObject = mEventData.pointerDrag.GetComponent<RectTransform>();

        Stage086Block block = pointerObject.GetComponent<Stage086Block>();
        // Only free blocks follow the pointer; a block whose PutPanel is still set from this press
        // stays at its origin.
        if (block.PutPanel != null) { return; }
        pointerObject.anchoredPosition = GameHelper.ToCanvasPoint(mEventData.position);

    }
    public void OnPointerUpBlockImage(BaseEventData eventData) {
        if (isPassing) { return; }
        PointerEventData mEventData = (PointerEventData)eventData;
        RectTransform pointerObject = mEventData.pointerPress.GetComponent<RectTransform>();


        Stage086Block block = pointerObject.GetComponent<Stage086Block>();
        // A press that just freed this block's panel reaches here with HaveBlock false, so
        // PutPanel is cleared and the block is free to drag next time.
        if (block.PutPanel != null) {
            if (block.PutPanel.GetComponent<Stage086Panel>().HaveBlock == false) {
                block.PutPanel = null;
            }
            return;
        }
        // The block drops onto the first empty panel, in child order, that contains the release
        // point; the panel takes the block's Num and the block snaps to the panel's position.
        foreach (Transform panelTransform in PanelGroup.transform) {
            Stage086Panel panel = panelTransform.GetComponent<Stage086Panel>();
            RectTransform panelRectTransform = panelTransform.GetComponent<RectTransform>();

            if (panel.HaveBlock == false &&
                RectTransformUtility.RectangleContainsScreenPoint(panelRectTransform, mEventData.position, Camera.main)) {
                panel.HaveBlock = true;
                panel.Num = block.Num;
                block.PutPanel = panel.gameObject;
                pointerObject.anchoredPosition = panelRectTransform.anchoredPosition;
                CheckAnswer();
                return;
            }
        }
        // Released outside every empty panel, the block returns to its origin.
        pointerObject.anchoredPosition =
            pointerObject.GetComponent<Stage086Block>().OriginAnchoredPosition;
    }
    public void OnPointerDownRoundBtnImage(BaseEventData baseEventData) {
        if (isPassing) { return; }

        // Clears every panel and block link and sends all blocks home; panel Num values are left
        // as they are but are overwritten when blocks are placed again.
        foreach (Transform panelTransform in PanelGroup.transform) {
            Stage086Panel panel = panelTransform.GetComponent<Stage086Panel>();
            panel.HaveBlock = false;
        }
        foreach (Transform blockTransform in BlockGroup.transform) {
            Stage086Block block = blockTransform.GetComponent<Stage086Block>();
            block.GetComponent<RectTransform>().anchoredPosition = block.OriginAnchoredPosition;
            block.PutPanel = null;
        }
        CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("444444");
        CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("444444");
        CapsuleBtnImage.GetComponent<Image>().raycastTarget = false;
    }
    public void OnPointerDownCapsuleBtnImage(BaseEventData baseEventData) {
        if (isPassing) { return; }
        isPassing = true;
        // Panels 0–2, 3–5 and 6–8 are read as hundreds, tens and units. For example, digits 1,2,3
        // / 4,5,6 / 5,7,9 give 123 + 456 = 579, which passes.
        int sum1 = PanelGroup.transform.GetChild(0).GetComponent<Stage086Panel>().Num * 100;
        sum1 += PanelGroup.transform.GetChild(1).GetComponent<Stage086Panel>().Num * 10;
        sum1 += PanelGroup.transform.GetChild(2).GetComponent<Stage086Panel>().Num;

        int sum2 = PanelGroup.transform.GetChild(3).GetComponent<Stage086Panel>().Num * 100;
        sum2 += PanelGroup.transform.GetChild(4).GetComponent<Stage086Panel>().Num * 10;
        sum2 += PanelGroup.transform.GetChild(5).GetComponent<Stage086Panel>().Num;

        int sum3 = PanelGroup.transform.GetChild(6).GetComponent<Stage086Panel>().Num * 100;
        sum3 += PanelGroup.transform.GetChild(7).GetComponent<Stage086Panel>().Num * 10;
        sum3 += PanelGroup.transform.GetChild(8).GetComponent<Stage086Panel>().Num;

        if (sum1 + sum2 == sum3) {
            AnswerRight();
        }
        else {
            AnswerWrong();
            // On a wrong sum input is accepted again, but the button is greyed out until a block
            // is moved and the panels are filled again.
            isPassing = false;
            CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("444444");
            CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("444444");
            CapsuleBtnImage.GetComponent<Image>().raycastTarget = false;
        }
    }
    /// <summary>
    /// Disables the capsule button if any panel is empty; only when every panel holds a block does
    /// it turn white and accept taps.
    /// </summary>
    void CheckAnswer() {
        foreach (Transform panelTransform in PanelGroup.transform) {
            Stage086Panel panel = panelTransform.GetComponent<Stage086Panel>();
            if (panel.HaveBlock == false) {
                CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("444444");
                CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("444444");
                CapsuleBtnImage.GetComponent<Image>().raycastTarget = false;
                return;
            }
        }
        {
            CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("FFFFFF");
            CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("FFFFFF");
            CapsuleBtnImage.GetComponent<Image>().raycastTarget = true;
        }
    }
}

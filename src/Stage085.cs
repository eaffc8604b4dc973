using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// A matchstick puzzle in which a match's Image colour marks its state: white means present, any
/// other colour means removed. Tapping a match toggles it, with at most eight removed at once; the
/// remaining count is shown and the capsule button is enabled and pulsed only when exactly eight
/// are removed. The capsule button passes the stage only if every RightMatch is removed and every
/// WrongMatch is present, otherwise it reports a wrong answer and resets all matches after one
/// second. The round button resets the matches at once.
/// </summary>
public class Stage085 : BaseStage {
    public GameObject ExplainText;
    public Stage085Match[] RightMatch;
    public Stage085Match[] WrongMatch;
    public GameObject MatchLeftText;

    public GameObject RoundBtnImage;
    public GameObject CapsuleBtnImage;

    /// <summary>
    /// Both records that the pulse coroutine was started and keeps its loop alive; clearing it
    /// stops the loop at its next check.
    /// </summary>
    bool isShowBtnAnimation = false;


    public override void PrepareView() {
        IsShowPassAnimation = true;
        ExplainText.SetActive(false);
    }
    public override void ShowExplain() {
        base.ShowExplain();
        RoundBtnImage.SetActive(false);
        CapsuleBtnImage.SetActive(false);
        ExplainText.SetActive(true);
    }
    public void OnPointerDownMatchGroup(BaseEventData baseEventData) {
        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        GameObject obj = pointerEventData.pointerEnter;
        Image parentImage = obj.transform.parent.GetComponent<Image>();

        // The tapped object is a child of the match, so the colour is read and toggled on its
        // parent's Image. A removed match is restored to white; a present one is made fully
        // transparent only while fewer than eight are removed, so the count can never exceed
        // eight.
        if (parentImage.color != Color.white) {
            parentImage.color = Color.white;
        }
        else {
            if (RemoveMatchCount() < 8)
                parentImage.color = new Color(0, 0, 0, 0);
        }

        // Recounted after the toggle: for example, with 7 removed, tapping a present match makes 8
        // and takes the else branch, which enables the capsule button; with fewer than 8 the
        // remaining count is shown and the button is greyed out and made unclickable.
        if(RemoveMatchCount() < 8){
            MatchLeftText.SetActive(true);
            MatchLeftText.GetComponent<Text>().text = (8 - RemoveMatchCount()).ToString();
            CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("444444");
            CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("444444");
            CapsuleBtnImage.GetComponent<Image>().raycastTarget = false;
            isShowBtnAnimation = false;
            StopCoroutine("BtnAnimation");
        }
        else{
            MatchLeftText.SetActive(false);
            CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("FFFFFF");
            CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("FFFFFF");
            CapsuleBtnImage.GetComponent<Image>().raycastTarget = true;

            if (isShowBtnAnimation == false)
            {
                isShowBtnAnimation = true;
                StartCoroutine("BtnAnimation");
            }
        }
    }
    /// <summary>
    /// Restores every match and puts the counter and capsule button back in their starting state,
    /// also stopping any pulse.
    /// </summary>
    public void OnPointerDownRoundBtnImage(BaseEventData baseEventData) {
        ShowAllMatch();
        MatchLeftText.SetActive(true);
        MatchLeftText.GetComponent<Text>().text = "8";
        CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("444444");
        CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("444444");
        CapsuleBtnImage.GetComponent<Image>().raycastTarget = false;

        isShowBtnAnimation = false;
        StopCoroutine("BtnAnimation");
    }
    public void OnPointerDownCapsuleBtnImage(BaseEventData baseEventData) {
        if (IsPassStage()) {
           this.AnswerRight();
        }
        else {
            AnswerWrong();
            // The reset waits one second so the wrong-answer feedback plays before the matches
            // reappear.
            LeanTween.delayedCall(1, () => {
                ShowAllMatch();
                MatchLeftText.SetActive(true);
                MatchLeftText.GetComponent<Text>().text = "8";
                CapsuleBtnImage.GetComponent<Image>().color = OGGameUtil.HexToColor("444444");
                CapsuleBtnImage.transform.GetChild(0).GetComponent<Text>().color = OGGameUtil.HexToColor("444444");
                CapsuleBtnImage.GetComponent<Image>().raycastTarget = false;
            });
        }

        isShowBtnAnimation = false;
        StopCoroutine("BtnAnimation");
    }

    /// <summary>
    /// Each loop pulses the button to 1.2 scale and back twice in 0.4 seconds, then pauses 2
    /// seconds before repeating.
    /// </summary>
    IEnumerator BtnAnimation(){
        LeanTween.cancel(CapsuleBtnImage);
        CapsuleBtnImage.transform.localScale = Vector3.one;

        while(isShowBtnAnimation){
            LeanTween.scale(CapsuleBtnImage, Vector3.one * 1.2f, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);
            LeanTween.scale(CapsuleBtnImage, Vector3.one * 1.0f, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);

            LeanTween.scale(CapsuleBtnImage, Vector3.one * 1.2f, 0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);
            LeanTween.scale(CapsuleBtnImage, Vector3.one * 1.0f, 0.1f).setEase(LeanTweenType.easeInOutSine);
            
            yield return new WaitForSeconds(2f);
        }

    }









    /// <summary>
    /// Counts both arrays together, so the result ranges from zero to the total number of matches.
    /// </summary>
    int RemoveMatchCount() {
        int removeMatchCount = 0;

        foreach (Stage085Match match in RightMatch) {
            if (match.GetComponent<Image>().color != Color.white) {
                removeMatchCount++;
            }
        }
        foreach (Stage085Match match in WrongMatch) {
            if (match.GetComponent<Image>().color != Color.white) {
                removeMatchCount++;
            }
        }
        return removeMatchCount;
    }
    /// <summary>
    /// Returns false as soon as a RightMatch is still white or a WrongMatch is not white; true only
    /// when the removed set is exactly the RightMatch set.
    /// </summary>
    bool IsPassStage() {
        foreach (Stage085Match match in RightMatch) {
            if (match.GetComponent<Image>().color == Color.white) {
                return false;
            }
        }
        foreach (Stage085Match match in WrongMatch) {
            if (match.GetComponent<Image>().color != Color.white) {
                return false;
            }
        }
        return true;
    }
    void ShowAllMatch() {
        foreach (Stage085Match match in RightMatch) {
            {
                match.GetComponent<Image>().color = Color.white;
            }
        }
        foreach (Stage085Match match in WrongMatch) {
            {
                match.GetComponent<Image>().color = Color.white;
            }
        }
    }
}

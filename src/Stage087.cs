using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// A number-order puzzle in which the player must tap the number buttons in the order held in
/// m_ansIdx. Each correct tap disables that button and lowers and darkens its label, and the last
/// correct tap passes the stage after 0.3 seconds. A wrong tap on a button that is still active
/// pulses the order hint group instead.
/// </summary>
public class Stage087 : BaseStage {
    public GameObject m_numberOrderTextGroup;
    public GameObject m_buttonGroup;
    

    int m_idx = 0;
    /// <summary>
    /// The required tap order; the value compared with it is parsed from each button's label text.
    /// </summary>
    int[] m_ansIdx = new int[5] { 1, 2, 3, 5, 4 };

    public override void PrepareView(){
        m_idx = 0;
        m_numberOrderTextGroup.SetActive(true);

        // Resets every button under m_view to clickable, with its label raised to y = 20 and given
        // its normal colour.
        foreach(Button btn in m_view.GetComponentsInChildren<Button>()){
            btn.interactable = true;
            btn.GetComponentInChildren<Text>().transform.localPosition = new Vector3(btn.GetComponentInChildren<Text>().transform.localPosition.x,20);
            btn.GetComponentInChildren<Text>().color = OGGameUtil.HexToColor("535354");
        }
    }

    public override void StartStage(){
        base.StartStage();
    }

    public void OnClickNum(GameObject obj){
        int num = int.Parse(obj.GetComponentInChildren<Text>().text);

        // Once the full sequence has been entered, further taps are ignored.
        if(m_idx >= m_ansIdx.Length){
            return;
        }

        if(m_ansIdx[m_idx] == num){
            m_idx += 1;
            // For example, after the taps 1, 2, 3 and 5, tapping 4 brings m_idx to 5, the array
            // length, so the pass is scheduled.
            if (m_idx >= m_ansIdx.Length) {
                obj.GetComponent<Button>().interactable = false;
                obj.GetComponentInChildren<Text>().transform.localPosition = new Vector3(obj.GetComponentInChildren<Text>().transform.localPosition.x, -50);
                obj.GetComponentInChildren<Text>().color = OGGameUtil.HexToColor("525252");
                StopCoroutine("PassGameDelay");
                StartCoroutine("PassGameDelay");
            }
            else{
                obj.GetComponent<Button>().interactable = false;
                obj.GetComponentInChildren<Text>().transform.localPosition = new Vector3(obj.GetComponentInChildren<Text>().transform.localPosition.x, -50);
                obj.GetComponentInChildren<Text>().color = OGGameUtil.HexToColor("525252");

            }
        }
        else{
            // Taps on buttons already used up are ignored; only taps on active buttons trigger the
            // hint pulse.
            if(obj.GetComponent<Button>().IsInteractable() == false){return;}
            StopCoroutine("Hint");
            StartCoroutine("Hint");
        }
    }


    IEnumerator PassGameDelay(){
        yield return new WaitForSeconds(0.3f);
        AnswerRight();
    }
    IEnumerator Hint(){
        float time = 0.2f;
        LeanTween.scale(m_numberOrderTextGroup.GetComponent<RectTransform>(), Vector3.one * 1.3f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.scale(m_numberOrderTextGroup.GetComponent<RectTransform>(), Vector3.one * 1.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.scale(m_numberOrderTextGroup.GetComponent<RectTransform>(), Vector3.one * 1.3f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        LeanTween.scale(m_numberOrderTextGroup.GetComponent<RectTransform>(), Vector3.one * 1.0f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
    }
}

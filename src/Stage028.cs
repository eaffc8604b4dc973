/*
 * Turns on the pass animation when prepared; on explanation it hides the bear group, slides the
 * bear button to (0, 80) over 0.5 s and fades the explanation text in.
 */
using UnityEngine;
using UnityEngine.UI;
public class Stage028 : BaseStage {
    public Image m_bearButton;
    public GameObject m_bearGroup;
    public Text m_explainText;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
    }
    public override void StartStage()
    {
        base.StartStage();
    }
    public override void ShowExplain()
    {
        m_bearGroup.SetActive(false);
        LeanTween.moveLocal(m_bearButton.gameObject, new Vector3(0, 80), 0.5f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(m_explainText.GetComponent<RectTransform>(), 1f, 0.3f).setEase(LeanTweenType.easeInOutSine);
    }
}

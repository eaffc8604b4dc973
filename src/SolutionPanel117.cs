/*
 * Loops a demo in which the cover slides from (632, -117) to (235, 28). The man image then turns
 * to 60 degrees on Z and holds, and both snap back. One pass lasts 0.4 + 0.5 + 0.4 + 1.5 + 0.1 =
 * 2.9 s.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel117 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    [Header("View")]
    public RectTransform m_cover1Image;
    public Image m_manImage;

    public SolutionPanel117()
    {

    }

    public override string GetSolutionText()
    {
        return ScriptLocalization.Get("Solution117_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        // A 0.01 s tween works as an almost instant placement at the start position.
        LeanTween.move(m_cover1Image, new Vector2(632.0f, -117.0f), 0.01f);

        while (true)
        {
            LeanTween.move(m_cover1Image, new Vector2(235.0f, 28.0f), 0.4f).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(0.4f);

            yield return new WaitForSeconds(0.5f);

            LeanTween.rotateZ(m_manImage.gameObject, 60.0f, 0.4f);

            yield return new WaitForSeconds(0.4f);

            yield return new WaitForSeconds(1.5f);

            LeanTween.rotateZ(m_manImage.gameObject, 0.0f, 0.01f);
            LeanTween.move(m_cover1Image, new Vector2(632.0f, -117.0f), 0.01f);

            // Gives the two 0.01 s snap tweens time to finish before the next pass starts the
            // slide.
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Empty, so the scene's text position is left as it is.
    /// </summary>
    public override void SetSolutionTextPosition()
    {
        
    }
}

/*
 * Supplies the localized solution text for stage 020. When asked to place the text, it moves the
 * text held by the scene's SolutionScene to y = 45 and keeps its x.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel020 : SolutionStagePanel
{
    [Header("Text")]
    public Text SolutionText;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution020_SolutionText");
    }

    public override void SetSolutionTextPosition() {
        var scene = FindObjectOfType<SolutionScene>();

        scene.SolutionText.transform.localPosition = new Vector3(scene.SolutionText.transform.localPosition.x, 45);
    }
}

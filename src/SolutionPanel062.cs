/*
 * Returns an empty string as the solution text. The coroutine only activates the solution object
 * and ends after one frame, so stopping it leaves that object visible.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel062 : SolutionStagePanel {
    public GameObject m_solutionGameObject;
    public GameObject m_equationGroup;
    public override string GetSolutionText() {
        return string.Empty;
    }

    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        m_solutionGameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
    }
}

/*
 * The explanation passes the stage. Showing it reveals the explanation group and reports a right
 * answer 0.3 seconds later; the class handles no other input.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage050 : BaseStage
{ 
    public GameObject m_explainGroup;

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
        base.ShowExplain();
        StopCoroutine("ExplainAni");
        StartCoroutine("ExplainAni");
    }

    IEnumerator ExplainAni()
    {
        m_explainGroup.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        AnswerRight();
    }
}

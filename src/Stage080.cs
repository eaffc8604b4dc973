/*
 * Hides every Image under m_explainGroup, inactive ones included, when the view is prepared, and
 * shows them all again 0.1 seconds after ShowExplain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Stage080 : BaseStage
{
    public GameObject m_explainGroup;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
            
        foreach (Image explain in m_explainGroup.GetComponentsInChildren<Image>(true))
        {
            explain.gameObject.SetActive(false);
        }
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public override void ShowExplain()
    {
        // Stopping by name works only because the coroutine is also started by name, so a second
        // call restarts the 0.1-second delay.
        StopCoroutine("ExplainAni");
        StartCoroutine("ExplainAni");
    }

    IEnumerator ExplainAni()
    {
        yield return new WaitForSeconds(0.1f);
        foreach (Image explain in m_explainGroup.GetComponentsInChildren<Image>(true))
        {
            explain.gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// Loops a two-step reveal. First, the Texts under m_textAndOperationGroup are switched on two at a
/// time. Then the first pair in m_textAndAnswerGroup shows and is swapped for the second pair, held
/// for 3 s. Every text is then switched off before the next pass. The answer group needs at least
/// four Text children, because indices 0 to 3 are used directly.
/// </summary>
public class SolutionPanel040 : SolutionStagePanel
{
    public UnityEngine.GameObject m_textAndOperationGroup;

    public UnityEngine.GameObject m_textAndAnswerGroup;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution040_SolutionText");
    }

    public override void PlaySolutionAnimation()
    {
        StartCoroutine("PlayAnimation");
    }

    public override void StopSolutionAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    System.Collections.IEnumerator PlayAnimation()
    {
        // Counts the operation texts shown in the pass and is reset to 0 after the hold.
        int count = 0;

        while (true)
        {
            UnityEngine.UI.Text[] textWithOperation = m_textAndOperationGroup.GetComponentsInChildren<UnityEngine.UI.Text>(true);

            foreach (UnityEngine.UI.Text text in textWithOperation)
            {
                text.gameObject.SetActive(true);

                count++;

                // A 0.5 s pause follows every second text. With five texts, pairs 1-2 and 3-4 each
                // get a pause, and the fifth appears together with the first answer pair.
                if (count % 2 == 0 && count != 0)
                {
                    yield return new UnityEngine.WaitForSeconds(0.500f);
                }
            }

            // Includes inactive children, in hierarchy order. Indices 0 and 1 are the first pair
            // shown, and 2 and 3 replace them.
            UnityEngine.UI.Text[] textWithAnswer = m_textAndAnswerGroup.GetComponentsInChildren<UnityEngine.UI.Text>(true);

            textWithAnswer[0].gameObject.SetActive(true);

            textWithAnswer[1].gameObject.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(0.5f);

            textWithAnswer[0].gameObject.SetActive(false);

            textWithAnswer[1].gameObject.SetActive(false);

            textWithAnswer[2].gameObject.SetActive(true);

            textWithAnswer[3].gameObject.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(3.0f);

            // Reset so that pairing starts again from the first operation text on the next pass.
            count = 0;

            foreach (UnityEngine.UI.Text text in textWithOperation)
            {
                text.gameObject.SetActive(false);
            }

            foreach (UnityEngine.UI.Text text in textWithAnswer)
            {
                text.gameObject.SetActive(false);
            }

            yield return new UnityEngine.WaitForSeconds(0.5f);
        }
    }
}

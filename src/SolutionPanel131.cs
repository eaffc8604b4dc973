/*
 * Loops a hint animation. Three dots appear one by one, then three circle images and three arrow
 * images fill in turn by stepping each Image.fillAmount. ResetValue empties all six fills and
 * hides the dots, and the coroutine repeats until StopSolutionAnimation stops it by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel131 : SolutionStagePanel
{
    public GameObject m_solutionGameObjectGroup;
    public Image m_circle01Image;
    public Image m_circle02Image;
    public Image m_circle03Image;
    public Image m_arrow01Image;
    public Image m_arrow02Image;
    public Image m_arrow03Image;
    public Image m_dot01Image;
    public Image m_dot02Image;
    public Image m_dot03Image;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution131_SolutionText");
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
        yield return new WaitForEndOfFrame();
        m_solutionGameObjectGroup.SetActive(true);

        while(true)
        {
            m_dot01Image.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            m_dot02Image.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            m_dot03Image.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            // Each step adds 1/6 and waits about one frame at 60 fps, so a fill starting from 0
            // takes about six steps, near 0.1 s. Unity clamps fillAmount to 0..1, so the < 1 test
            // is sure to end. The other five loops work the same way.
            while(m_circle01Image.fillAmount < 1) 
            { 
                m_circle01Image.fillAmount += ((float)1/(float)6);
                yield return new WaitForSeconds(0.0166666666667f);
            }
            yield return new WaitForSeconds(0.5f);

            while(m_circle02Image.fillAmount < 1) 
            { 
                m_circle02Image.fillAmount += ((float)1/(float)6);
                yield return new WaitForSeconds(0.0166666666667f);
            }
            yield return new WaitForSeconds(0.5f);

            while(m_circle03Image.fillAmount < 1) 
            { 
                m_circle03Image.fillAmount += ((float)1/(float)6);
                yield return new WaitForSeconds(0.0166666666667f);
            }
            // The gap between the last circle and the first arrow is 0.3 s, while the gaps between
            // the other fills are 0.5 s.
            yield return new WaitForSeconds(0.3f);

            while(m_arrow01Image.fillAmount < 1) 
            { 
                m_arrow01Image.fillAmount += ((float)1/(float)6);
                yield return new WaitForSeconds(0.0166666666667f);
            }
            yield return new WaitForSeconds(0.5f);

            while(m_arrow02Image.fillAmount < 1) 
            { 
                m_arrow02Image.fillAmount += ((float)1/(float)6);
                yield return new WaitForSeconds(0.0166666666667f);
            }
            yield return new WaitForSeconds(0.5f);

            while(m_arrow03Image.fillAmount < 1) 
            { 
                m_arrow03Image.fillAmount += ((float)1/(float)6);
                yield return new WaitForSeconds(0.0166666666667f);
            }
            yield return new WaitForSeconds(0.5f);

            // Together with the 0.5 s above, the finished figure holds for 1.5 s before the reset.
            yield return new WaitForSeconds(1f);

            ResetValue();
            yield return new WaitForSeconds(0.3f);
        }
    }
    /// <summary>
    /// The fills must go back to 0 here, because the while loops skip any image that is already
    /// full. Without this, later passes would show everything at once.
    /// </summary>
    void ResetValue()
    {
        m_circle01Image.fillAmount = 0f;
        m_circle02Image.fillAmount = 0f;
        m_circle03Image.fillAmount = 0f;
        m_arrow01Image.fillAmount = 0f;
        m_arrow02Image.fillAmount = 0f;
        m_arrow03Image.fillAmount = 0f;
        m_dot01Image.gameObject.SetActive(false);
        m_dot02Image.gameObject.SetActive(false);
        m_dot03Image.gameObject.SetActive(false);
    }
    public override void SetSolutionTextPosition()
    {
    }
}

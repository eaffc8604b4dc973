/*
 * Loops a hint animation built from three children of m_solutionGameObjectGroup, each looked up by
 * name every time it is used: "Hand Image", "Salt Image" and "Scoop Image". A hand comes and goes,
 * and the salt image slides, turns, shakes and disappears. The hand then carries the scoop down,
 * and the scoop moves back. ResetValue restores each child's visibility and position, plus the
 * salt's rotation, and the coroutine runs until StopSolutionAnimation stops it by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SolutionPanel129 : SolutionStagePanel
{
    public GameObject m_solutionGameObjectGroup;

    public override string GetSolutionText()
    {
        return I2.Loc.ScriptLocalization.Get("Solution129_SolutionText");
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
            // transform.Find only searches direct children and returns null when the name does not
            // match. Renaming or nesting any of these children in the scene makes these lines
            // throw.
            m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject.SetActive(true);
            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject,new Vector3(-318,55),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.8f);

            m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject.SetActive(false);
            // The hand is moved while hidden, so its next tween at 352 starts from (537, -201) and
            // travels to (496, 127) without a visible jump.
            m_solutionGameObjectGroup.transform.Find("Hand Image").transform.localPosition = new Vector3(537,-201);

            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject,new Vector3(-130,101),0.5f).setEase(LeanTweenType.easeInOutSine);
            // rotateAround turns the salt image 135 degrees about Vector3.back over 0.5 s,
            // alongside the move. ResetValue sets localRotation back to identity so each pass
            // starts from the same angle.
            LeanTween.rotateAround(m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject,Vector3.back,135,0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);


            // Two round trips between (-130, 101) and (-161.3, 145.1), each leg 0.1 s, make the
            // shake. The last leg waits 0.4 s, leaving a 0.3 s pause after it lands.
            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject,new Vector3(-161.3f,145.1f),0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);

            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject,new Vector3(-130,101),0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);

            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject,new Vector3(-161.3f,145.1f),0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.1f);

            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject,new Vector3(-130,101),0.1f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.4f);

            m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject.SetActive(true);
            // The salt image stays hidden until ResetValue reactivates it at the end of the pass.
            m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject.SetActive(false);
            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject,new Vector3(496,127),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);

            // The hand and scoop tweens start in the same frame with the same 0.5 s duration and
            // ease, so the two move together.
            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject,new Vector3(152,95),0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Scoop Image").gameObject,new Vector3(73,162),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);

            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject,new Vector3(152,-88),0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Scoop Image").gameObject,new Vector3(73,21),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);

            m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject.SetActive(false);
            // The scoop ends at (417, 194), the same spot ResetValue sets, so the reset causes no
            // jump for it.
            LeanTween.moveLocal(m_solutionGameObjectGroup.transform.Find("Scoop Image").gameObject,new Vector3(417,194),0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(2f);

            // One pass lasts 0.8 + 0.5 + 0.1 + 0.1 + 0.1 + 0.4 + 0.5 + 0.5 + 0.5 + 2 + 0.3 = 5.8
            // s.
            ResetValue();
            yield return new WaitForSeconds(0.3f);
        }
    }
    /// <summary>
    /// The hand's rest position (-507, -204) differs from the (537, -201) spot set mid-pass. Each
    /// of its tweens starts from wherever the previous step left it.
    /// </summary>
    void ResetValue()
    {
        m_solutionGameObjectGroup.transform.Find("Hand Image").gameObject.SetActive(false);
        m_solutionGameObjectGroup.transform.Find("Hand Image").transform.localPosition = new Vector3(-507,-204);

        m_solutionGameObjectGroup.transform.Find("Salt Image").gameObject.SetActive(true);
        m_solutionGameObjectGroup.transform.Find("Salt Image").transform.localRotation = Quaternion.identity;
        m_solutionGameObjectGroup.transform.Find("Salt Image").transform.localPosition = new Vector3(-342,164);

        m_solutionGameObjectGroup.transform.Find("Scoop Image").transform.localPosition = new Vector3(417,194);
    }
    public override void SetSolutionTextPosition()
    {
    }
}

/*
 * Turns on the solution group and loops a sequence of steps, each time seconds long. A match group
 * moves to (0, 100) and is then hidden while fire B appears. The phone group makes a quarter turn
 * with fire B tilting, fire A appears, and everything rotates back. After a 3 s hold, all objects
 * return to fixed positions and rotations.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;

public class SolutionPanel029 : SolutionStagePanel
{
    public GameObject m_solutionGroup;
    public GameObject m_phoneGroup;
    public GameObject m_fireAGroup, m_fireBGroup;
    public GameObject m_matchGroup;

    public override string GetSolutionText() {
        return ScriptLocalization.Get("Solution029_SolutionText");
    }
    
    public override void PlaySolutionAnimation() {
        StartCoroutine("PlayAnimation");
    }
    
    public override void StopSolutionAnimation() {
        StopCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation() {
        m_solutionGroup.SetActive(true);

        // time sets the length of each step. A pass lasts 4 × time + 3 + 0.5 s, which is 7.5 s at
        // time = 1.
        var time = 1f;

        while(true) {
            LeanTween.moveLocal(m_matchGroup, new Vector3(0, 100), time).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(time);

            m_matchGroup.SetActive(false);
            m_fireBGroup.SetActive(true);
            
            yield return new WaitForSeconds(time);
            
            // rotateAround applies a relative rotation about z: the phone turns by -90 while fire
            // B tilts by 2. The later step turns the phone by +90 and both fires by -2, so fire B
            // ends where it began.
            LeanTween.rotateAround(m_phoneGroup, Vector3.forward, -90, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.rotateAround(m_fireBGroup, Vector3.forward, 2, time).setEase(LeanTweenType.easeOutSine);
            
            yield return new WaitForSeconds(time);

            m_fireAGroup.SetActive(true);
            
            yield return new WaitForSeconds(time);
            
            LeanTween.rotateAround(m_phoneGroup, Vector3.forward, 90, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.rotateAround(m_fireAGroup, Vector3.forward, -2, time).setEase(LeanTweenType.easeOutSine);
            LeanTween.rotateAround(m_fireBGroup, Vector3.forward, -2, time).setEase(LeanTweenType.easeOutSine);

            yield return new WaitForSeconds(3);
            
            m_matchGroup.SetActive(true);
            m_fireAGroup.SetActive(false);
            m_fireBGroup.SetActive(false);
            m_matchGroup.transform.localPosition = new Vector3(60, 170);
            // The rotations are written as raw quaternions. The phone and fire B get (0, 0, 0, 1),
            // the identity; fire A gets its own fixed value.
            m_phoneGroup.transform.localRotation = new Quaternion(0, 0, 0, 1);
            m_fireAGroup.transform.localRotation = new Quaternion(0, 0, 1, 1);
            m_fireBGroup.transform.localRotation = new Quaternion(0, 0, 0, 1);
            
            yield return new WaitForSeconds(0.5f);
        }
    }
}

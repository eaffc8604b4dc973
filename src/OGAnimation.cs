using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small animations any object can ask for.
/// </summary>
public class OGAnimation : Singleton<OGAnimation>
{
    /// <summary>
    /// Where each object being shaken rests and when its last shake ends, so a shake started
    /// during another neither moves it nor is cut short.
    /// </summary>
    private Dictionary<Transform, Vector3> m_shakeOrigins = new Dictionary<Transform, Vector3>();
    private Dictionary<Transform, float> m_shakeEndTimes = new Dictionary<Transform, float>();

    /// <summary>
    /// Jolts target about its place by up to amount (world units) every frame for time seconds,
    /// then puts it back. isVibrate also vibrates the phone.
    /// </summary>
    public void Shake(GameObject target, float amount, float time, bool isVibrate = true)
    {
        if (isVibrate)
        {
            Handheld.Vibrate();
        }

        Transform targetTransform = target.transform;
        float endTime = Time.time + time;
        if (!m_shakeOrigins.ContainsKey(targetTransform))
        {
            m_shakeOrigins[targetTransform] = targetTransform.position;
            m_shakeEndTimes[targetTransform] = endTime;
        }
        m_shakeEndTimes[targetTransform] = Mathf.Max(m_shakeEndTimes[targetTransform], endTime);

        StartCoroutine(ShakeAnimation(targetTransform, amount, endTime));
    }

    IEnumerator ShakeAnimation(Transform target, float amount, float endTime)
    {
        Vector3 origin = m_shakeOrigins[target];
        while (Time.time < endTime && target != null)
        {
            target.position = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
            yield return null;
        }

        // A later shake of the same object goes on and puts it back itself; one that ended in
        // this same frame already has.
        float lastEndTime;
        if (!m_shakeEndTimes.TryGetValue(target, out lastEndTime) || lastEndTime > endTime)
        {
            yield break;
        }
        m_shakeOrigins.Remove(target);
        m_shakeEndTimes.Remove(target);
        if (target != null)
        {
            target.position = origin;
        }
    }
}

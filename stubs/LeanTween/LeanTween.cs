// Stand-in for the LeanTween tweening library, written for this project: real tweens advanced by the stand-in frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This stub has only these eases, while the library's LeanTweenType has many more members
/// (starting with notUsed), so their numeric values also differ.
/// </summary>
public enum LeanTweenType { linear, easeInSine, easeOutSine, easeInOutSine, easeInBack, easeOutBack, easeInOutBack, easeOutBounce, easeOutElastic }

// One tween. Its start values are read when it starts (after its delay); each frame it sets its
// property to start + (target - start) * ease(ratio).
public class LTDescr
{
    internal GameObject target;          // null for delayedCall
    internal float time, delay, passed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Func<Action<float>> begin;  // reads the start values, returns the setter of the eased ratio
    internal Action<float> apply;
    internal Func<float, float> valueOf; // value tweens: eased ratio to the value given to onUpdate
    internal Action onComplete;
    internal Action<float> onUpdate;
    internal int loops;                  // ping-pong round trips left; negative: endless
    internal bool pingPong, backwards, destroyOnComplete, removed;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    // There and back `loops` times (0 counts as 1, -1 forever); it ends where it started.
    public LTDescr setLoopPingPong(int loops) { pingPong = true; this.loops = loops == 0 ? 1 : loops; return this; }
    public LTDescr setDestroyOnComplete(bool doesDestroy) { destroyOnComplete = doesDestroy; return this; }

    // Advances by dt; true when the tween is over (finished or its object is gone).
    internal bool Step(float dt)
    {
        if (begin != null && target == null) return true;   // object destroyed: dropped silently
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
            delay = 0f;
        }
        if (apply == null && begin != null) apply = begin();
        passed += dt;
        bool passEnd = passed >= time - 1e-5f;
        float r = passEnd || time <= 0f ? 1f : passed / time;
        Apply(backwards ? 1f - r : r);
        if (!passEnd) return false;
        passed = Math.Max(0f, passed - time);
        if (pingPong)
        {
            backwards = !backwards;
            if (backwards) return false;
            if (loops < 0 || --loops > 0) return false;
        }
        if (onComplete != null) onComplete();
        if (destroyOnComplete && target != null) UnityEngine.Object.Destroy(target);
        return true;
    }

    void Apply(float r)
    {
        float e = r >= 1f ? 1f : r <= 0f ? 0f : LeanTween.Ease(ease, r);
        if (apply != null) apply(e);
        if (onUpdate != null) onUpdate(valueOf != null ? valueOf(e) : e);
    }
}

public static class LeanTween
{
    /// <summary>
    /// This stub places no cap on the number of tweens, unlike the library, which keeps a fixed
    /// pool of 400 by default and logs an error when more tweens run at once.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>
    /// In this stub, tweens advance on EngineLoop.OnTweenStep, unlike the library, which runs them
    /// from the Update of a LeanTween component that LeanTween.init creates.
    /// </summary>
    static LeanTween() { EngineLoop.OnTweenStep += Update; }

    // Runs every live tween one frame on; EngineLoop raises OnTweenStep once a frame.
    static void Update()
    {
        float dt = Time.deltaTime;
        foreach (var d in tweens.ToArray())
        {
            if (d.removed) continue;
            try { if (d.Step(dt)) Remove(d); }
            catch (Exception e) { Remove(d); Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }
    }

    static void Remove(LTDescr d) { d.removed = true; tweens.Remove(d); }

    static LTDescr Add(GameObject go, float time, Func<Action<float>> begin)
    {
        var d = new LTDescr { target = go, time = time, begin = begin };
        tweens.Add(d);
        return d;
    }

    static float L(float a, float b, float e) { return a + (b - a) * e; }
    static Vector3 L(Vector3 a, Vector3 b, float e) { return a + (b - a) * e; }
    static Color L(Color a, Color b, float e) { return a + (b - a) * e; }
    static float DeltaAngle(float from, float to) { float d = (to - from) % 360f; if (d > 180f) d -= 360f; if (d < -180f) d += 360f; return d; }

    // RectTransform moves act on anchoredPosition3D.
    static Vector3 Anchored(RectTransform rt) { return rt.anchoredPosition3D; }
    static void SetAnchored(RectTransform rt, Vector3 v) { rt.anchoredPosition3D = v; }

    // ---- scale ----
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return scale(gameObject.transform, to, time); }
    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return scale((Transform)rectTrans, to, time); }
    static LTDescr scale(Transform t, Vector3 to, float time)
    {
        return Add(t.gameObject, time, () => { var from = t.localScale; return e => t.localScale = L(from, to, e); });
    }
    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { float from = t.localScale.x; return e => { var s = t.localScale; s.x = L(from, to, e); t.localScale = s; }; });
    }
    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { float from = t.localScale.y; return e => { var s = t.localScale; s.y = L(from, to, e); t.localScale = s; }; });
    }

    // ---- move ----
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { var from = t.localPosition; return e => t.localPosition = L(from, to, e); });
    }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { float from = t.localPosition.x; return e => { var p = t.localPosition; p.x = L(from, to, e); t.localPosition = p; }; });
    }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { float from = t.localPosition.y; return e => { var p = t.localPosition; p.y = L(from, to, e); t.localPosition = p; }; });
    }
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { var from = t.position; return e => t.position = L(from, to, e); });
    }
    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { float from = t.position.y; return e => { var p = t.position; p.y = L(from, to, e); t.position = p; }; });
    }
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        return Add(rectTrans.gameObject, time, () => { var from = Anchored(rectTrans); return e => SetAnchored(rectTrans, L(from, to, e)); });
    }
    public static LTDescr moveX(RectTransform rectTrans, float to, float time)
    {
        return Add(rectTrans.gameObject, time, () => { var from = Anchored(rectTrans); return e => SetAnchored(rectTrans, new Vector3(L(from.x, to, e), from.y, from.z)); });
    }
    public static LTDescr moveY(RectTransform rectTrans, float to, float time)
    {
        return Add(rectTrans.gameObject, time, () => { var from = Anchored(rectTrans); return e => SetAnchored(rectTrans, new Vector3(from.x, L(from.y, to, e), from.z)); });
    }

    // ---- rotate ----
    // rotateAround turns by `add` degrees about a world axis, rotateAroundLocal about a local one.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { var from = t.rotation; return e => t.rotation = Quaternion.AngleAxis(add * e, axis) * from; });
    }
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => { var from = t.localRotation; return e => t.localRotation = from * Quaternion.AngleAxis(add * e, axis); });
    }
    // To local z angle `to`, the short way round.
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            var from = t.localRotation.eulerAngles;
            float dz = DeltaAngle(from.z, to);
            return e => t.localRotation = Quaternion.Euler(from.x, from.y, from.z + dz * e);
        });
    }
    // To local Euler angles `to`, each axis the short way round.
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            var from = t.localRotation.eulerAngles;
            var d = new Vector3(DeltaAngle(from.x, to.x), DeltaAngle(from.y, to.y), DeltaAngle(from.z, to.z));
            return e => t.localRotation = Quaternion.Euler(L(from, from + d, e));
        });
    }
    // Adds `to` degrees about z.
    public static LTDescr rotate(RectTransform rectTrans, float to, float time)
    {
        return Add(rectTrans.gameObject, time, () => { var from = rectTrans.localRotation; return e => rectTrans.localRotation = from * Quaternion.AngleAxis(to * e, Vector3.forward); });
    }

    // ---- colour: the Graphics on the object and its active children ----
    static LTDescr Tint(RectTransform rt, float time, bool images, bool texts, Func<Color, Color, float, Color> f)
    {
        return Add(rt.gameObject, time, () =>
        {
            var gs = new List<Graphic>();
            if (images) gs.AddRange(rt.GetComponentsInChildren<Image>());
            if (texts) gs.AddRange(rt.GetComponentsInChildren<Text>());
            var from = gs.ConvertAll(g => g.color);
            return e => { for (int i = 0; i < gs.Count; i++) if (gs[i] != null) gs[i].color = f(from[i], gs[i].color, e); };
        });
    }
    static Color WithAlpha(Color c, float a) { c.a = a; return c; }

    public static LTDescr alpha(RectTransform rectTrans, float to, float time) { return Tint(rectTrans, time, true, true, (from, cur, e) => WithAlpha(cur, L(from.a, to, e))); }
    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time) { return Tint(rectTransform, time, false, true, (from, cur, e) => WithAlpha(cur, L(from.a, to, e))); }
    public static LTDescr color(RectTransform rectTrans, Color to, float time) { return Tint(rectTrans, time, true, false, (from, cur, e) => L(from, to, e)); }
    public static LTDescr textColor(RectTransform rectTransform, Color to, float time) { return Tint(rectTransform, time, false, true, (from, cur, e) => L(from, to, e)); }

    // ---- values and calls ----
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        var d = Add(gameObject, time, () => e => { });
        d.valueOf = e => L(from, to, e);
        return d;
    }
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, () => e => callOnUpdate(L(from, to, e)));
    }
    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        var d = new LTDescr { time = delayTime, onComplete = callback };
        tweens.Add(d);
        return d;
    }

    // ---- cancel: no onComplete is fired ----
    public static void cancel(GameObject gameObject)
    {
        foreach (var d in tweens.ToArray())
            if (d.target is object && ReferenceEquals(d.target, gameObject)) Remove(d);
    }
    public static void cancelAll()
    {
        foreach (var d in tweens) d.removed = true;
        tweens.Clear();
    }

    // ---- eases (Penner), over a ratio 0..1 ----
    internal static float Ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f;
        const float PI = (float)Math.PI;
        switch (type)
        {
            case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * PI / 2f);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * PI / 2f);
            case LeanTweenType.easeInOutSine: return -0.5f * ((float)Math.Cos(PI * t) - 1f);
            case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            case LeanTweenType.easeInOutBack:
                {
                    const float s2 = s * 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                }
            case LeanTweenType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            case LeanTweenType.easeOutElastic:
                {
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    const float p = 0.3f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4f) * (2 * Math.PI) / p)) + 1f;
                }
            default: return t;
        }
    }
}

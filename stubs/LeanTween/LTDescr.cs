// Stand-in for LeanTween's tween descriptor: what a tween sets, its time, delay, ease, ping-pong loops and
// callbacks; its setters chain. LeanTween advances it each frame. A move along a path follows cubic Bezier
// curves, four points a curve (start, two controls, end).
using System;
using UnityEngine;

public class LTDescr
{
    internal enum Kind { Value, Call, Move, MovePath, MoveY, MoveLocal, MoveLocalX, MoveLocalY, Scale, RotateZ }

    internal readonly Kind kind;
    internal readonly GameObject target;
    internal readonly float time;
    internal int id;
    internal Vector3 fromValue, toValue;
    internal Vector3[] path;
    internal bool fromSet;
    internal float delay, passed;
    internal LeanTweenType easeType = LeanTweenType.linear;
    internal int pingPongLoops = -1;
    internal int legsDone;
    internal bool ignoreTimeScale, onCompleteOnRepeat;
    internal Action onComplete;
    internal Action<float> onUpdate;

    internal LTDescr(Kind kind, GameObject target, float time)
    {
        this.kind = kind;
        this.target = target;
        this.time = Math.Max(0f, time);
    }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType easeType) { this.easeType = easeType; return this; }
    public LTDescr setEaseOutQuad() => setEase(LeanTweenType.easeOutQuad);
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }
    public LTDescr setOnCompleteOnRepeat(bool isOn) { onCompleteOnRepeat = isOn; return this; }

    /// <summary>Goes to the end and back, the given times (0 or less: for ever).</summary>
    public LTDescr setLoopPingPong(int loops) { pingPongLoops = Math.Max(0, loops); return this; }

    bool PingPong => pingPongLoops >= 0;

    /// <summary>Moves the tween on by dt seconds; true once it has ended.</summary>
    internal bool Advance(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
            delay = 0f;
        }
        if (!fromSet) { fromValue = Current(); fromSet = true; }
        passed += dt;
        while (true)
        {
            // A step's rounding must not cost a whole frame: within 1e-5 s of its time a tween has ended.
            float ratio = time > 0f && passed < time - 1e-5f ? Mathf.Clamp01(passed / time) : 1f;
            bool back = PingPong && legsDone % 2 == 1;
            Apply(Ease(back ? 1f - ratio : ratio));
            if (ratio < 1f) return false;
            if (!PingPong) return true;
            legsDone++;
            if (pingPongLoops > 0 && legsDone >= pingPongLoops * 2) return true;
            if (onCompleteOnRepeat) LeanTween.Call(onComplete);
            passed = time > 0f ? passed - time : 0f;
            if (time <= 0f || passed <= 0f) return false;
        }
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeOutBack:
                const float s = 1.70158f;
                float u = t - 1f;
                return 1f + (s + 1f) * u * u * u + s * u * u;
            default: return t;
        }
    }

    Vector3 Current()
    {
        var tr = target != null ? target.transform : null;
        if (tr == null) return fromValue;
        switch (kind)
        {
            case Kind.Move: case Kind.MovePath: case Kind.MoveY: return tr.position;
            case Kind.MoveLocal: case Kind.MoveLocalX: case Kind.MoveLocalY: return tr.localPosition;
            case Kind.Scale: return tr.localScale;
            case Kind.RotateZ: return tr.localEulerAngles;
            default: return fromValue;
        }
    }

    /// <summary>
    /// Each curve gets an equal share of the eased ratio, and t runs evenly along it, whereas
    /// LeanTween's LTBezierPath shares the ratio by curve length. With fewer than four points, the
    /// stub joins the points with straight lines.
    /// </summary>
    Vector3 PathPoint(float e)
    {
        if (path.Length < 4)
        {
            float f = Mathf.Clamp01(e) * (path.Length - 1);
            int i = Mathf.Min((int)f, Mathf.Max(0, path.Length - 2));
            return path.Length == 1 ? path[0] : Vector3.Lerp(path[i], path[i + 1], f - i);
        }
        int curves = path.Length / 4;
        float c = Mathf.Clamp01(e) * curves;
        int k = Mathf.Min((int)c, curves - 1);
        float t = c - k, u = 1f - t;
        Vector3 a = path[k * 4], b = path[k * 4 + 1], d = path[k * 4 + 2], z = path[k * 4 + 3];
        return a * (u * u * u) + b * (3f * u * u * t) + d * (3f * u * t * t) + z * (t * t * t);
    }

    void Apply(float e)
    {
        var v = fromValue + (toValue - fromValue) * e;
        if (kind == Kind.Value) { onUpdate?.Invoke(v.x); return; }
        var tr = target != null ? target.transform : null;
        if (tr != null)
        {
            switch (kind)
            {
                case Kind.Move: tr.position = v; break;
                case Kind.MovePath: if (path != null && path.Length > 0) tr.position = PathPoint(e); break;
                case Kind.MoveY: tr.position = new Vector3(tr.position.x, v.y, tr.position.z); break;
                case Kind.MoveLocal: tr.localPosition = v; break;
                case Kind.MoveLocalX: tr.localPosition = new Vector3(v.x, tr.localPosition.y, tr.localPosition.z); break;
                case Kind.MoveLocalY: tr.localPosition = new Vector3(tr.localPosition.x, v.y, tr.localPosition.z); break;
                case Kind.Scale: tr.localScale = v; break;
                case Kind.RotateZ: var r = tr.localEulerAngles; tr.localEulerAngles = new Vector3(r.x, r.y, v.z); break;
            }
        }
        onUpdate?.Invoke(e);
    }
}

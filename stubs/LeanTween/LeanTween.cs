// Stand-in for LeanTween: value, move, scale and rotate tweens that advance on the player loop after the
// scripts' Update, ease their values, call their update and complete callbacks, and delayed calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear = 0, easeOutQuad = 1, easeInQuad = 2, easeOutBack = 3 }

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int nextId;

    static LeanTween() { PlayerLoop.onUpdate += Update; PlayerLoop.onReset += tweens.Clear; }

    static LTDescr Add(LTDescr tween)
    {
        tween.id = ++nextId;
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr value(float from, float to, float time) => value(null, from, to, time);
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
        => Add(new LTDescr(LTDescr.Kind.Value, gameObject, time) { fromValue = new Vector3(from, 0f, 0f), toValue = new Vector3(to, 0f, 0f), fromSet = true });

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(new LTDescr(LTDescr.Kind.Move, gameObject, time) { toValue = to });
    public static LTDescr move(GameObject gameObject, Vector3[] to, float time) => Add(new LTDescr(LTDescr.Kind.MovePath, gameObject, time) { path = to });
    public static LTDescr moveY(GameObject gameObject, float to, float time) => Add(new LTDescr(LTDescr.Kind.MoveY, gameObject, time) { toValue = new Vector3(0f, to, 0f) });
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => Add(new LTDescr(LTDescr.Kind.MoveLocal, gameObject, time) { toValue = to });
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => Add(new LTDescr(LTDescr.Kind.MoveLocalX, gameObject, time) { toValue = new Vector3(to, 0f, 0f) });
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => Add(new LTDescr(LTDescr.Kind.MoveLocalY, gameObject, time) { toValue = new Vector3(0f, to, 0f) });
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(new LTDescr(LTDescr.Kind.Scale, gameObject, time) { toValue = to });
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) => Add(new LTDescr(LTDescr.Kind.RotateZ, gameObject, time) { toValue = new Vector3(0f, 0f, to) });

    public static LTDescr delayedCall(float delayTime, Action callback) => delayedCall(null, delayTime, callback);
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
        => Add(new LTDescr(LTDescr.Kind.Call, gameObject, delayTime)).setOnComplete(callback);

    /// <summary>Stops the tweens of the object; their complete callbacks run only when asked.</summary>
    public static void cancel(GameObject gameObject) => cancel(gameObject, false);
    public static void cancel(GameObject gameObject, bool callOnComplete)
    {
        if ((object)gameObject == null) return;
        foreach (var t in tweens.ToArray())
            if (ReferenceEquals(t.target, gameObject)) Stop(t, callOnComplete);
    }

    /// <summary>Stops every tween; their complete callbacks run when asked.</summary>
    public static void cancelAll(bool callComplete)
    {
        foreach (var t in tweens.ToArray()) Stop(t, callComplete);
    }

    static void Stop(LTDescr tween, bool callOnComplete)
    {
        if (!tweens.Remove(tween)) return;
        if (callOnComplete) Call(tween.onComplete);
    }

    static void Update()
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if ((object)t.target != null && t.target == null) { tweens.Remove(t); continue; }
            bool done;
            try { done = t.Advance(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime); }
            catch (Exception e) { Debug.LogException(e); tweens.Remove(t); continue; }
            if (done && tweens.Remove(t)) Call(t.onComplete);
        }
    }

    internal static void Call(Action action)
    {
        if (action == null) return;
        try { action(); } catch (Exception e) { Debug.LogException(e); }
    }
}

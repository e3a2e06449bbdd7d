// Stand-in for Unity's player loop: Start, FixedUpdate, Update, coroutines, Invoke, async continuations,
// LateUpdate, end of frame and the objects destroyed in the frame, with Time advanced by a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public const float step = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// No smoothing here; Unity averages deltaTime over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = step;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedTime => time;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>A running coroutine: a stack of enumerators stepped by the player loop.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float resumeAt = -1f;
        bool atEndOfFrame;
        Coroutine waitingFor;
        AsyncOperation waitingOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool Runs(IEnumerator routine) => stack.Contains(routine);
        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            if (owner.coroutines.Count == 0) MonoBehaviour.withCoroutines.Remove(owner);
        }
        internal bool WaitsForEndOfFrame => atEndOfFrame && !done;

        internal bool Ready()
        {
            if (done) return false;
            if (atEndOfFrame) return false;
            if (resumeAt >= 0f && Time.time < resumeAt) return false;
            if (waitingFor != null && !waitingFor.done) return false;
            if (waitingOp != null && !waitingOp.isDone) return false;
            return true;
        }

        internal void Step(bool endOfFrame = false)
        {
            if (done) return;
            if (endOfFrame) atEndOfFrame = false;
            resumeAt = -1f; waitingFor = null; waitingOp = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!moved) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case null: return;
                    case WaitForSeconds w: resumeAt = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: atEndOfFrame = true; return;
                    case Coroutine c: waitingFor = c; return;
                    case AsyncOperation op: waitingOp = op; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    // WaitForFixedUpdate and other yielded objects land here and resume on the
                    // next frame's coroutine pass; Unity resumes WaitForFixedUpdate after the next
                    // physics step.
                    default: return;
                }
            }
            Stop();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool finished;
        Action<AsyncOperation> completedHandlers;
        public bool isDone => finished;
        /// <summary>
        /// Progress is only 0 or 1 here; Unity reports intermediate values while loading.
        /// </summary>
        public float progress => finished ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (finished) value(this); else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }
        internal void Complete() { finished = true; completedHandlers?.Invoke(this); completedHandlers = null; }
    }

    /// <summary>Runs async continuations on the player loop, as Unity's own synchronization context does.</summary>
    internal sealed class LoopSynchronizationContext : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
        public override void Send(SendOrPostCallback d, object state) => d(state);
        internal void Run()
        {
            int n;
            lock (queue) n = queue.Count;
            for (int i = 0; i < n; i++)
            {
                (SendOrPostCallback d, object s) item;
                lock (queue) item = queue.Dequeue();
                try { item.d(item.s); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    /// <summary>The frame: what Unity's player loop does each frame, in Unity's order. The host calls Frame().</summary>
    public static class PlayerLoop
    {
        sealed class InvokeEntry { public MonoBehaviour target; public string method; public float at, repeat; public bool cancelled; }
        sealed class Timer { public float at; public Action action; }

        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> endOfFrame = new List<Action>();
        internal static readonly LoopSynchronizationContext context = new LoopSynchronizationContext();
        /// <summary>Per-frame work of the package stand-ins (tweens, animators), run after the scripts' Update.</summary>
        internal static event Action onUpdate;

        internal static void Reset()
        {
            invokes.Clear(); timers.Clear(); endOfFrame.Clear();
            lock (destroyQueue) destroyQueue.Clear();
        }

        internal static void QueueDestroy(Object o) { lock (destroyQueue) destroyQueue.Add(o); }
        internal static void After(float seconds, Action action) => timers.Add(new Timer { at = Time.time + seconds, action = action });
        internal static void AtEndOfFrame(Action action) => endOfFrame.Add(action);

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
            => invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + Math.Max(0f, time), repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            foreach (var e in invokes) if (e.target == target && (method == null || e.method == method)) e.cancelled = true;
            invokes.RemoveAll(e => e.cancelled);
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
            => invokes.Any(e => !e.cancelled && e.target == target && (method == null || e.method == method));

        static List<MonoBehaviour> Behaviours()
        {
            // Assets (prefabs as loaded) never run: their scripts leave the loop, as destroyed ones do.
            MonoBehaviour.loopers.RemoveAll(mb => mb.destroyed || mb.owner is { isAsset: true } || !mb.Loops);
            return MonoBehaviour.loopers.Where(mb => mb.awoken && mb.enabled && mb.owner is { } go && go.activeInHierarchy).ToList();
        }

        /// <summary>Runs one frame of the game.</summary>
        public static void Frame()
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try { RunFrame(); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
        }

        static void RunFrame()
        {
            Time.unscaledDeltaTime = Time.step;
            Time.deltaTime = Time.step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.step;
            Time.timeSinceLevelLoad += Time.deltaTime;
            // Real time advances by the fixed step, not by a clock, unlike in Unity.
            Time.realtimeSinceStartup += Time.step;
            Time.frameCount++;

            var behaviours = Behaviours();
            foreach (var mb in behaviours)
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Lifecycle.Call(mb, "Start"); }

            // FixedUpdate and the physics step run exactly once per frame whenever time is not
            // paused; Unity runs them zero or more times, as often as fixedDeltaTime fits in the
            // elapsed time.
            if (Time.timeScale > 0f)
            {
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in behaviours) if (mb.started && mb.isActiveAndEnabled) Lifecycle.Call(mb, "FixedUpdate");
                Physics2D.Step();
                Time.deltaTime = dt;
            }
            foreach (var mb in behaviours) if (mb.started && mb.isActiveAndEnabled) Lifecycle.Call(mb, "Update");
            onUpdate?.Invoke();

            foreach (var mb in CoroutineOwners())
                foreach (var co in mb.coroutines.ToArray())
                    if (co.Ready()) co.Step();

            foreach (var t in timers.Where(t => Time.time >= t.at).ToList()) { timers.Remove(t); t.action(); }
            foreach (var e in invokes.ToList())
            {
                if (e.cancelled || Time.time < e.at) continue;
                if (e.target == null) { e.cancelled = true; continue; }
                if (e.repeat > 0f) e.at += e.repeat; else e.cancelled = true;
                var m = Lifecycle.FindMethod(e.target.GetType(), e.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called."); continue; }
                try { m.Invoke(e.target, null); } catch (System.Reflection.TargetInvocationException x) { Debug.LogException(x.InnerException); }
            }
            invokes.RemoveAll(e => e.cancelled);

            context.Run();

            foreach (var mb in behaviours) if (mb.started && mb.isActiveAndEnabled) Lifecycle.Call(mb, "LateUpdate");

            SceneManager.RunPendingLoads();

            foreach (var mb in CoroutineOwners())
                foreach (var co in mb.coroutines.ToArray())
                    if (co.WaitsForEndOfFrame) co.Step(true);
            var ends = endOfFrame.ToList(); endOfFrame.Clear();
            foreach (var a in ends) a();

            List<Object> dead;
            lock (destroyQueue) { dead = destroyQueue.ToList(); destroyQueue.Clear(); }
            foreach (var o in dead) Object.DestroyNow(o);
        }

        // A coroutine goes on while its object is active, even where its behaviour is disabled.
        static List<MonoBehaviour> CoroutineOwners()
        {
            MonoBehaviour.withCoroutines.RemoveWhere(mb => mb.destroyed);
            return MonoBehaviour.withCoroutines.Where(mb => mb.owner != null && mb.owner.activeInHierarchy).OrderBy(mb => mb.serial).ToList();
        }

        /// <summary>Runs frames until the game time has advanced by the given seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.step - 1e-4));
            for (int i = 0; i < frames; i++) Frame();
        }
        public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }
    }
}

// Stand-in for Spritedow Animator's BaseAnimator and SpriteAnimator: components that play their named
// animations frame by frame on the player loop (at the animation's FPS, once or looping, forwards, backwards
// or yoyo, from a frame or a time), show each frame's sprite on the object's SpriteRenderer or Image, and raise
// the events added at a frame or at the end, and onFinish when a one-shot play ends. An animation that the
// component does not hold (its data is not here) is a blank one of that name, with as many blank frames
// as its frame events reach. LoopType is src/'s own enum (Cynobex.SpritedowAnimator.LoopType), taken as an Enum.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

namespace Cynobex.SpritedowAnimator
{
    public abstract class BaseAnimator : MonoBehaviour
    {
        sealed class Playback
        {
            public SpriteAnimation animation, fallback;
            public bool fallbackYoyo;
            public int frame, direction = 1, stopAtFrame = -1;
            public float timer;
            public bool playing, oneShot, backwards, yoyo, entered;
            public readonly Dictionary<(string animation, int frame), UnityEvent<BaseAnimator>> events
                = new Dictionary<(string, int), UnityEvent<BaseAnimator>>();
            public readonly Dictionary<string, SpriteAnimation> blanks = new Dictionary<string, SpriteAnimation>();
            public readonly UnityEvent onFinish = new UnityEvent();
        }

        const int End = -1;
        // Runtime state lives beside the component, not in its fields, so that Instantiate copies none of it.
        static readonly ConditionalWeakTable<BaseAnimator, Playback> states = new ConditionalWeakTable<BaseAnimator, Playback>();
        static readonly List<BaseAnimator> playing = new List<BaseAnimator>();

        static BaseAnimator() { PlayerLoop.onUpdate += UpdateAll; }

        public List<SpriteAnimation> animations = new List<SpriteAnimation>();

        Playback State => states.GetValue(this, _ => new Playback());

        public UnityEvent onFinish => State.onFinish;
        public bool IsPlaying => State.playing;
        public SpriteAnimation CurrentAnimation => State.animation ?? DefaultAnimation();
        public int CurrentFrame => State.frame;

        protected abstract void ShowFrame(Sprite sprite);

        // ---- Play
        public void Play(bool playOneShot = false, bool backwards = false, Enum loopType = null)
            => Begin(DefaultAnimation(), 0, 0f, playOneShot, backwards, loopType);
        public void Play(string animationName, bool playOneShot = false, bool backwards = false, Enum loopType = null)
            => Begin(Find(animationName), 0, 0f, playOneShot, backwards, loopType);
        public void Play(SpriteAnimation animation, bool playOneShot = false, bool backwards = false, Enum loopType = null)
            => Begin(animation ?? DefaultAnimation(), 0, 0f, playOneShot, backwards, loopType);

        public void PlayStartingAtFrame(int frame = 0, bool playOneShot = false, bool backwards = false, Enum loopType = null)
            => Begin(DefaultAnimation(), frame, 0f, playOneShot, backwards, loopType);
        public void PlayStartingAtFrame(string animationName, int frame = 0, bool playOneShot = false, bool backwards = false, Enum loopType = null)
            => Begin(Find(animationName), frame, 0f, playOneShot, backwards, loopType);

        /// <summary>Plays from a point of the animation given as a fraction of its length (0: its start, 1: its end).</summary>
        public void PlayStartingAtTime(float normalizedTime, bool playOneShot = false, bool backwards = false, Enum loopType = null)
            => Begin(DefaultAnimation(), -1, normalizedTime, playOneShot, backwards, loopType);
        public void PlayStartingAtTime(string animationName, float normalizedTime, bool playOneShot = false, bool backwards = false, Enum loopType = null)
            => Begin(Find(animationName), -1, normalizedTime, playOneShot, backwards, loopType);

        /// <summary>The animation that a one-shot play goes on with when it ends.</summary>
        public void SetFallbackAnimation(string animationName, Enum loopType = null)
        {
            var s = State;
            s.fallback = Find(animationName);
            s.fallbackYoyo = IsYoyo(loopType);
        }

        public void Stop()
        {
            State.playing = false;
            playing.Remove(this);
        }

        /// <summary>Plays on until the given frame shows, and stops there.</summary>
        public void StopAtFrame(int frame)
        {
            var s = State;
            if (!s.playing) { GotoAndStop(frame); return; }
            s.stopAtFrame = frame;
            if (s.entered && s.frame == frame) Stop();
        }

        public void GotoAndStop(int frame)
        {
            var s = State;
            if (s.animation == null) s.animation = DefaultAnimation();
            Stop();
            s.frame = Mathf.Clamp(frame, 0, FrameCount(s.animation) - 1);
            s.entered = true;
            Show(s.animation, s.frame);
        }

        // ---- Events
        /// <summary>The event raised when the given frame of any animation shows.</summary>
        public UnityEvent<BaseAnimator> AddCustomEvent(int frame) => Event(null, frame);
        /// <summary>The event raised when any animation reaches its end.</summary>
        public UnityEvent<BaseAnimator> AddCustomEventAtEnd() => Event(null, End);
        public UnityEvent<BaseAnimator> AddCustomEventAtEnd(string animationName) => Event(animationName, End);
        public UnityEvent<BaseAnimator> AddCustomEventAtEnd(SpriteAnimation animation) => Event(animation != null ? animation.name : null, End);

        UnityEvent<BaseAnimator> Event(string animationName, int frame)
        {
            var events = State.events;
            if (!events.TryGetValue((animationName, frame), out var e)) events[(animationName, frame)] = e = new UnityEvent<BaseAnimator>();
            return e;
        }

        // ---- Playback
        SpriteAnimation DefaultAnimation()
        {
            var s = State;
            if (s.animation != null) return s.animation;
            var first = animations.FirstOrDefault(a => a != null);
            return first ?? Find(gameObject.name);
        }

        SpriteAnimation Find(string animationName)
        {
            var found = animations.FirstOrDefault(a => a != null && a.name == animationName);
            if (found != null) return found;
            var blanks = State.blanks;
            if (!blanks.TryGetValue(animationName ?? "", out var blank))
            {
                blank = ScriptableObject.CreateInstance<SpriteAnimation>();
                blank.name = animationName ?? "";
                blanks[blank.name] = blank;
            }
            return blank;
        }

        static bool IsYoyo(Enum loopType) => loopType != null && loopType.ToString() == "yoyo";

        int FrameCount(SpriteAnimation animation)
        {
            if (animation.Frames.Count > 0) return animation.Frames.Count;
            int last = 0;
            foreach (var key in State.events.Keys)
                if (key.frame > last && (key.animation == null || key.animation == animation.name)) last = key.frame;
            return last + 1;
        }

        void Begin(SpriteAnimation animation, int frame, float normalizedTime, bool oneShot, bool backwards, Enum loopType)
        {
            var s = State;
            s.animation = animation;
            s.oneShot = oneShot;
            s.backwards = backwards;
            s.yoyo = IsYoyo(loopType);
            s.direction = backwards ? -1 : 1;
            s.stopAtFrame = -1;
            int count = FrameCount(animation);
            if (frame < 0)
            {
                float t = Mathf.Clamp01(normalizedTime);
                frame = Mathf.Min(count - 1, (int)(t * count));
                if (backwards) frame = count - 1 - frame;
            }
            else if (backwards && frame == 0) frame = count - 1;
            s.frame = Mathf.Clamp(frame, 0, count - 1);
            s.timer = 0f;
            s.entered = false;
            s.playing = true;
            if (!playing.Contains(this)) playing.Add(this);
        }

        static void UpdateAll()
        {
            foreach (var a in playing.ToArray())
            {
                if (a == null) { playing.Remove(a); continue; }
                if (!a.isActiveAndEnabled) continue;
                try { a.Tick(Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        void Tick(float dt)
        {
            var s = State;
            var animation = s.animation;
            if (!s.entered) { s.entered = true; Enter(s.frame); }
            s.timer += dt;
            while (s.playing && s.entered && s.animation == animation)
            {
                float duration = 1f / Mathf.Max(1, animation.FPS);
                if (s.timer + 1e-5f < duration) break;
                s.timer -= duration;
                Advance();
            }
        }

        void Advance()
        {
            var s = State;
            var animation = s.animation;
            int count = FrameCount(animation);
            int next = s.frame + s.direction;
            if (next >= 0 && next < count) { Enter(next); return; }

            Raise(animation.name, End);
            if (s.animation != animation || !s.playing) return;
            if (s.oneShot)
            {
                Stop();
                s.onFinish.Invoke();
                if (s.fallback != null && !s.playing && s.animation == animation)
                {
                    Begin(s.fallback, 0, 0f, false, false, null);
                    s.yoyo = s.fallbackYoyo;
                }
                return;
            }
            if (s.yoyo && count > 1)
            {
                s.direction = -s.direction;
                next = s.frame + s.direction;
            }
            else next = s.direction > 0 ? 0 : count - 1;
            Enter(next);
        }

        void Enter(int frame)
        {
            var s = State;
            var animation = s.animation;
            s.frame = frame;
            Show(animation, frame);
            Raise(animation.name, frame);
            if (s.animation == animation && s.playing && s.stopAtFrame == frame) { s.stopAtFrame = -1; Stop(); }
        }

        void Show(SpriteAnimation animation, int frame)
        {
            if (frame >= 0 && frame < animation.Frames.Count) ShowFrame(animation.Frames[frame]);
        }

        void Raise(string animationName, int frame)
        {
            var events = State.events;
            if (events.TryGetValue((null, frame), out var any)) any.Invoke(this);
            if (events.TryGetValue((animationName, frame), out var own)) own.Invoke(this);
        }
    }

    public class SpriteAnimator : BaseAnimator
    {
        protected override void ShowFrame(Sprite sprite)
        {
            var spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer != null) { spriteRenderer.sprite = sprite; return; }
            var image = GetComponent<UnityEngine.UI.Image>();
            if (image != null) image.sprite = sprite;
        }
    }
}

/*
 * Runs a timed 0-to-1 animation over duration, shapes the progress with the AnimationCurve and
 * hands the result to each InterpolatorPosition, which moves its object. PlayForward and
 * PlayBackward start from the current time t. Update then advances t by scaled or unscaled delta.
 * At either end t is clamped and applied once, then either wraps for a loop or stops and calls the
 * finish callback. Reset and Finish stop playback and jump to the start or the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AZR
{
    public class InterpolatorCustom : MonoBehaviour
    {
        [SerializeField] private float duration = 0.5f;
        [SerializeField] private AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        [SerializeField] private List<InterpolatorPosition> interpolatorPositionList = new List<InterpolatorPosition>();

        private float t;
        private bool isPlaying;
        private bool isForward = true;
        private bool isLoop;
        private bool isUnscaledTime;
        private Action onFinish;

        private void Awake()
        {
            // If nothing is assigned in the inspector, the InterpolatorPosition components on this
            // same object are used instead.
            if (interpolatorPositionList == null || interpolatorPositionList.Count == 0)
            {
                interpolatorPositionList = new List<InterpolatorPosition>(GetComponents<InterpolatorPosition>());
            }
        }

        public void PlayForward(bool _isLoop = false, bool _isUnscaledTime = false, Action _onFinish = null)
        {
            Play(true, _isLoop, _isUnscaledTime, _onFinish);
        }

        public void PlayBackward(bool _isLoop = false, bool _isUnscaledTime = false, Action _onFinish = null)
        {
            Play(false, _isLoop, _isUnscaledTime, _onFinish);
        }

        public void Reset()
        {
            isPlaying = false;
            t = 0f;
            Apply();
        }

        public void Finish()
        {
            isPlaying = false;
            t = duration;
            Apply();
        }

        private void Play(bool _isForward, bool _isLoop, bool _isUnscaledTime, Action _onFinish)
        {
            isForward = _isForward;
            isLoop = _isLoop;
            isUnscaledTime = _isUnscaledTime;
            onFinish = _onFinish;
            isPlaying = true;
            // Play keeps the current t, so playing forward after Finish ends on the next frame;
            // call Reset or Finish first to start from a chosen end.
            Apply();
        }

        private void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            float _delta = isUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            t += isForward ? _delta : -_delta;

            bool _isEnd = isForward ? t >= duration : t <= 0f;
            if (!_isEnd)
            {
                Apply();
                return;
            }

            // Clamping before Apply makes the last frame land exactly on the end value, e.g. t
            // 0.52 with duration 0.5 applies 0.5.
            t = isForward ? duration : 0f;
            Apply();

            if (isLoop)
            {
                // A loop wraps to the opposite end, so the next frame starts a new pass in the
                // same direction.
                t = isForward ? 0f : duration;
            }
            else
            {
                isPlaying = false;
            }

            if (onFinish != null)
            {
                // The callback is copied and cleared first, so a callback that starts a new play
                // with its own onFinish keeps that new one.
                Action _callback = onFinish;
                if (!isLoop)
                {
                    onFinish = null;
                }
                _callback();
            }
        }

        private void Apply()
        {
            // Progress is t divided by duration, e.g. t 0.25 of 0.5 gives 0.5. A zero duration
            // snaps to 1 going forward and 0 going backward.
            float _normalized = (duration > 0f) ? Mathf.Clamp01(t / duration) : (isForward ? 1f : 0f);
            float _value = curve != null ? curve.Evaluate(_normalized) : _normalized;

            if (interpolatorPositionList == null)
            {
                return;
            }

            for (int i = 0; i < interpolatorPositionList.Count; i++)
            {
                if (interpolatorPositionList[i] != null)
                {
                    interpolatorPositionList[i].Apply(_value);
                }
            }
        }

        public float Duration { get { return duration; } }
    }
}

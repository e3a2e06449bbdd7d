// Stand-in for 2D Toolkit's sprite animator (tk2dSpriteAnimator, tk2dSpriteAnimationClip): it plays named
// clips frame by frame in its Update, shows each frame's sprite on the sprite beside it and calls
// AnimationCompleted when a clip that plays once ends. A clip that its library lacks plays as a blank
// one-frame clip (missing art is blank).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
    public string spriteName = "";
    public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop = 0, Once = 2 }

    public string name = "";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public WrapMode wrapMode = WrapMode.Loop;

    public tk2dSpriteAnimationFrame GetFrame(int frame) => frames[frame];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public List<tk2dSpriteAnimationClip> Library = new List<tk2dSpriteAnimationClip>();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    tk2dSpriteAnimationClip currentClip;
    float clipTime;
    int currentFrame = -1;
    bool playing;

    public bool Playing => playing;

    public void Play()
    {
        var clip = currentClip ?? (Library.Count > 0 ? Library[0] : null);
        if (clip != null) Play(clip);
    }

    public void Play(string name)
    {
        var clip = Library.Find(c => c.name == name);
        if (clip == null)
        {
            clip = new tk2dSpriteAnimationClip { name = name, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once, frames = new[] { new tk2dSpriteAnimationFrame() } };
            Library.Add(clip);
        }
        Play(clip);
    }

    void Play(tk2dSpriteAnimationClip clip)
    {
        currentClip = clip;
        clipTime = 0f;
        currentFrame = -1;
        playing = clip.frames.Length > 0;
        if (playing) SetFrame(0);
    }

    void Update()
    {
        if (!playing) return;
        clipTime += Time.deltaTime;
        int frame = (int)Math.Min(clipTime * currentClip.fps, int.MaxValue - 1);
        int count = currentClip.frames.Length;
        if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
        {
            SetFrame(frame % count);
            return;
        }
        if (frame < count)
        {
            SetFrame(frame);
            return;
        }
        SetFrame(count - 1);
        playing = false;
        AnimationCompleted?.Invoke(this, currentClip);
    }

    void SetFrame(int frame)
    {
        if (frame == currentFrame) return;
        currentFrame = frame;
        string sprite = currentClip.frames[frame].spriteName;
        var target = GetComponent<tk2dBaseSprite>();
        if (target != null && !string.IsNullOrEmpty(sprite)) target.SetSprite(sprite);
    }
}

/*
 * Base for sprite effects: Play starts the animator and hooks Reset as its completion callback,
 * which subclasses override. isActive reports whether the animation is playing.
 */
using UnityEngine;

public class ChemistFX : MonoBehaviour
{
    [SerializeField]
    protected tk2dSpriteAnimator fxAnimator;

    public virtual void Play(Vector3 _position)
    {
        fxAnimator.Play();
        fxAnimator.AnimationCompleted = Reset;
    }

    protected virtual void Reset(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {

    }

    public bool isActive
    {
        get { return fxAnimator.Playing; }
    }
}

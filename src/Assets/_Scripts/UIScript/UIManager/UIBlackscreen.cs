/*
 * Dims the screen with a black sprite that fades up to 0.7 alpha and stays there until Remove
 * clears it. There is no Update here: the owner must call UIBlackscreenUpdate each frame, and it
 * uses unscaled time so it still runs while the game is paused. Call starts the fade and can store
 * a callback that runs once the dim level is reached.
 */
using UnityEngine;

public class UIBlackscreen : MonoBehaviour
{
    public delegate void OnTransitionComplete();

    private enum TransitionState
    {
        NONE,
        FADE_IN,
        FADE_OUT,
    }

    public tk2dSlicedSprite _blackscreen;
    private Color blackscreenColor = new Color();

    private float timeElapsed = 0.0f;

    private TransitionState transitionState = new TransitionState();

    private bool isActive = false;

    public OnTransitionComplete functionToRun;

    private void Awake()
    {
        // Caches the sprite's tint so later alpha changes keep its RGB.
        blackscreenColor = _blackscreen.color;

        Remove();
    }

    public void UIBlackscreenUpdate()
    {
        if (!isActive)
            return;

        timeElapsed += Time.unscaledDeltaTime;

        // Elapsed time is capped at 0.1 s for the easing, so alpha settles by 0.1 s and then holds
        // until the 0.2 s check ends the step.
        float _time = Mathf.Min(timeElapsed, 0.1f);

        switch (transitionState)
        {
            case TransitionState.FADE_IN:
                {
                    blackscreenColor.a = (float)Tweening.CubicEaseOut(_time, 0d, 0.7f, 0.1f);

                    if (timeElapsed >= 0.2f)
                    {
                        timeElapsed = 0f;
                        // Snapping to exactly 0.7 removes any easing remainder. isActive stays
                        // true, so further Call attempts are ignored until Remove.
                        blackscreenColor.a = 0.7f;

                        transitionState = TransitionState.NONE;

                        if (functionToRun != null)
                            functionToRun();
                    }

                    _blackscreen.color = blackscreenColor;
                }
                break;

            case TransitionState.FADE_OUT:
                {
                    blackscreenColor.a = (float)Tweening.CubicEaseIn(_time, 0.7f, -0.7f, 0.1f);

                    if (timeElapsed >= 0.2f)
                    {
                        Remove();
                    }

                    _blackscreen.color = blackscreenColor;
                }
                break;
        }
    }

    public void Call(OnTransitionComplete _func = null)
    {
        if (isActive)
            return;

        // With no new callback, the previously stored one is kept and runs again.
        if (_func != null)
            functionToRun = _func;

        timeElapsed = 0f;

        _blackscreen.color = new Color(0f, 0f, 0f, 0f);

        isActive = true;
        transitionState = TransitionState.FADE_IN;
    }

    public void Remove()
    {
        transitionState = TransitionState.NONE;

        blackscreenColor.a = 0f;
        _blackscreen.color = blackscreenColor;

        timeElapsed = 0f;
        isActive = false;
    }
}

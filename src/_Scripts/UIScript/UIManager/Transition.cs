/*
 * Drives a full-screen black overlay and a loading animation that share one alpha. Call fades in
 * and runs a callback once fully black. It also schedules the fade-out at that same moment and
 * blocks controller input until the fade-out ends. MainMenuLoadingScreen only fades in and leaves
 * the screen black. CallStatic snaps to black, and RemoveStatic fades out using the last stored
 * length and delay. isActive follows the alpha, so a call made while the overlay is visible is
 * handled differently.
 */
using System;
using UnityEngine;

public class Transition : MonoBehaviour
{
    private enum TransitionState
    {
        NONE,
        FADE_IN,
        BLACKSCREEN_DELAY,
        FADE_OUT,
    }

    public delegate void OnTransitionComplete();

    [SerializeField]
    private tk2dSlicedSprite _blackscreen;
    private Color blackscreenColor = new Color();

    [SerializeField]
    private SpriteRenderer loadingAnimation;

    private float timeElapsed = 0.0f;

    private float fadeInLength = 0.0f;
    private float fadeOutLength = 0.0f;
    private float delay = 0.0f;

    private bool dontFadeOut = false;
    private TransitionState transitionState = new TransitionState();

    private bool isActive = false;

    public OnTransitionComplete functionToRun;

    public event Action FunctionToRun;

    public event Action AfterFadeOut;

    private void Awake()
    {
        blackscreenColor = _blackscreen.color;

        // Starts transparent, so isActive begins false.
        SetAlpha(0f);
    }

    public void Call(Action _func = null, float _fadeInLength = 0.15f, float _fadeOutLength = -1f, float _fadeDelay = 0f, bool _withLoadingAnim = true)
    {
        // While the overlay is already visible no new fade starts; the callback runs at once
        // instead.
        if (isActive)
        {
            if (_func != null)
                _func();

            return;
        }

        loadingAnimation.gameObject.SetActive(_withLoadingAnim);

        if (_func != null)
            FunctionToRun = _func;

        delay = _fadeDelay;

        fadeInLength = _fadeInLength;

        // A negative fade-out length means reusing the fade-in length; with the defaults, both are
        // 0.15 s.
        if (_fadeOutLength < 0)
            fadeOutLength = fadeInLength;
        else
            fadeOutLength = _fadeOutLength;

        ControllerManager.CONTROL_ACTIVE = false;

        LeanTween.value(0, 1, fadeInLength)
            .setOnUpdate(
            (float _a) =>
            {
                SetAlpha(_a);
            })
            .setOnComplete(
            () =>
            {
                if (_func != null)
                    _func();
            });

        // Both tweens start now, and the fade-out is delayed by the larger of delay and
        // fadeInLength so it never overlaps the fade-in. Example: a 0.15 s fade-in with a 0.5 s
        // delay gives 0.35 s of full black before a 0.15 s fade-out; with delay 0, the fade-out
        // starts right at 0.15 s.
        LeanTween.value(1, 0, fadeOutLength)
            .setDelay(Mathf.Max(delay, fadeInLength))
            .setOnUpdate(
            (float _a) =>
            {
                SetAlpha(_a);
            })
            .setOnComplete(
            () =>
            {
                SetAlpha(0f);

                ControllerManager.CONTROL_ACTIVE = true;

                // AfterFadeOut handlers run once and are then cleared.
                if (AfterFadeOut != null)
                {
                    AfterFadeOut();
                    AfterFadeOut = null;
                }
            });
    }

    /// <summary>
    /// Fades to black over 0.2 s and runs functionToRun when done. There is no fade-out here, and
    /// controls stay off until RemoveStatic fades the screen back.
    /// </summary>
    public void MainMenuLoadingScreen(OnTransitionComplete _func = null)
    {
        if (isActive)
            return;

        if (_func != null)
            functionToRun = _func;

        timeElapsed = 0f;

        fadeInLength = 0.2f;
        fadeOutLength = 0.2f;

        _blackscreen.color = new Color(0f, 0f, 0f, 0f);

        isActive = true;
        transitionState = TransitionState.FADE_IN;

        dontFadeOut = false;

        LeanTween.value(0, 1, fadeInLength)
            .setOnUpdate(
            (float _a) =>
            {
                SetAlpha(_a);
            })
            .setOnComplete(
            () =>
            {
                if (functionToRun != null)
                    functionToRun();
            });

        ControllerManager.CONTROL_ACTIVE = false;
    }

    /// <summary>
    /// Snaps to full black with controls off and no tween; pair it with RemoveStatic.
    /// </summary>
    public void CallStatic()
    {
        SetAlpha(1f);

        ControllerManager.CONTROL_ACTIVE = false;
    }

    public void RemoveStatic()
    {
        // Uses fadeOutLength and delay from the last Call or MainMenuLoadingScreen; before either
        // has run, both are 0.
        isActive = true;

        LeanTween.value(1, 0, fadeOutLength)
            .setDelay(delay)
            .setOnUpdate(
            (float _a) =>
            {
                SetAlpha(_a);
            })
            .setOnComplete(
            () =>
            {
                SetAlpha(0f);

                ControllerManager.CONTROL_ACTIVE = true;

                // Unlike Call, this does not clear the handlers, so they stay attached for later
                // fades.
                if (AfterFadeOut != null)
                {
                    AfterFadeOut();
                }
            });
    }

    private void SetAlpha(float _a)
    {
        Color _modifyColor = _blackscreen.color;
        _modifyColor.a = _a;
        
        Color _animationColor = loadingAnimation.color;
        _animationColor.a = _a;
        
        _blackscreen.color = _modifyColor;
        loadingAnimation.color = _animationColor;

        // Any visible alpha marks the overlay active; only full transparency lets a new Call start
        // a fade.
        if (_a > 0f)
            isActive = true;

        if (_a <= 0f)
            isActive = false;
    }
}

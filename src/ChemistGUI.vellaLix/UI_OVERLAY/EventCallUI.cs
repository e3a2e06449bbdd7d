/*
 * Runs a full-screen black fade as a state machine ticked in Update on unscaled time, so it keeps
 * running while Time.timeScale is 0. FadeInTransition or Call start it by setting isActive.
 * FadeOutTransition and BlackScreenTransition only switch the state, so they take effect only
 * while a transition is active. Each phase fires its multicast callbacks when its timer runs out,
 * and Remove clears every callback and resets the screen to transparent.
 */
using UnityEngine;

public class EventTransition : MonoBehaviour
{
    public delegate void OnFadeInComplete();
    public delegate void OnBlackScreenComplete();
    public delegate void OnFadeOutComplete();

    enum TransitionState
    {
        NONE,
        FADE_IN,
        BLACKSCREEN_DELAY,
        FADE_OUT
    }

    public tk2dSlicedSprite blackscreen;
    public bool showDebug = false;

    /// <summary>
    /// Working copy of the sprite color. Phases change its alpha and write it back to the sprite.
    /// </summary>
    Color blackscreenColor;

    bool isActive = false;
    /// <summary>
    /// Seconds spent in the current phase, reset when a phase starts or when its callback fires.
    /// </summary>
    float timeElapsed;

    float fadeInLength;
    float fadeOutLength;
    float delay;

    public OnFadeOutComplete OnFadeOut;
    public OnBlackScreenComplete OnBlackScreen;
    public OnFadeInComplete OnFadeIn;


    TransitionState transitionState;

    void Awake()
    {
        blackscreenColor = blackscreen.color;
        // Keeps the sprite's tint from the scene. Remove(false) then hides the sprite and, because
        // _resetControl is false, also calls ControllerManager.RETURN_TO_PREVIOUS_CONTROL.
        Remove(false);
    }

    public void Update()
    {
        if (!isActive)
            return;

        timeElapsed += Time.unscaledDeltaTime;

        // Clamping to the phase length keeps the easing at its end value once time runs past it.
        // With fadeInLength 0.15 and 0.2 s elapsed, t is 0.15 and alpha is 1.
        float t = Mathf.Min(timeElapsed, fadeInLength);
        float tt = Mathf.Min(timeElapsed, fadeOutLength);

        switch (transitionState)
        {
            case TransitionState.FADE_IN:
                blackscreenColor.a = (float)Tweening.CubicEaseOut(t, 0, 1, fadeInLength);

                // After the callbacks run, the timer resets but the state stays FADE_IN. Moving on
                // needs BlackScreenTransition or FadeOutTransition to change transitionState.
                // Callbacks stay registered until Remove clears them.
                if(timeElapsed >= fadeInLength)
                {
                    if(OnFadeIn != null)
                    {
                        OnFadeIn();

                        if(showDebug)
                        {
                            Debug.Log("TRANSITION EVENT : EXECUTE " + OnFadeIn.GetInvocationList().Length + " FADE IN CALLBACK");
                        }
                    }

                    timeElapsed = 0;
                    blackscreenColor.a = 1;
                }

                blackscreen.color = blackscreenColor;
                break;

            case TransitionState.BLACKSCREEN_DELAY:
                // A delay of 0 or less never fires the black-screen callbacks. This phase leaves
                // the sprite color untouched.
                if(delay > 0 && timeElapsed >= delay)
                {
                    if (OnBlackScreen != null)
                    {
                        OnBlackScreen();

                        if (showDebug)
                        {
                            Debug.Log("TRANSITION EVENT : EXECUTE " + OnBlackScreen.GetInvocationList().Length + " BLACK SCREEN CALLBACK");
                        }
                    }

                    timeElapsed = 0;
                }
                break;

            case TransitionState.FADE_OUT:
                blackscreenColor.a = (float)Tweening.CubicEaseIn(tt, 1, -1, fadeOutLength);

                if(timeElapsed >= fadeOutLength)
                {
                    if(OnFadeOut != null)
                    {
                        OnFadeOut();

                        if (showDebug)
                        {
                            Debug.Log("TRANSITION EVENT : EXECUTE " + OnFadeOut.GetInvocationList().Length + " FADE OUT CALLBACK");
                        }
                    }

                    // Remove() with its default true clears the callbacks and hides the screen
                    // without calling ControllerManager.
                    Remove();
                }

                blackscreen.color = blackscreenColor;
                break;
        }
    }

    /// <summary>
    /// Sets alpha to 1 so the fade starts from full black. It does not set isActive.
    /// </summary>
    public void FadeOutTransition(float _fadeOutLength = 0.15f, OnFadeOutComplete fadeOutFunc = null)
    {
        if (showDebug)
            Debug.Log("TRANSITION EVENT : FORCE FADE OUT TRANSITION");

        if (fadeOutFunc != null)
        {
            OnFadeOut += fadeOutFunc;

            if (showDebug)
                Debug.Log("TRANSITION EVENT : REGISTER FADE OUT CALLBACK");
        }

        timeElapsed = 0;
        fadeOutLength = _fadeOutLength;
        blackscreenColor.a = 1;

        transitionState = TransitionState.FADE_OUT;
    }

    public void FadeInTransition(float _fadeInLength = 0.15f, OnFadeInComplete fadeInFunc = null)
    {
        if (showDebug)
            Debug.Log("TRANSITION EVENT : FORCE FADE IN TRANSITION");

        if (fadeInFunc != null)
        {
            OnFadeIn += fadeInFunc;

            if (showDebug)
                Debug.Log("TRANSITION EVENT : REGISTER FADE IN CALLBACK");
        }

        timeElapsed = 0;
        fadeInLength = _fadeInLength;
        // Writes transparent black straight to the sprite. blackscreenColor keeps its own tint for
        // the easing.
        blackscreen.color = new Color(0, 0, 0, 0);

        isActive = true;

        transitionState = TransitionState.FADE_IN;
    }

    public void BlackScreenTransition(float _delay = 1.0f, OnBlackScreenComplete blackScreenFunc = null)
    {
        if (showDebug)
            Debug.Log("TRANSITION EVENT : FORCE BLACKSCREEN TRANSITION");

        if (blackScreenFunc != null)
        {
            OnBlackScreen += blackScreenFunc;

            if (showDebug)
                Debug.Log("TRANSITION EVENT : REGISTER BLACKSCREEN CALLBACK");
        }

        timeElapsed = 0;
        delay = _delay;
        // The sprite is set to transparent black and isActive is left as is, so the delay only
        // counts while a transition is already running.
        blackscreen.color = new Color(0, 0, 0, 0);

        transitionState = TransitionState.BLACKSCREEN_DELAY;
    }

    public void Call(float _fadeInLength = 0.15f, float _fadeOutLength = 0.15f, float _fadeDelay = 1.0f, OnFadeInComplete fadeInFunc = null, OnBlackScreenComplete blackFunc = null, OnFadeOutComplete fadeOutFunc = null)
    {
        // A second Call while active keeps the running phase and its timings, and only adds its
        // callbacks.
        if (!isActive)
        {
            if (showDebug)
                Debug.Log("TRANSITION EVENT : EXECUTE TRANSITION FROM START");

            timeElapsed = 0;
            delay = _fadeDelay;
            fadeInLength = _fadeInLength;
            fadeOutLength = _fadeOutLength;
            blackscreen.color = new Color(0, 0, 0, 0);

            transitionState = TransitionState.FADE_IN;
            isActive = true;
        }
        else
        {
            if (showDebug)
                Debug.Log("TRANSITION EVENT : STILL ACTIVE");
        }

        if (fadeInFunc != null)
        {
            OnFadeIn += fadeInFunc;

            if (showDebug)
                Debug.Log("TRANSITION EVENT : REGISTER FADE IN CALLBACK");
        }

        if (blackFunc != null)
        {
            OnBlackScreen += blackFunc;

            if (showDebug)
                Debug.Log("TRANSITION EVENT : REGISTER BLACK SCREEN CALLBACK");
        }

        if (fadeOutFunc != null)
        {
            OnFadeOut += fadeOutFunc;

            if (showDebug)
                Debug.Log("TRANSITION EVENT : REGISTER FADE OUT CALLBACK");
        }
    }

    public void Remove(bool _resetControl = true)
    {
        OnFadeIn = null;
        OnBlackScreen = null;
        OnFadeOut = null;

        transitionState = TransitionState.NONE;
        blackscreenColor.a = 0;
        blackscreen.color = blackscreenColor;
        timeElapsed = 0;
        isActive = false;

        // Only a false _resetControl returns control through ControllerManager, as Awake does. The
        // default true skips it.
        if(!_resetControl)
            ControllerManager.RETURN_TO_PREVIOUS_CONTROL();
    }
}

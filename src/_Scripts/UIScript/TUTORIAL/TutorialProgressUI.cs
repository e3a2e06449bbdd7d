/*
 * Animates a tutorial-objective banner: Set slides it down into view with localised text. Complete
 * then flashes a tick box, waits, slides the banner back up and raises OnTutorialProgressComplete.
 * Update drives a small state machine on unscaled time, so it keeps moving while the game is
 * paused, and each state change resets timeElapsed. stateLength is set only by Set, to 0.2 s, and
 * is reused for the slide out, so Set must run before Complete.
 */
using System;
using UnityEngine;
using TMPro;

public class TutorialProgressUI : MonoBehaviour
{
    private enum TutorialProgressUIState
    {
        NONE,
        MOVE_IN,
        MOVE_OUT,
        COMPLETE,
        COMPLETE_DELAY
    }

    private TutorialProgressUIState animationState = TutorialProgressUIState.NONE;

    private float timeElapsed = 0.0f;
    private float stateLength = 0.0f;

    private Vector3 modifyPos = new Vector3();
    private Color modifyColor = new Color();

    [SerializeField]
    private TextMeshProUGUI tutorialText = null;
    [SerializeField]
    private tk2dSprite checklistIcon = null;
    [SerializeField]
    private tk2dSpriteAnimator tickBoxAnimator = null;

    public EventHandler OnTutorialProgressComplete;

    private void Update()
    {
        // Time keeps accruing in NONE; every state entry resets it to 0 before use.
        timeElapsed += Time.unscaledDeltaTime;

        float _time = Mathf.Min(timeElapsed, stateLength);

        switch (animationState)
        {
            case TutorialProgressUIState.MOVE_IN:
                {
                    // y starts at 265 and changes by -100, reaching 165 when the time reaches
                    // stateLength.
                    modifyPos.y = (float)Tweening.CubicEaseIn(_time, 265d, -100d, stateLength);

                    if (timeElapsed >= stateLength)
                    {
                        timeElapsed = 0f;

                        animationState = TutorialProgressUIState.NONE;
                    }

                    transform.position = modifyPos;
                }
                break;

            case TutorialProgressUIState.MOVE_OUT:
                {
                    // The slide out always starts from y 165, wherever the banner was left, and
                    // ends at 265.
                    modifyPos.y = (float)Tweening.CubicEaseIn(_time, 165d, 100d, stateLength);

                    if (timeElapsed >= stateLength)
                    {
                        timeElapsed = 0f;
                        animationState = TutorialProgressUIState.NONE;

                        if (OnTutorialProgressComplete != null)
                            OnTutorialProgressComplete(this, EventArgs.Empty);
                    }

                    transform.position = modifyPos;
                }
                break;


            case TutorialProgressUIState.COMPLETE_DELAY:

                // Gives the tick-box blink 0.35 s on screen before the banner leaves.
                if (timeElapsed >= 0.35f)
                {
                    timeElapsed = 0f;
                    animationState = TutorialProgressUIState.MOVE_OUT;

                    tickBoxAnimator.gameObject.SetActive(false);
                }

                break;
        }
    }

    public void Set(string _tutorialText)
    {
        string _modifyText = FungsiJagat.GetLocalizeText("Tutorial/" + _tutorialText);

        tutorialText.text = _modifyText;

        // A fixed world position; the x and z of modifyPos come from here and stay the same
        // through both slides.
        transform.position = new Vector3(0f, 265f, -1f);
        modifyPos = transform.position;

        // Only Complete shows the checklist icon.
        checklistIcon.gameObject.SetActive(false);

        timeElapsed = 0f;
        stateLength = 0.2f;
        animationState = TutorialProgressUIState.MOVE_IN;
    }

    public void Complete()
    {
        tickBoxAnimator.gameObject.SetActive(true);
        tickBoxAnimator.Play("TICK_BOX_BLINK");

        checklistIcon.gameObject.SetActive(true);

        timeElapsed = 0f;
        animationState = TutorialProgressUIState.COMPLETE_DELAY;

        Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_NotificationSlide);
    }

    #region ----- GET SET -----

    public bool isAnimating
    {
        get
        {
            // True in every state except NONE, including the delay before the slide out.
            return animationState != TutorialProgressUIState.NONE;
        }
    }

    #endregion
}

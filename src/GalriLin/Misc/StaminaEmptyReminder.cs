/*
 * Shows a stamina icon for stateLength seconds of scaled time, then hides it. It has no Update of
 * its own, so its owner must call StaminaReminderUpdate each frame. Only the SHOW state acts.
 */
using UnityEngine;

public class StaminaEmptyReminder : MonoBehaviour
{
    enum StaminaReminderState
    {
        NONE,
        SHOW,
        DELAY,
        HIDE
    }

    StaminaReminderState animationState;

    [SerializeField] GameObject staminaIcon = default;

    float timeElapsed;

    [SerializeField] float stateLength = 0;

    public void Call()
    {
        // Resetting the timer means a repeat Call gives a full stateLength again.
        timeElapsed = 0;
        staminaIcon.SetActive(true);

        animationState = StaminaReminderState.SHOW;
    }

    public void Hide()
    {
        animationState = StaminaReminderState.NONE;

        staminaIcon.SetActive(false);
    }


    public void StaminaReminderUpdate()
    {
        timeElapsed += Time.deltaTime;

        switch (animationState)
        {
            case StaminaReminderState.SHOW:
                if (timeElapsed >= stateLength)
                {
                    Hide();
                }
                break;
        }
    }
}

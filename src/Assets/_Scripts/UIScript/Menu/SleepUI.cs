/*
 * Runs the end-of-day sleep flow: a confirmation layout, then a 0.5 s fade to black, then a
 * next-day layout. When that layout completes, the screen fades back over 0.2 s, the game HUD
 * returns and this UI is removed. InitChemistCustomUI must run first because it caches both
 * layouts and hooks the next-day completion callback. sleepUIState mirrors the active layout, so
 * the button handlers act only at the confirmation step. The event and pass-out entry points reuse
 * the same Sleep path.
 */
using UnityEngine;

public class SleepUI : ChemistCustomUI
{
    private enum SleepUIState
    {
        SLEEP_CONFIRMATION,
        NEXT_DAY,
    }

    /// <summary>
    /// The enum values double as layout IDs: 0 is the confirmation layout and 1 the next-day
    /// layout, and ChangeLayout casts the ID straight back into this field.
    /// </summary>
    private SleepUIState sleepUIState = new SleepUIState();

    private ChemistButtonLayoutData sleepConfirmationLayout;
    private ReportLayout npcHealthReportLayout;
    private NextDayInfo nextDayInfo;

    [SerializeField]
    private tk2dBaseSprite blackscreen;

    [SerializeField]
    private AudioEnum.SFXID sleepSFX = new AudioEnum.SFXID();

    #region ----- SLEEP -----

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        SetSleepConfirmationLayout();

        SetNextDayInfo();
    }

    public override void Call(bool _pause = true)
    {
        // Always passes true, whatever _pause holds.
        base.Call(true);

        ChangeLayout(0);
        sleepConfirmationLayout.gameObject.SetActive(true);

        sleepUIState = SleepUIState.SLEEP_CONFIRMATION;

        EnableControl();

        UIManager.CHEMIST_LEGEND.Hide();
    }


    /// <summary>
    /// Entered from an event, this path makes the screen fully black at once and sets the clock to
    /// 22 before the sleep sequence starts, with no confirmation step.
    /// </summary>
    public void CallFromEvent()
    {
        base.Call(true);
        Color _blackColor = blackscreen.color;
        _blackColor.a = 1f;
        blackscreen.color = _blackColor;

        HideLayout(-1);

        TimeManager.SET_TIME(22f);

        Sleep();

        Chemist_SFX.PLAY_SFX_UI(sleepSFX);
    }

    /// <summary>
    /// Skips confirmation: Call opens the UI, then Sleep(true) starts at once so NextDayInfo is
    /// told the player passed out.
    /// </summary>
    public void PassedOut()
    {
        Call();

        Sleep(true);
    }

    /// <summary>
    /// Shows only a full black screen with every layout hidden; this method starts neither the
    /// sleep sequence nor the next-day info.
    /// </summary>
    public void SkipFromEvent()
    {
        gameObject.SetActive(true);

        transform.localPosition = new Vector3(0f, 0f, 10f);

        Color _blackColor = blackscreen.color;
        _blackColor.a = 1f;
        blackscreen.color = _blackColor;

        HideLayout(-1);
    }

    private void SetSleepConfirmationLayout()
    {
        sleepConfirmationLayout = GetLayoutByID((int)SleepUIState.SLEEP_CONFIRMATION);
    }

    private void Sleep(bool _passedOut = false)
    {
        // The state changes first, so further X presses fall through OnXButtonPress and the fade
        // cannot be started twice.
        sleepUIState = SleepUIState.NEXT_DAY;

        HideLayout((int)SleepUIState.SLEEP_CONFIRMATION);

        // Black screen alpha goes from 0 to 1 over 0.5 s; only once it is fully black does the
        // next-day layout appear and receive the pass-out flag.
        LeanTween.value(gameObject, 0f, 1f, 0.5f)
            .setOnUpdate(
            (float _value) =>
            {
                Color _blackColor = blackscreen.color;
                _blackColor.a = _value;
                blackscreen.color = _blackColor;
            })
            .setOnComplete(
            () =>
            {
                ChangeLayout((int)SleepUIState.NEXT_DAY);
                ShowLayout((int)SleepUIState.NEXT_DAY);

                nextDayInfo.Call(_passedOut);
            });
    }

    private void SetNextDayInfo()
    {
        // The next-day layout must be a NextDayInfo or this cast throws; it stays hidden until
        // Sleep finishes its fade.
        nextDayInfo = (NextDayInfo)GetLayoutByID((int)SleepUIState.NEXT_DAY);
        HideLayout((int)SleepUIState.NEXT_DAY);

        // Plain assignment, so this UI replaces any earlier handler.
        nextDayInfo.OnNextDayInfoComplete = ContinueToNextDay;
    }

    private void ContinueToNextDay(object s, System.EventArgs e)
    {
        // Reverse fade from 1 to 0 over 0.2 s; the HUD returns and the UI is removed only after
        // the screen is clear.
        LeanTween.value(gameObject, 1f, 0f, 0.2f)
            .setOnUpdate(
            (float _value) =>
            {
                Color _blackColor = blackscreen.color;
                _blackColor.a = _value;
                blackscreen.color = _blackColor;
            })
            .setOnComplete(
            () =>
            {
                UIManager.GAME_HUD.Show();

                Remove();
            });
    }

    #endregion

    public override void OnXButtonPress()
    {
        switch (sleepUIState)
        {
            case SleepUIState.SLEEP_CONFIRMATION:
                Sleep();
                Chemist_SFX.PLAY_SFX_UI(sleepSFX);
                break;
        }
    }

    public override void OnCircleButtonPress()
    {
        switch (sleepUIState)
        {
            case SleepUIState.SLEEP_CONFIRMATION:
                // Cancelling is allowed only at the confirmation step; in NEXT_DAY the press is
                // swallowed.
                base.OnCircleButtonPress();
                break;
            case SleepUIState.NEXT_DAY:
                break;
        }
    }

    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);

        // Keeps the state in step with every layout change, relying on the enum order matching the
        // layout IDs.
        sleepUIState = (SleepUIState)_id;
    }
}

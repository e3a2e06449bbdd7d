/*
 * A town-area button that can flash its area sprite as a warning and then notify listeners through
 * WarningComplete about one second later. The flashing and the notification run on two independent
 * tweens started at the same moment.
 */
using System;
using UnityEngine;

public class TownAreaButton : ChemistCustomButton
{
    [SerializeField]
    private TownEnum.TownAreaID townAreaID = new TownEnum.TownAreaID();
    [SerializeField]
    private tk2dBaseSprite townAreaSprite;

    public EventHandler WarningComplete;

    public void BlinkRed()
    {
        bool _blink = false;

        // After a 0.2 s delay, a 0.1 s ping-pong tween fires its complete callback on every
        // repeat, and each call toggles the sprite on or off using the captured _blink flag.
        LeanTween.value(0f, 1f, 0.1f)
            .setDelay(0.2f)
            .setLoopPingPong(4)
            .setOnCompleteOnRepeat(true)
            .setOnComplete(
                () =>
                {
                    if (!_blink)
                    {
                        townAreaSprite.gameObject.SetActive(false);
                        _blink = true;
                    }
                    else
                    {
                        townAreaSprite.gameObject.SetActive(true);
                        _blink = false;
                    }
                });

        // A separate one-second timer raises WarningComplete when it ends, independent of where
        // the blinking stands.
        LeanTween.value(0f, 1f, 1f)
            .setOnComplete(
                () =>
                {
                    WarningComplete.Invoke(this, EventArgs.Empty);
                });
    }

    #region ----- GET SET -----

    public TownEnum.TownAreaID GetTownAreaID
    {
        get
        {
            return townAreaID;
        }
    }

    public bool GetNotificationState
    {
        get
        {
            // Reports false in every case.
            return false;
        }
    }

    #endregion
}

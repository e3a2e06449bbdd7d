/*
 * Plays the sleep transition panel: it shows the current time, animates the day label and weather
 * ring to the next morning, then calls TimeManager.StartANewDay. Call picks the normal or
 * passed-out sequence. Each sequence has a daytime branch, which slides and fades the day label to
 * swap in the next day's name, and a late-night branch, which swaps only the time. Every branch
 * ends by raising OnNextDayInfoComplete, starting the new day and hiding the panel, so
 * OnNextDayInfoComplete needs a subscriber before Call.
 */
using System;
using UnityEngine;
using TMPro;

public class NextDayInfo : ChemistButtonLayoutData
{
    [SerializeField] private GameObject weatherRing = default;
    [SerializeField] private GameObject weatherRainIcon = default;

    [SerializeField] private GameObject dayCanvas = default;
    [SerializeField] private GameObject oversleptCanvas = default;

    [SerializeField] private TextMeshProUGUI timeText = default;
    [SerializeField] private TextMeshProUGUI dayText = default;

    private string currentTimeString = default;
    private string wakeUpTimeString = default;

    public EventHandler OnNextDayInfoComplete = default;

    /// <summary>
    /// Resting and raised local positions for dayCanvas; the hidden position is 6.5 units higher,
    /// so the label slides up while it fades out and back down as it fades in.
    /// </summary>
    private readonly Vector3 DAY_DEFAULT_POS = new Vector3 (-49.5f, 6.5f, 0f); 
    private readonly Vector3 DAY_HIDE_POS = new Vector3(-49.5f, 13f, 0f);

    public void  Call(bool _passedOut)
    {
        gameObject.SetActive(true);
        oversleptCanvas.SetActive(false);
        timeText.text = TimeManager.GET_TIME_STRING;

        if (!_passedOut)
        {
			SleepingTime();
		}
		else
		{
			PassedOutTime();
		}

		// The ring is set to 270 degrees at once; the sequences rotate it to 0 only after their
		// first 1 s wait, so this starting angle is what shows first.
		weatherRing.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
	}

    private void SleepingTime()
    {
        // c is a copy of the label colour; the alpha tweens change its alpha and write it back
        // each frame, keeping the RGB unchanged.
        Color c = dayText.color;

        // The next day's name is read now, before StartANewDay runs at the end, and applied
        // mid-animation.
        string nextDay = TimeManager.GET_NEXT_DAY_STRING;

        dayText.text = TimeManager.GET_DAY_STRING;

        timeText.text = TimeManager.GET_TIME_STRING;

        // Daytime timeline from Call: 1.0 s wait, slide up and fade out until 1.2 s, then the ring
        // turns and the texts swap while the label slides back and fades in until 1.4 s, then 1 s
        // more, finishing at about 2.4 s.
        if (!TimeManager.IS_LATE_NIGHT)
        {
            LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
            {
                LeanTween.moveLocal(dayCanvas, DAY_HIDE_POS, 0.2f);
                LeanTween.value(1f, 0f, 0.2f).setOnUpdate((float _a) =>
                {
                    c.a = _a;
                    dayText.color = c;
                })
                .setOnComplete(() =>
                {
                    LeanTween.rotateZ(weatherRing, 0f, 0.4f);

                    dayText.text = nextDay;
                    timeText.text = TimeManager.GET_NORMAL_WAKE_UP_TIME_STRING;
                });

                LeanTween.moveLocal(dayCanvas, DAY_DEFAULT_POS, 0.2f).setDelay(0.2f);
                LeanTween.value(0f, 1f, 0.2f).setDelay(0.2f).setOnUpdate((float _a) =>
                {
                    c.a = _a;
                    dayText.color = c;
                })
                .setOnComplete(() =>
                {
                    LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
                    {
                        // Listeners are notified before the new day starts and before the panel is
                        // deactivated.
                        OnNextDayInfoComplete.Invoke(this, System.EventArgs.Empty);

                        TimeManager.StartANewDay(false, false);

                        gameObject.SetActive(false);
                    });
                });
            });
        }

        // Late night keeps the day label in place and swaps only the wake-up time: the swap
        // happens at 1.5 s and completion at 2.5 s, since the second tween waits 0.5 s and then
        // runs for 1 s.
        if (TimeManager.IS_LATE_NIGHT)
        {
            LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
            {
                LeanTween.value(1f, 0f, 0.5f).setOnComplete(() =>
                {

                    LeanTween.rotateZ(weatherRing, 0f, 0.4f);
                    timeText.text = TimeManager.GET_NORMAL_WAKE_UP_TIME_STRING;
                });

                LeanTween.value(0f, 1f, 1f).setDelay(0.5f).setOnComplete(() =>
                {
                    OnNextDayInfoComplete.Invoke(this, System.EventArgs.Empty);

                    TimeManager.StartANewDay(false, false);

                    gameObject.SetActive(false);
                });
            });
        }
    }

    /// <summary>
    /// Same timelines as SleepingTime, but with the late wake-up time, an overslept banner 0.2 s
    /// after the label settles, and a further 2 s hold before StartANewDay(true, false); the
    /// daytime branch ends near 3.6 s and the late-night one near 4.7 s.
    /// </summary>
    private void PassedOutTime()
    {
        Color c = dayText.color;

        string nextDay = TimeManager.GET_NEXT_DAY_STRING;

        dayText.text = TimeManager.GET_DAY_STRING;

        timeText.text = TimeManager.GET_TIME_STRING;

        if (!TimeManager.IS_LATE_NIGHT)
        {
            LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
            {
                LeanTween.moveLocal(dayCanvas, DAY_HIDE_POS, 0.2f);
                LeanTween.value(1f, 0f, 0.2f).setOnUpdate((float _a) =>
                {
                    c.a = _a;
                    dayText.color = c;
                })
                .setOnComplete(() =>
                {
                    LeanTween.rotateZ(weatherRing, 0f, 0.4f);

                    dayText.text = nextDay;
                    timeText.text = TimeManager.GET_LATE_WAKE_UP_TIME_STRING;
                });

                LeanTween.moveLocal(dayCanvas, DAY_DEFAULT_POS, 0.2f).setDelay(0.2f);

                LeanTween.value(0f, 1f, 0.2f).setDelay(0.2f).setOnUpdate((float _a) =>
                {
                    c.a = _a;
                    dayText.color = c;
                })
                .setOnComplete(() =>
                {
                    LeanTween.value(0f, 1f, 0.2f).setOnComplete(() =>
                    {
                        oversleptCanvas.SetActive(true);

                        LeanTween.value(0f, 1f, 2f).setOnComplete(() =>
                        {
                            OnNextDayInfoComplete.Invoke(this, System.EventArgs.Empty);

                            TimeManager.StartANewDay(true, false);

                            gameObject.SetActive(false);
                        });
                    });
                });
            });
        }

        if (TimeManager.IS_LATE_NIGHT)
        {
            LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
            {
                LeanTween.value(1f, 0f, 0.5f).setOnComplete(() =>
                {

                    LeanTween.rotateZ(weatherRing, 0f, 0.4f);
                    timeText.text = TimeManager.GET_LATE_WAKE_UP_TIME_STRING;
                });

                LeanTween.value(0f, 1f, 1f).setDelay(0.5f).setOnComplete(() =>
                {
                    LeanTween.value(0f, 1f, 0.2f).setOnComplete(() =>
                    {
                        oversleptCanvas.SetActive(true);

                        LeanTween.value(0f, 1f, 2f).setOnComplete(() =>
                        {
                            OnNextDayInfoComplete.Invoke(this, System.EventArgs.Empty);

                            TimeManager.StartANewDay(true, false);

                            gameObject.SetActive(false);
                        });
                    });
                });
            });
        }
    }
}

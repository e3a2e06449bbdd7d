/*
 * Keeps the clock text, the day label and a rotating day-phase ring in step with TimeManager by
 * subscribing to its static events in Awake. Minute ticks and time skips refresh the clock. The
 * day label refreshes at day start or whenever the hour reads 0 or less. Day-state changes spin
 * the ring over 3 s to one of four quarter-turn angles.
 */
using System;
using UnityEngine;
using TMPro;

public class TimeUI : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI dateText = null;
    [SerializeField]
    private TextMeshProUGUI timerText = null;

    [SerializeField]
    private GameObject weatherRing = null;
    [SerializeField]
    private GameObject weatherRainSprite = null;

    private void Awake()
    {
        TimeManager.OnDayStart += OnDayStart;

        TimeManager.OnSkipTime += UpdateTimer;
        TimeManager.OnMinuteElapsed += UpdateTimer;

        TimeManager.OnDayStateChange += SpinWeatherIcon;
    }

    private void UpdateTimer(object sender, EventArgs e)
    {
        timerText.text = TimeManager.GET_TIME_STRING;

        // Catches the rollover past midnight so the day label changes without waiting for a
        // day-start event.
        if (TimeManager.GET_TIME_IN_HOUR <= 0)
        {
            SetDate();
        }
    }

    private void OnDayStart(object sender, EventArgs e)
    {
        timerText.text = TimeManager.GET_TIME_STRING;
        SetDate();
    }

    public void SetDate()
    {
        TimeEnum.DayID _day = TimeManager.GET_DAY_ID;

        // The key is "UI/UI_" followed by the DayID name, so each DayID needs a matching
        // localisation entry.
        dateText.text = FungsiJagat.GetLocalizeText("UI/UI_" + _day.ToString());
    }

    public void SpinWeatherIcon(object s, EventArgs e)
    {
        // The new day state arrives as the event sender, not in the EventArgs; a sender of any
        // other type makes this cast throw.
        TimeEnum.DayState _state = (TimeEnum.DayState)s;

        float _rotateEuler = 0f;

        const float _length = 3f;

        // Morning maps to 0°, late morning and afternoon to 90°, the evening states to 180° and
        // the night states to 270°; any state not listed keeps 0°.
        switch (_state)
        {
            case TimeEnum.DayState.MORNING:
                _rotateEuler = 0f;
                break;
            case TimeEnum.DayState.LATEMORNING:
            case TimeEnum.DayState.AFTERNOON:
                _rotateEuler = 90f;
                break;
            case TimeEnum.DayState.EVENING:
            case TimeEnum.DayState.EVENING_2:
            case TimeEnum.DayState.EVENING_3:
                _rotateEuler = 180f;
                break;
            case TimeEnum.DayState.NIGHT:
            case TimeEnum.DayState.MIDNIGHT:
            case TimeEnum.DayState.NIGHT_2:
            case TimeEnum.DayState.NIGHT_3:
                _rotateEuler = 270f;
                break;
        }

        // Tweens the Z rotation over 3 s to this absolute angle.
        LeanTween.rotateZ(weatherRing, _rotateEuler, _length);
    }

    /// <summary>
    /// Repeats the SetDate lookup so the label picks up the new language.
    /// </summary>
    public void OnLanguageChange()
    {
        TimeEnum.DayID _day = TimeManager.GET_DAY_ID;

        dateText.text = FungsiJagat.GetLocalizeText("UI/UI_" + _day.ToString());
    }
}

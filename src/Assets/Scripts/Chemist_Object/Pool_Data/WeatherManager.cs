/*
 * Static weather controller that works through a scene WeatherManagerHelper. INIT stores the
 * helper, records each emitter's configured emission rate and hooks TimeManager's day start. On
 * each new day not coming from a load, there is a 30 percent chance of a random non-NORMAL
 * weather; otherwise the weather is NORMAL. Setting WEATHER_STATE or changing region refreshes
 * which regional particle emitters run. The ambient light is the weather tint scaled by a
 * day-phase brightness. Methods that touch the helper return early until INIT has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class WeatherManager
{
    private const float LIGHT_TRANSITION_TIME = 2f;
    private const float WEATHER_CHANGE_CHANCE = 0.3f;

    private static WeatherManagerHelper helper;
    private static TimeEnum.WeatherState weatherState = TimeEnum.WeatherState.NORMAL;
    private static TimeEnum.DayState currentDayState = TimeEnum.DayState.MORNING;
    private static GlobalEnum.MapRegion currentRegion = GlobalEnum.MapRegion.CITY;

    public static void INIT(WeatherManagerHelper _helper)
    {
        helper = _helper;

        // Stores the emission rate set in the Inspector before anything zeroes it, so
        // SetRegionEmitter can restore it when weather starts.
        for (int i = 0; i < helper.weatherEmitterList.Count; i++)
        {
            WeatherEmitter _emitter = helper.weatherEmitterList[i];
            if (_emitter.weatherParticle != null)
                _emitter.rateOver = _emitter.weatherParticle.emission.rateOverTime.constant;
        }

        // Removing the handler first keeps a repeated INIT from subscribing it twice.
        TimeManager.OnDayBeforeStart -= OnDayBeforeStart;
        TimeManager.OnDayBeforeStart += OnDayBeforeStart;

        RESET_MANAGER();
    }

    public static void RESET_MANAGER()
    {
        weatherState = TimeEnum.WeatherState.NORMAL;
        currentRegion = GlobalEnum.MapRegion.CITY;
        RefreshWeather();
        CHANGE_AMBIENT_LIGHT(TimeEnum.DayState.MORNING, true);
    }

    private static void OnDayBeforeStart(object s, EventArgs e)
    {
        // The sender carries a bool, and true means the day start comes from loading, so the
        // weather is left as it is.
        bool _isFromLoad = (bool)s;
        if (_isFromLoad)
            return;

        // Random.value lies in 0 to 1, so values below 0.3 change the weather on roughly 30
        // percent of days.
        if (UnityEngine.Random.value < WEATHER_CHANGE_CHANCE)
        {
            List<TimeEnum.WeatherState> _states = new List<TimeEnum.WeatherState>();
            foreach (TimeEnum.WeatherState _state in Enum.GetValues(typeof(TimeEnum.WeatherState)))
            {
                if (_state != TimeEnum.WeatherState.NORMAL)
                    _states.Add(_state);
            }
            // Setting the property rather than the field runs RefreshWeather.
            WEATHER_STATE = _states[UnityEngine.Random.Range(0, _states.Count)];
        }
        else
        {
            WEATHER_STATE = TimeEnum.WeatherState.NORMAL;
        }
    }

    public static void CHANGE_WEATHER_REGION(GlobalEnum.MapRegion _fromRegion, GlobalEnum.MapRegion _toRegion)
    {
        // Only the old region's emitters are stopped here. RefreshWeather then stops all other
        // regions and starts the new one if the weather is not NORMAL.
        SetRegionEmitter(_fromRegion, false);
        currentRegion = _toRegion;
        RefreshWeather();
    }

    public static void CHANGE_AMBIENT_LIGHT(TimeEnum.DayState _dayState, bool _force)
    {
        if (_dayState == TimeEnum.DayState.NONE)
            return;

        // The day state is stored before the helper check, so a call made before INIT is still
        // remembered and applied by the next refresh.
        currentDayState = _dayState;
        if (helper == null || helper.weatherLightColor == null)
            return;

        Color _target = GetAmbientColor(currentDayState);

        // Cancels any running transition on the helper object, so two tweens never fight over the
        // light color.
        LeanTween.cancel(helper.gameObject);

        if (_force)
        {
            helper.weatherLightColor.color = _target;
            return;
        }

        // Starting from the current color lets an interrupted transition continue from wherever it
        // stopped, then blend to the target over 2 seconds.
        Color _start = helper.weatherLightColor.color;
        LeanTween.value(helper.gameObject, 0f, 1f, LIGHT_TRANSITION_TIME).setOnUpdate((float _t) =>
        {
            helper.weatherLightColor.color = Color.Lerp(_start, _target, _t);
        });
    }

    private static void RefreshWeather()
    {
        if (helper == null)
            return;

        // Every emitter outside the current region is stopped. The current region is then switched
        // on or off depending on whether the weather is non-NORMAL.
        for (int i = 0; i < helper.weatherEmitterList.Count; i++)
        {
            GlobalEnum.MapRegion _region = helper.weatherEmitterList[i].mapRegion;
            if (_region != currentRegion)
                SetRegionEmitter(_region, false);
        }

        SetRegionEmitter(currentRegion, weatherState != TimeEnum.WeatherState.NORMAL);

        // The normal-weather object shows only while the weather is NORMAL, the reverse of the
        // regional emitters.
        if (helper.weatherEmiterNormal != null)
            helper.weatherEmiterNormal.SetActive(weatherState == TimeEnum.WeatherState.NORMAL);

        // Reapplies the light instantly, so the new weather's tint shows without a transition.
        CHANGE_AMBIENT_LIGHT(currentDayState, true);
    }

    private static void SetRegionEmitter(GlobalEnum.MapRegion _region, bool _active)
    {
        if (helper == null)
            return;

        for (int i = 0; i < helper.weatherEmitterList.Count; i++)
        {
            WeatherEmitter _emitter = helper.weatherEmitterList[i];
            // Several emitters may share a region, and all matching ones are switched.
            if (_emitter.mapRegion != _region || _emitter.weatherParticle == null)
                continue;

            // EmissionModule is a struct that wraps the particle system, so assigning through this
            // copy still changes the system.
            ParticleSystem.EmissionModule _emission = _emitter.weatherParticle.emission;
            if (_active)
            {
                _emission.rateOverTime = _emitter.rateOver;
                _emitter.weatherParticle.Play();
            }
            else
            {
                _emission.rateOverTime = 0f;
                _emitter.weatherParticle.Stop();
            }
        }
    }

    private static Color GetAmbientColor(TimeEnum.DayState _dayState)
    {
        Color _weatherColor = Color.white;
        // Weather states missing from weatherStateDict fall back to white.
        if (helper.weatherStateDict != null && helper.weatherStateDict.ContainsKey(weatherState))
            _weatherColor = helper.weatherStateDict[weatherState];

        float _brightness = 1f;
        // Day states not listed, such as MORNING, keep full brightness of 1.
        switch (_dayState)
        {
            case TimeEnum.DayState.EVENING: _brightness = 0.9f; break;
            case TimeEnum.DayState.EVENING_2: _brightness = 0.8f; break;
            case TimeEnum.DayState.EVENING_3: _brightness = 0.7f; break;
            case TimeEnum.DayState.NIGHT: _brightness = 0.6f; break;
            case TimeEnum.DayState.NIGHT_2: _brightness = 0.5f; break;
            case TimeEnum.DayState.NIGHT_3: _brightness = 0.45f; break;
            case TimeEnum.DayState.MIDNIGHT: _brightness = 0.4f; break;
        }

        // A tint of (1, 0.8, 0.6) at NIGHT (0.6) gives (0.6, 0.48, 0.36). Alpha is not scaled.
        return new Color(_weatherColor.r * _brightness, _weatherColor.g * _brightness, _weatherColor.b * _brightness, _weatherColor.a);
    }

    public static TimeEnum.WeatherState WEATHER_STATE
    {
        get { return weatherState; }
        // Every set refreshes the emitters and the light, even when the value has not changed.
        set
        {
            weatherState = value;
            RefreshWeather();
        }
    }
}

/*
 * Checks that sleeping rolls the day's weather and that the rain particles, the clear-weather
 * object and the light tint follow it, and that rain moves with a region change and persists over
 * new days. Helper and Rain look up the scene objects again on each call.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using WeatherState = TimeEnum.WeatherState;

public class WeatherTests
{
    static WeatherManagerHelper Helper => Object.FindObjectOfType<WeatherManagerHelper>();

    /// <summary>
    /// Single throws if a region has no emitter or more than one, so each region must own exactly
    /// one.
    /// </summary>
    static ParticleSystem Rain(GlobalEnum.MapRegion region) => Helper.weatherEmitterList.Single(e => e.mapRegion == region).weatherParticle;

    [Fact]
    public void Each_new_day_picks_its_weather_and_a_wet_day_shows_its_effect_in_the_city_under_its_light()
    {
        using var game = new GameRun();
        game.NewGame();
        // Seeding Unity's random makes the rolled days repeatable, and the assertion after the
        // loop relies on this seed reaching a non-NORMAL day within ten nights.
        Random.InitState(1);
        for (int day = 0; day < 10 && WeatherManager.WEATHER_STATE == WeatherState.NORMAL; day++)
        {
            TravelTests.Sleep(game);
            Assert.Equal(WeatherManager.WEATHER_STATE != WeatherState.NORMAL, Rain(GlobalEnum.MapRegion.CITY).isPlaying);
            Assert.Equal(WeatherManager.WEATHER_STATE == WeatherState.NORMAL, Helper.weatherEmiterNormal.activeSelf);
        }

        var state = WeatherManager.WEATHER_STATE;
        Assert.NotEqual(WeatherState.NORMAL, state);
        Assert.False(Rain(GlobalEnum.MapRegion.PLAINS).isPlaying);
        // A state with no entry in weatherStateDict expects a white light.
        Assert.Equal(Helper.weatherStateDict.TryGetValue(state, out var tint) ? tint : Color.white, Helper.weatherLightColor.color);
    }

    [Fact]
    public void The_rain_follows_the_player_to_another_region_and_a_day_started_from_a_load_keeps_its_weather()
    {
        using var game = new GameRun();
        game.NewGame();
        WeatherManager.WEATHER_STATE = WeatherState.RAIN;

        WeatherManager.CHANGE_WEATHER_REGION(GlobalEnum.MapRegion.CITY, GlobalEnum.MapRegion.PLAINS);
        Assert.False(Rain(GlobalEnum.MapRegion.CITY).isPlaying);
        Assert.True(Rain(GlobalEnum.MapRegion.PLAINS).isPlaying);
        // Besides being stopped, the city emitter has its emission rate zeroed.
        Assert.Equal(0f, Rain(GlobalEnum.MapRegion.CITY).emission.rateOverTime.constant);

        for (int i = 0; i < 10; i++) TimeManager.StartANewDay(false, true);
        Assert.Equal(WeatherState.RAIN, WeatherManager.WEATHER_STATE);
    }
}

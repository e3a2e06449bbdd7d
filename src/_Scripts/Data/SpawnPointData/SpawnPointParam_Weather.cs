/*
 * Weather condition asset that is fulfilled when the current weather matches its state, and always
 * when its state is NORMAL.
 */
using TimeEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Spawn Point Param/WEATHER", fileName = "SPP_WEATHER")]
public class SpawnPointParam_Weather : BaseSpawnPointParam
{
    [SerializeField] private WeatherState weatherState;
    public WeatherState WEATHER_STATE => weatherState;
    public override bool IsFullfiled()
    {
        return weatherState == WeatherManager.WEATHER_STATE || weatherState == WeatherState.NORMAL;
    }

}

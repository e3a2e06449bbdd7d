/*
 * Unity-serializable map giving a Color for each weather state.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[System.Serializable]
public class WeatherStateDict : SerializableDictionaryBase<TimeEnum.WeatherState, Color> { }

/*
 * Serializable dictionary from map region to a list of fireflies data.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class FireFlightSpawnDataDict : SerializableDictionaryBase<GlobalEnum.MapRegion, FirefliesDataList> { }

/*
 * Serializable dictionary from map region to a PositionPointSO asset.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class FireFlightSpawnPointDict : SerializableDictionaryBase<GlobalEnum.MapRegion, PositionPointSO> { }

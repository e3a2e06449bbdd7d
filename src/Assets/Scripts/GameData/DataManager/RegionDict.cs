/*
 * A serializable dictionary from MapRegion to RegionData.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class RegionDict : SerializableDictionaryBase<GlobalEnum.MapRegion, RegionData> { }

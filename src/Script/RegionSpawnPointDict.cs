/*
 * A serializable string-to-RegionField dictionary type, so Unity can store the map in the
 * inspector.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class RegionSpawnPointDict : SerializableDictionaryBase<string, RegionField> { }

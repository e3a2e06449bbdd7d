/*
 * Serializable dictionary from field IDs to per-day resource collections.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class ResourcesDictionary : SerializableDictionaryBase<GlobalEnum.FieldID, ResourcesCollectionPerDay> { }

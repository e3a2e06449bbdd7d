/*
 * Serializable dictionary giving each resource ID its MinMaxNLoots setting.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class SpawnPoint_DICT_Resources : SerializableDictionaryBase<ResourcesEnum.ResourcesID, MinMaxNLoots> { }

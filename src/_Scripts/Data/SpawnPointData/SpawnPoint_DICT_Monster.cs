/*
 * Serializable dictionary giving each monster ID its MinMaxNLoots setting.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class SpawnPoint_DICT_Monster : SerializableDictionaryBase<MonsterEnum.MonsterID, MinMaxNLoots> { }

/*
 * Serializable dictionary from int keys to Vectors3 values, built on the RotaryHeart base.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class AreaBird_GroupPoint_Dict : SerializableDictionaryBase<int, Vectors3> { }

/*
 * Serializable dictionary from ItemIDData keys to int values, built on the RotaryHeart base.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class CollectItems_Dict : SerializableDictionaryBase<ItemIDData, int> { }

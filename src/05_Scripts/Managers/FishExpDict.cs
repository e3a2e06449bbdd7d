/*
 * Serializable dictionary from item IDs to int values, built on the RotaryHeart base.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class FishExpDict : SerializableDictionaryBase<ItemEnum.ItemID, int> { }

/*
 * Serializable string-to-bool dictionary that adds nothing to its RotaryHeart base.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class MapResourceState : SerializableDictionaryBase<string, bool>
{

}

/*
 * Serializable string-to-bool dictionary that adds nothing to its RotaryHeart base.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class FastTravelState : SerializableDictionaryBase<string, bool>
{

}

/*
 * A serializable dictionary from string keys to bool flags.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class RecipeLockState : SerializableDictionaryBase<string, bool>
{

}

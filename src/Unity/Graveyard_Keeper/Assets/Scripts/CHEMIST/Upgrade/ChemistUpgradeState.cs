/*
 * Serializable dictionary from string keys to bool flags, editable in the Inspector.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class ChemistUpgradeState : SerializableDictionaryBase<string, bool>
{

}

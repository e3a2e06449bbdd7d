/*
 * Unity-serializable map from int keys to Vectors2 values.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class V2_Dict : SerializableDictionaryBase<int, Vectors2> { }

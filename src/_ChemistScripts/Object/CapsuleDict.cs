using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class CapsuleDict : SerializableDictionaryBase<GlobalEnum.CapsuleID, bool> { }

using RotaryHeart.Lib.SerializableDictionary;

/// <summary>
/// A closed, serializable subclass, so that Unity can serialize a field of this type; Unity does
/// not serialize the generic base on its own.
/// </summary>
[System.Serializable]
public class KillMonsters_Dict : SerializableDictionaryBase<MonsterEnum.MonsterID, int> { }

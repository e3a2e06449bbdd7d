/*
 * Inspector-editable map from a monster ID to its animation list.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class AnimalSimpleDict : SerializableDictionaryBase<MonsterEnum.MonsterID, AIAnimationList> { }

/*
 * Inspector-editable map from a tutorial key to its tutorial state.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class TutorialFlagDict : SerializableDictionaryBase<string, TutorialEnum.TutorialState> { }

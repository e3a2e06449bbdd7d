/*
 * Unity-serializable map from achievement group to an int value.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class AchievementDict : SerializableDictionaryBase<AchievementEnum.ACHIEVEMENT_GROUP, int> { }

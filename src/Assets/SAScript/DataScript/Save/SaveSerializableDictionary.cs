/*
 * Container class nesting a serializable dictionary from NPC IDs to day IDs.
 */
using RotaryHeart.Lib.SerializableDictionary;

public class SaveSerializableDictionary
{
    [System.Serializable]
    public class TriggerDiseaseDict : SerializableDictionaryBase<NPCEnum.NpcID, TimeEnum.DayID> { }
}

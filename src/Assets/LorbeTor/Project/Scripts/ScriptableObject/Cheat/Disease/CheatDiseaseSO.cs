/*
 * Editor asset pairing one NPC with a symptom set, plus result lists of NPC IDs and symptom
 * details.
 */
using System.Collections.Generic;
using RotaryHeart.Lib.SerializableDictionary;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "Cheat Disease SO", menuName = "Cheat/Cheat Disease SO")]
public class CheatDiseaseSO : ScriptableObject
{
    public NPCEnum.NpcID npcID;
    public CheatDiseaseDetail cheatSymptoms;
    [Header("RESULT")]
    public List<NPCEnum.NpcID> npcIDList;
    public List<CheatDiseaseDetail> cheatSymptomsList;
    /// <summary>
    /// Checks its inputs in order and stops at the first failure, logging an error. The NPC must
    /// not be NONE, the symptom list must be non-null and non-empty, and no entry may be NONE.
    /// </summary>
    public void AssignDisease()
    {
        if (npcID == NPCEnum.NpcID.NONE)
        {
            Debug.LogError("PILIH NPC ID");
            return;
        }

        if (cheatSymptoms == null || cheatSymptoms.list == null || cheatSymptoms.list.Count == 0)
        {
            Debug.LogError("PILIH SYMPTOMS ID");
            return;
        }

        foreach (var item in cheatSymptoms.list)
        {
            if (item == ChemistSymptomEnum.SymptomID.NONE)
            {
                Debug.LogError("SYMPTOMS ID JANGAN NONE");
                return;
            }
        }
    }
}

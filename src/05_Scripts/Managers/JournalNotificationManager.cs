/*
 * Keeps, for each journal tab, a list of string IDs marked as new. Each ADD_NOTIFICATION overload
 * converts its argument to a string key, appends it once, and raises onNotificationAdd. Each
 * REMOVE_NOTIFICATION overload drops the key and raises onNotificationRemove. CHECK_NOTIFICATION
 * and the count properties only read the lists. SAVE hands the nine lists to the save object. LOAD
 * takes them back and then discards quest entries for quests that are no longer active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using GlobalEnum;

[System.Serializable]
public class JournalNotificationManager : ISerializable
{
    /// <summary>
    /// These markers are matched with Contains, not as prefixes. An ItemID name holding one of them
    /// anywhere is routed or filtered by it.
    /// </summary>
    const string KEY_ITEM_ID = "KEY_ITEM_";
    const string GIFT_ITEM_ID = "GIFT_";
    const string FISH_ITEM_ID = "FISH_";
    const string POTION_ITEM_ID = "POTION_";
    const string FOOD_ITEM_ID = "FOOD_";
    const string FURNITURE_ITEM_ID = "FURNITURE_";
    /// <summary>
    /// Each list holds a key at most once, because every ADD overload checks Contains before
    /// adding. Counts therefore equal the number of distinct new entries.
    /// </summary>
    static List<string> newMaterialIDList = new List<string>();
    static List<string> newFoodIDList = new List<string>();
    static List<string> newPotionIDList = new List<string>();
    static List<string> newFishIDList = new List<string>();
    static List<string> newNpcIDList = new List<string>();
    static List<string> newEnemyIDList = new List<string>();
    static List<string> newTutorialIDList = new List<string>();
    static List<string> newDiseaseDataList = new List<string>();
    static List<string> newQuestDataList = new List<string>();

    /// <summary>
    /// Both handlers are raised with a boxed true as sender and EventArgs.Empty. They are public
    /// fields rather than events, so any code can replace or clear the whole invocation list.
    /// </summary>
    public static EventHandler onNotificationAdd;
    public static EventHandler onNotificationRemove;

    //Save
    #region : SAVE
    public static void SAVE()
    {
        // Nine lists are written here. The order does not matter because each assignment is
        // independent.
        SaveSystemManager.saveObject.newMaterialList = newMaterialIDList;
        SaveSystemManager.saveObject.newFoodIDList = newFoodIDList;
        SaveSystemManager.saveObject.newFishIDList = newFishIDList;
        SaveSystemManager.saveObject.newNpcIDList = newNpcIDList;
        SaveSystemManager.saveObject.newEnemyIDList = newEnemyIDList;
        SaveSystemManager.saveObject.newTutorialIDList = newTutorialIDList;
        SaveSystemManager.saveObject.newDiseaseDataList = newDiseaseDataList;
        SaveSystemManager.saveObject.newQuestDataList = newQuestDataList;
        SaveSystemManager.saveObject.newPotionIDList = newPotionIDList;
    }
    #endregion
    #region : LOAD(SaveObject saveObject)
    public static void LOAD(SaveObject saveObject)
    {
        // Replaces every list with the one from the save object. Each must be non-null, since the
        // ADD, REMOVE and CHECK methods use them without a null check.
        newMaterialIDList = saveObject.newMaterialList;
        newFoodIDList = saveObject.newFoodIDList;
        newFishIDList = saveObject.newFishIDList;
        newNpcIDList = saveObject.newNpcIDList;
        newEnemyIDList = saveObject.newEnemyIDList;
        newTutorialIDList = saveObject.newTutorialIDList;
        newDiseaseDataList = saveObject.newDiseaseDataList;
        newQuestDataList = saveObject.newQuestDataList;
        newPotionIDList = saveObject.newPotionIDList;

        // Runs after the quest list is loaded, so that stale quest IDs from the save are pruned
        // before any count is read.
        RefreshNotification();
    }
    #endregion
    //활성화되지 않은 Quest에 대해 미리 확인 함

    //Reset
    #region : RefreshNotification()
    static void RefreshNotification()
    {
        // Collects the IDs of currently active quests. A saved quest entry survives only if its ID
        // is in this list.
        var activeQuestList = QuestDataManager.GET_ALL_ACTIVE_QUEST;
        List<string> activeQuestIDlist = new List<string>();
        for (int i = 0; i < activeQuestList.Count; i++)
        {
            activeQuestIDlist.Add(activeQuestList[i].questID);
        }

        List<string> temp = new List<string>();

        // Stale IDs are gathered first and removed in a second pass. Removing while indexing
        // forward would skip entries. For example, with [A, B] both stale, removing A at i=0
        // shifts B to index 0, and the loop moves on to i=1 and misses B.
        for (int i = 0; i < newQuestDataList.Count; i++)
        {
            if (!activeQuestIDlist.Contains(newQuestDataList[i]))
                temp.Add(newQuestDataList[i]);
        }

        for (int i = 0; i < temp.Count; i++)
        {
            newQuestDataList.Remove(temp[i]);
        }

        temp.Clear();
        temp = null;
    }
    #endregion
    #region : RESET()
    public static void RESET()
    {
        // Clears the lists in place instead of creating new ones, so any holder of the same list
        // objects sees them emptied.
        newMaterialIDList.Clear();
        newFoodIDList.Clear();
        newFishIDList.Clear();
        newNpcIDList.Clear();
        newEnemyIDList.Clear();
        newTutorialIDList.Clear();
        newDiseaseDataList.Clear();
        newQuestDataList.Clear();
        newPotionIDList.Clear();
    }
    #endregion

    //Add some stuff to new material ID list
    #region : ADD_NOTIFICATION(ItemID<MaterialType> _itemID)
    public static void ADD_NOTIFICATION(ItemEnum.ItemID _itemID)
    {
        var _id = _itemID.ToString();
        // Potion, key item, gift, fish and furniture IDs return here without raising
        // onNotificationAdd. Potions and fish have their own overloads that take their own enums.
        if (_id.Contains(POTION_ITEM_ID) || _id.Contains(KEY_ITEM_ID) || _id.Contains(GIFT_ITEM_ID) || _id.Contains(FISH_ITEM_ID) || _id.Contains(FURNITURE_ITEM_ID))
            return;
        else
        {
            // Names containing FOOD_ go to the food tab. Every other item that passes the filter
            // counts as a material.
            if (_id.Contains(FOOD_ITEM_ID))
            {
                if (!newFoodIDList.Contains(_id))
                    newFoodIDList.Add(_id);
            }
            else
            {
                if (!newMaterialIDList.Contains(_id))
                    newMaterialIDList.Add(_id);
            }
        }

        // Raised even when the key was already present, so subscribers see one add event per call,
        // not per new key.
        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion

    //Add some stuff to new npc ID list
    #region : ADD_NOTIFICATION(NpcID _npcID)
    public static void ADD_NOTIFICATION(NPCEnum.NpcID _npcID)
    {
        // The NPC key is the enum member name; the same NPC added twice stays one entry.
        var _id = _npcID.ToString();
        if (!newNpcIDList.Contains(_id))
            newNpcIDList.Add(_id);

        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion

    //Add some stuff to new potion ID list
    #region : ADD_NOTIFICATION(PotionID _potionID)
    public static void ADD_NOTIFICATION(PotionEnum.PotionID _potionID)
    {
        // Potions are keyed by their PotionID name. This list is separate from the ItemID routing
        // above, which drops POTION_ names.
        var _id = _potionID.ToString();
        if (!newPotionIDList.Contains(_id))
            newPotionIDList.Add(_id);

        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion

    //Add some stuff to new monster ID list
    #region : ADD_NOTIFICATION(MonsterID _monsterID)
    public static void ADD_NOTIFICATION(MonsterEnum.MonsterID _monsterID)
    {
        // Monster IDs are stored in the enemy list, which MONSTER_NOTIFICATION_COUNT reports.
        var _id = _monsterID.ToString();
        if (!newEnemyIDList.Contains(_id))
            newEnemyIDList.Add(_id);

        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion

    //Add some stuff to new fish ID list
    #region : public static void ADD_NOTIFICATION(FishID _fishID)
    public static void ADD_NOTIFICATION(MiniGameEnum.FishID _fishID, bool _newRecord = false)
    {
        // Only the fish name is stored; _newRecord does not affect what is added.
        var _id = _fishID.ToString();
        if (!newFishIDList.Contains(_id))
            newFishIDList.Add(_id);

        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Add some stuff to new disease data list
    #region : public static void ADD_NOTIFICATION(DiseaseData _diseaseData)
    public static void ADD_NOTIFICATION(DiseaseData _diseaseData)
    {
        // Diseases are keyed by the NPC's ID. Two DiseaseData objects for the same NPC share one
        // entry, and removing either clears it.
        var _id = _diseaseData.npcID.ToString();
        if (!newDiseaseDataList.Contains(_id))
            newDiseaseDataList.Add(_id);

        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Add some stuff to new quest data list
    #region : public static void ADD_NOTIFICATION(QuestData _questData)
    public static void ADD_NOTIFICATION(QuestData _questData)
    {
        // Quests are keyed by their questID string. LOAD later prunes this key if the quest is not
        // active at that time.
        var _id = _questData.questID;
        if (!newQuestDataList.Contains(_id))
            newQuestDataList.Add(_id);

        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Add some stuff to new Tutorial ID list
    #region : public static void ADD_NOTIFICATION(TutorialEnum.TutorialID _tutorialID)
    public static void ADD_NOTIFICATION(TutorialEnum.TutorialID _tutorialID)
    {
        // Tutorials follow the same add-once pattern, keyed by the TutorialID name.
        var _id = _tutorialID.ToString();
        if (!newTutorialIDList.Contains(_id))
            newTutorialIDList.Add(_id);

        if (onNotificationAdd != null)
            onNotificationAdd.Invoke(true, EventArgs.Empty);
    }
    #endregion

    //Remove stuff from new material ID list
    #region : REMOVE_NOTIFICATION(ItemID<MaterialType> _itemID)
    public static void REMOVE_NOTIFICATION(ItemEnum.ItemID _itemID)
    {
        var _id = _itemID.ToString();

        // Unlike the ADD overload, this has no exclusion filter. An excluded ID such as a gift
        // falls into the material branch, finds nothing there, and still raises the remove event.
        if (_itemID.ToString().Contains(FOOD_ITEM_ID))
        {
            if (newFoodIDList.Contains(_id))
                newFoodIDList.Remove(_id);
        }
        else
        {
            if (newMaterialIDList.Contains(_id))
                newMaterialIDList.Remove(_id);
        }

        // Raised whether or not anything was removed, so subscribers should re-read counts rather
        // than assume one entry left.
        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Remove stuff from new disease data list
    #region : public static void REMOVE_NOTIFICATION(DiseaseData _diseaseData)
    public static void REMOVE_NOTIFICATION(DiseaseData _diseaseData)
    {
        var _id = _diseaseData.npcID.ToString();
        // The Contains check is redundant with List.Remove, which returns false when the key is
        // absent. Since ADD keeps keys unique, one Remove clears the entry.
        if (newDiseaseDataList.Contains(_id))
            newDiseaseDataList.Remove(_id);

        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Remove stuff from new npc ID list
    #region : public static void REMOVE_NOTIFICATION(NpcID _npcID)
    public static void REMOVE_NOTIFICATION(NPCEnum.NpcID _npcID)
    {
        var _id = _npcID.ToString();
        // Removing an NPC that is not marked new leaves the list unchanged but still raises the
        // event below.
        if (newNpcIDList.Contains(_id))
            newNpcIDList.Remove(_id);

        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Remove stuff from new potion ID list
    #region : public static void REMOVE_NOTIFICATION(PotionID _potionID)
    public static void REMOVE_NOTIFICATION(PotionEnum.PotionID _potionID)
    {
        var _id = _potionID.ToString();
        // Matches the potion ADD overload, so potion entries can only be cleared through this
        // PotionID version.
        if (newPotionIDList.Contains(_id))
            newPotionIDList.Remove(_id);

        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Remove stuff from new monster ID list
    #region : public static void REMOVE_NOTIFICATION(MonsterID _monsterID)
    public static void REMOVE_NOTIFICATION(MonsterEnum.MonsterID _monsterID)
    {
        var _id = _monsterID.ToString();
        // Clears a monster entry from the enemy list that ADD filled.
        if (newEnemyIDList.Contains(_id))
            newEnemyIDList.Remove(_id);

        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Remove stuff from new fish ID list
    #region : public static void REMOVE_NOTIFICATION(FishID _fishID)
    public static void REMOVE_NOTIFICATION(MiniGameEnum.FishID _fishID)
    {
        var _id = _fishID.ToString();
        // Fish entries are keyed by FishID name, the same key the fish ADD overload writes.
        if (newFishIDList.Contains(_id))
            newFishIDList.Remove(_id);

        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Remove stuff from new quest data list
    #region : public static void REMOVE_NOTIFICATION(QuestData _questData)
    public static void REMOVE_NOTIFICATION(QuestData _questData)
    {
        var _id = _questData.questID;
        // Removes by questID. The same quest ID is pruned automatically by LOAD if that quest is
        // inactive.
        if (newQuestDataList.Contains(_id))
            newQuestDataList.Remove(_id);

        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Remove stuff from new Tutorial ID list
    #region : public static void REMOVE_NOTIFICATION(TutorialEnum.TutorialID _tutorialID)
    public static void REMOVE_NOTIFICATION(TutorialEnum.TutorialID _tutorialID)
    {
        var _id = _tutorialID.ToString();
        // Removing an absent tutorial key is a no-op apart from the event.
        if (newTutorialIDList.Contains(_id))
            newTutorialIDList.Remove(_id);

        if (onNotificationRemove != null)
            onNotificationRemove.Invoke(true, EventArgs.Empty);
    }
    #endregion
    //Invoke Event
    #region : COMMAND(string _cmd)
    public static void COMMAND(string _cmd)
    {
        switch (_cmd)
        {
            case "ADD":
                break;
            case "REMOVE":
                break;

            default:
                break;
        }
    }
    #endregion
    //Check If there's any new Diseases
    #region : CHECK_NOTIFICATION(DiseaseData _diseaseData)
    public static bool CHECK_NOTIFICATION(DiseaseData _diseaseData)
    {
        // Looks up by NPC ID, so this reports true for any DiseaseData of an NPC that has a new
        // disease entry.
        var _id = _diseaseData.npcID.ToString();
        return newDiseaseDataList.Contains(_id);
    }
    #endregion
    //Check If there's any new Quests
    #region : CHECK_NOTIFICATION(QuestData _questData)
    public static bool CHECK_NOTIFICATION(QuestData _questData)
    {
        var _id = _questData.questID;
        // True only while the quest ID is still marked new. An entry pruned by LOAD reads false.
        return newQuestDataList.Contains(_id);
    }
    #endregion
    //return true if new stuff to journal but check by list
    #region : CHECK_NOTIFICATION(ItemID _itemID)

    public static bool CHECK_NOTIFICATION(ItemEnum.ItemID _itemID)
    {
        bool _bool = false;
        var _id = _itemID.ToString();
        // Uses the same FOOD_ routing as ADD. An ID that ADD filtered out is looked up in the
        // material list and returns false.
        if (_id.Contains(FOOD_ITEM_ID))
        {
            _bool = newFoodIDList.Contains(_id);
        }
        else
        {
            _bool = newMaterialIDList.Contains(_id);
        }

        return _bool;
    }
    #endregion
    #region : CHECK_NOTIFICATION(NpcID _npcID)
    /// <summary>
    /// Read-only lookup: it does not clear the entry, so callers must call REMOVE_NOTIFICATION to
    /// mark it seen.
    /// </summary>
    public static bool CHECK_NOTIFICATION(NPCEnum.NpcID _npcID)
    {
        var _id = _npcID.ToString();
        return newNpcIDList.Contains(_id);
    }
    #endregion
    #region : CHECK_NOTIFICATION(PotionID _potionID)
    /// <summary>
    /// Reads the potion list that only the PotionID overloads write.
    /// </summary>
    public static bool CHECK_NOTIFICATION(PotionEnum.PotionID _potionID)
    {
        var _id = _potionID.ToString();
        return newPotionIDList.Contains(_id);
    }
    #endregion
    #region : CHECK_NOTIFICATION(TutorialEnum.TutorialID _tutorialID)
    /// <summary>
    /// Reads the tutorial list filled by the TutorialID overload.
    /// </summary>
    public static bool CHECK_NOTIFICATION(TutorialEnum.TutorialID _tutorialID)
    {
        var _id = _tutorialID.ToString();
        return newTutorialIDList.Contains(_id);
    }
    #endregion
    #region : public Section : 저널 알림갯수 반환 프로퍼티
    /// <summary>
    /// The quest tab count adds diseases and quests. Example: 2 new diseases and 3 new quests give
    /// 5.
    /// </summary>
    public static int QUEST_NOTIFICATION_COUNT => newDiseaseDataList.Count + newQuestDataList.Count;

    public static int NPC_NOTIFICATION_COUNT => newNpcIDList.Count;

    /// <summary>
    /// Counts only non-food items that passed the ADD filter.
    /// </summary>
    public static int MATERIAL_NOTIFICATION_COUNT => newMaterialIDList.Count;

    public static int POTION_NOTIFICATION_COUNT => newPotionIDList.Count;

    public static int FOOD_NOTIFICATION_COUNT => newFoodIDList.Count;

    /// <summary>
    /// Counts distinct new fish names, not catches.
    /// </summary>
    public static int FISH_NOTIFICATION_COUNT => newFishIDList.Count;

    /// <summary>
    /// Reads the enemy list that the monster overloads fill.
    /// </summary>
    public static int MONSTER_NOTIFICATION_COUNT => newEnemyIDList.Count;

    public static int TUTORIAL_NOTIFICATION_COUNT => newTutorialIDList.Count;

    public static bool GOT_SOMETHING_NEW => true;

    #endregion

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
    }
}

/*
 * Tracks caught fish and experience for each fishing rod tier. INIT must run first: it sets the
 * experience targets of 50, 150 and 300, then calls RESET to zero the records and experience.
 * AddFishExp clamps experience to a rod's target and, once the target is reached, fires that rod's
 * story event. GetFishingRodLevel picks the best unlocked rod from ItemDataManager lock states.
 * SaveData and LoadData move the record list and the experience dictionary to and from the save
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

using MiniGameEnum;
using ItemEnum;
public static class FishingManager
{
    static List<FishRecord> fishRecordList;
    static FishExpDict fishExpDict;
    static FishExpDict fishExpTargetDict;

    public static void INIT()
    {
        fishExpTargetDict = null;
        fishExpTargetDict = new FishExpDict();

        fishExpTargetDict.Add(ItemID.KEY_ITEM_BASIC_FISHING_ROD, 50);
        fishExpTargetDict.Add(ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD, 150);
        fishExpTargetDict.Add(ItemID.KEY_ITEM_ADVANCED_FISHING_ROD, 300);
        // Runs after the targets are filled, so both dictionaries hold the same three rod keys.
        // The indexers in AddFishExp and CheckFishExp depend on that.
        RESET();
    }

    public static void RESET()
    {
        fishRecordList = null;
        fishRecordList = new List<FishRecord>();

        fishExpDict = null;
        fishExpDict = new FishExpDict();

        fishExpDict.Add(ItemID.KEY_ITEM_BASIC_FISHING_ROD, 0);
        fishExpDict.Add(ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD, 0);
        fishExpDict.Add(ItemID.KEY_ITEM_ADVANCED_FISHING_ROD, 0);
    }

    public static void SaveData()
    {
        SaveSystemManager.saveObject.fishRecordList = fishRecordList;
        SaveSystemManager.saveObject.fishExpDict = fishExpDict;
    }

    public static void LoadData (SaveObject save)
    {
        // Replaces both containers with the saved ones. Rods missing from the saved dictionary
        // come back only through GetFishExp, which adds them with 0.
        fishRecordList = save.fishRecordList;
        fishExpDict = save.fishExpDict;
    }

    public static void FishRecordListUpdate(FishID _fishID, float _bestLbs)
    {
        try
        {
            // When the fish has no record, FindIndex returns -1 and the indexer throws
            // ArgumentOutOfRangeException. The catch below treats that as a first catch.
            int index = fishRecordList.FindIndex(x => x.FISH_ID == _fishID);
            fishRecordList[index].TOTAL++;
            // The weight passed in is stored as given; it is not compared with the earlier value
            // here.
            fishRecordList[index].BEST_LBS = _bestLbs;
        }
        catch
        {
            // A new species starts with TOTAL 1, and the collect-fish-type achievement is advanced
            // by 1 once per new species.
            fishRecordList.Add(new FishRecord(_fishID, 1, _bestLbs)); //doesn't exist list
            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_FISH_TYPE, 1);
        }
    }

    public static int GetFishExpTargetDict(ItemID itemID)
    {
        try
        {
            // A rod without a target throws KeyNotFoundException, which is caught and reported as
            // a target of 0.
            return fishExpTargetDict[itemID];
        }
        catch
        {
            return 0;
        }
    }

    public static FishDataSO GetFishData(FishID _ID)
    {
        FishDataSO dataSO = null;
        // Linear search of the asset pool by ID. Returns null if no asset has that ID.
        for (int i = 0; i < AssetsManager.Instance.fishLevelPool.Count; i++)
        {
            if (AssetsManager.Instance.fishLevelPool[i].ID == _ID)
            {
                dataSO = AssetsManager.Instance.fishLevelPool[i];
                break;
            }
        }

        return dataSO;
    }

    public static FishRecord GetFishRecord(FishID _ID)
    {
        try
        {
            // An unknown fish gives index -1, the indexer throws, and the method falls through to
            // return null.
            int index = fishRecordList.FindIndex(x => x.FISH_ID == _ID);
            return fishRecordList[index];
        }
        catch
        {

        }

        return null;
    }

    public static void AddFishExp(ItemID level, int exp)
    {
        if (fishExpDict.ContainsKey(level))
        {
            fishExpDict[level] += exp;
            // Clamps the result to 0 up to the target. Example: basic rod at 40 plus 30 gives 70,
            // which is clamped to 50. A negative amount cannot push it below 0. A rod key not yet
            // present is added with the raw amount and no clamp.
            fishExpDict[level] = Mathf.Clamp(fishExpDict[level], 0, fishExpTargetDict[level]);
        }   
        else
            fishExpDict.Add(level, exp);

        CheckFishExp(level);
    }

    static void CheckFishExp(ItemID level)
    {
        // EMPTY has no entry in either dictionary, so it must return before the indexers below.
        if (level == ItemID.EMPTY)
            return;

        // The clamp keeps a finished rod exactly at its target, so every later AddFishExp on that
        // rod meets this test again and re-runs the event calls. The advanced rod has no case, so
        // reaching 300 triggers nothing.
        if (fishExpDict[level] >= fishExpTargetDict[level])
        {
            switch (level)
            {
                case ItemID.KEY_ITEM_BASIC_FISHING_ROD:
                    ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_FISHINGROD1_A,0);
                    ChemistEventManager.AddBulletinNews(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_FISHINGROD1_A);
                    break;
                case ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD:
                    ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_FISHINGROD2_A, 0);
                    ChemistEventManager.AddBulletinNews(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_FISHINGROD2_A);
                    break;
            }
        }
    }

    public static int GetFishExp(ItemID level)
    {
        if (level == ItemID.EMPTY)
            return 0;

        // Reading has a side effect: an unknown rod is added with 0 experience.
        if(!fishExpDict.ContainsKey(level))
            fishExpDict.Add(level, 0);

        return fishExpDict[level];
    }

    public static ItemID GetFishingRodLevel()
    {
        ItemID ID;

        // A lock state of true means locked. Trace: advanced unlocked gives advanced. Advanced
        // locked and intermediate unlocked gives intermediate. All three locked gives EMPTY.
        ID = ItemDataManager.GET_ITEM_LOCK_STATE(ItemID.KEY_ITEM_ADVANCED_FISHING_ROD) ? ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD : ItemID.KEY_ITEM_ADVANCED_FISHING_ROD;

        if (ID == ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD)
            ID = ItemDataManager.GET_ITEM_LOCK_STATE(ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD) ? ItemID.KEY_ITEM_BASIC_FISHING_ROD : ItemID.KEY_ITEM_INTERMEDIATE_FISHING_ROD;

        if (ID == ItemID.KEY_ITEM_BASIC_FISHING_ROD)
            ID = ItemDataManager.GET_ITEM_LOCK_STATE(ItemID.KEY_ITEM_BASIC_FISHING_ROD) ? ItemID.EMPTY : ItemID.KEY_ITEM_BASIC_FISHING_ROD;

        return ID;
    }
}

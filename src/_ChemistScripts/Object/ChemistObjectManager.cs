/*
 * Tracks progression scene objects with their saved activation flags, plus collected flags for
 * fifteen journal notes, all in shared static fields. INIT creates empty collections, then RESET
 * resets pooled objects, clears every data flag and rebuilds the note table as uncollected.
 * SaveData refreshes flags from the scene and hands both collections to the save object. LoadData
 * applies saved flags to objects and data entries, replaces the note table and raises OnLoad. No
 * method here adds to the pool or data list.
 */
using System.Collections.Generic;
using System;
using ItemEnum;
using GlobalEnum;
using UnityEngine;

public class ChemistObjectManager
{
    /// <summary>
    /// Entries may hold null objects, which the loops below skip.
    /// </summary>
    public static Dictionary<ChemistProgressionObjEnum.ProgressObjID, GameObject> progressionGameObjPool;
    /// <summary>
    /// Matched to pool entries by GetProgressionID. SaveData passes this same list reference to the
    /// save object.
    /// </summary>
    public static List<ProgressionObjData> progressionObjDataList;
    /// <summary>
    /// RESET assigns a new table rather than clearing this one, so a reference held elsewhere keeps
    /// its old values.
    /// </summary>
    public static CapsuleDict capsuleDict;
    public static Action OnLoad;

    #region SETTER

    /// <summary>
    /// Must run before any other member, since the rest use these collections. Calling it again
    /// discards all registered objects and data.
    /// </summary>
    public static void INIT()
    {
        progressionGameObjPool = new Dictionary<ChemistProgressionObjEnum.ProgressObjID, GameObject>();
        progressionObjDataList = new List<ProgressionObjData>();
        RESET();
    }

    public static void RESET()
    {
        // Objects without a ProgressionObject component are left untouched.
        foreach(var prog in progressionGameObjPool)
        {
            if (prog.Value == null)
                continue;

            var chemProg = prog.Value.GetComponent<ProgressionObject>();
            if(chemProg != null)
            {
                chemProg.Reset();
            }
        }

        for(int i  =0; i < progressionObjDataList.Count; i++)
        {
            progressionObjDataList[i].isActive = false;
        }

        capsuleDict = null;

        // Five notes per region, all starting uncollected. GET_NOTE_STATE_LIST indexes these keys
        // directly, so a missing key there throws KeyNotFoundException.
        capsuleDict = new CapsuleDict()
        {
            {CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_01, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_02, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_03, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_04, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_05, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_01, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_02, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_03, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_04, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_05, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_01, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_02, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_03, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_04, false },
            {CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_05, false },
        };
    }
    #endregion

    #region READ
    public static void SaveData()
    {
        // Pulls flags from live objects first, so the save reflects the scene now rather than at
        // the last load.
        UpdateProgressionObjState();
        SaveSystemManager.saveObject.progressionObjDataList = progressionObjDataList;
        SaveSystemManager.saveObject.capsuleDict = capsuleDict;
    }

    /// <summary>
    /// Only saved entries whose ID is in the pool are applied. Active calls Activate and inactive
    /// calls Deactivate. A null pooled object gets neither, but its data flag is still copied.
    /// </summary>
    public static void LoadData(SaveObject save)
    {
        foreach(var data in save.progressionObjDataList)
        {
            if(progressionGameObjPool.ContainsKey(data.GetProgressionID))
            {
                if(data.isActive && progressionGameObjPool[data.GetProgressionID] != null)
                {
                    progressionGameObjPool[data.GetProgressionID].GetComponent<ProgressionObject>().Activate();
                }
                else if (progressionGameObjPool[data.GetProgressionID] != null)
                {
                    progressionGameObjPool[data.GetProgressionID].GetComponent<ProgressionObject>().Deactivate();
                }

                var dataObj = progressionObjDataList.Find(x => x.GetProgressionID == data.GetProgressionID);
                dataObj.isActive = data.isActive;
            }
        }

        // Takes the saved table wholesale instead of merging it with the defaults from RESET.
        capsuleDict = save.capsuleDict;

        OnLoad?.Invoke();
    }
    #endregion

    #region GETTER

    /// <summary>
    /// Logs and returns null for an unregistered ID. A registered ID also returns null if its entry
    /// holds null.
    /// </summary>
    public static GameObject GetProgressionGameObject(ChemistProgressionObjEnum.ProgressObjID id)
    {
        if (!progressionGameObjPool.ContainsKey(id))
        {
            Debug.LogError("PROGRESSION OBJECT : PROGRESSION OBJECT NOT REGISTERED IN POOL");
            return null;
        }

        return progressionGameObjPool[id];
    }


    /// <summary>
    /// Copies each object's activeSelf, its own flag regardless of parents, into the matching
    /// entry. IDs without an entry or with a null object are skipped.
    /// </summary>
    private static void UpdateProgressionObjState()
    {
        foreach(var obj in progressionGameObjPool)
        {
            var data = progressionObjDataList.Find(x => x.GetProgressionID == obj.Key);
            if (obj.Value != null && data != null)
            {
                data.isActive = obj.Value.activeSelf;
            }
        }
    }

    /// <summary>
    /// Lists a region's five note flags in order 01 to 05. For example, with only snow note 02
    /// collected, SNOW gives [false, true, false, false, false]. Any other item ID gives an empty
    /// list.
    /// </summary>
    public static List<bool> GET_NOTE_STATE_LIST(ItemEnum.ItemID _itemID)
    {
        List<bool> retVal = new List<bool>();

        switch(_itemID)
        {
            case ItemID.NOTE_CHEMIST_JOURNAL_PLAINS:

                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_01]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_02]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_03]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_04]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_05]);

                break;

            case ItemID.NOTE_CHEMIST_JOURNAL_SNOW:
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_01]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_02]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_03]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_04]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_SNOW_05]);
                break;

            case ItemID.NOTE_CHEMIST_JOURNAL_DESERT:
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_01]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_02]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_03]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_04]);
                retVal.Add(capsuleDict[CapsuleID.NOTE_CHEMIST_JOURNAL_DESERT_05]);
                break;
        }

        return retVal;
    }

    #endregion
}

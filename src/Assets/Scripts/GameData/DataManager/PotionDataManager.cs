/*
 * Holds potion definitions sorted by index, plus save-backed state: recipe lock flags keyed by
 * PotionID name, per-potion PotionData, active key items and research entries. INIT must run once
 * after AssetsManager fills its pools, because RESET and the potion lookups read potionDataList.
 * LOAD then overwrites the reset state from a SaveObject, and SAVE hands the live collections to
 * SaveSystemManager. Recipes are unlocked by direct calls, by disease level or by text commands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NotificationEnum;

public static class PotionDataManager
{
    private static List<PotionSO> potionDataList;
    private static List<ResearchDataSO> researchDataList;
    private static List<PotionData> potionSaveData;
    private static PotionLockState potionLockState;
    private static List<string> keyItemActiveList;
    private static List<string> researchList;
    private static DiseaseSettingsDataSO diseaseSetting;

    public static void INIT()
    {
        potionDataList = new List<PotionSO>();
        for (int i = 0; i < AssetsManager.Instance.potionSOPool.Count; i++)
        {
            potionDataList.Add(AssetsManager.Instance.potionSOPool[i]);
        }
        // This order is the order of GET_POTION_LIST and GET_ACTIVE_RECIPE_LIST, and RESET builds
        // its entries in it.
        potionDataList.Sort((_p1, _p2) => _p1.index.CompareTo(_p2.index));

        researchDataList = AssetsManager.Instance.researchDataPool;
        // Resources.Load gives null if the asset is missing, and UNLOCK_POTIONS_BY_DISEASE_LEVEL
        // then does nothing.
        diseaseSetting = Resources.Load<DiseaseSettingsDataSO>("Settings/DISEASE_DATA_SETTING");

        RESET();
    }

    public static void RESET()
    {
        potionLockState = null;
        potionLockState = new PotionLockState();
        potionSaveData = new List<PotionData>();
        keyItemActiveList = new List<string>();
        researchList = new List<string>();

        for (int i = 0; i < potionDataList.Count; i++)
        {
            PotionEnum.PotionID _potionID = potionDataList[i].GetPotionID;
            string _key = _potionID.ToString();

            // A PotionID that appears twice gets one lock entry, locked by default, but still adds
            // a PotionData per occurrence.
            if (!potionLockState.ContainsKey(_key))
                potionLockState.Add(_key, true);

            PotionData _data = new PotionData();
            _data.Init(_potionID);
            potionSaveData.Add(_data);
        }
    }

    #region SAVE SYSTEM
    public static void SAVE()
    {
        // The save object receives these same instances, not copies.
        SaveSystemManager.saveObject.potionLockState = potionLockState;
        SaveSystemManager.saveObject.potionSaveData = potionSaveData;
        SaveSystemManager.saveObject.keyItemActiveList = keyItemActiveList;
        SaveSystemManager.saveObject.researchList = researchList;
    }

    public static void LOAD(SaveObject save)
    {
        bool _lock = true;
        for (int i = 0; i < potionDataList.Count; i++)
        {
            string _key = potionDataList[i].GetPotionID.ToString();
            // TryGetValue writes false when it fails, so _lock is set back to true. A potion
            // missing from the save stays locked, and saved keys with no known potion are ignored.
            if (save.potionLockState == null || !save.potionLockState.TryGetValue(_key, out _lock)) { _lock = true; }
            potionLockState[_key] = _lock;
        }

        if (save.potionSaveData != null)
        {
            for (int i = 0; i < save.potionSaveData.Count; i++)
            {
                PotionData _saved = save.potionSaveData[i];
                PotionEnum.PotionID _potionID;
                // Entries whose stored name no longer parses as a PotionID are dropped. For the
                // rest, potionID is rebuilt from that name.
                if (!Enum.TryParse(_saved.potionIDStr, out _potionID))
                    continue;

                _saved.potionID = _potionID;
                // A saved entry replaces the reset entry for the same id, otherwise it is
                // appended. If the save repeats an id, the later entry wins.
                int _index = potionSaveData.FindIndex(_p => _p.potionID == _potionID);
                if (_index >= 0)
                    potionSaveData[_index] = _saved;
                else
                    potionSaveData.Add(_saved);
            }
        }

        // The lists are copied, so later changes here don't alter the SaveObject's lists.
        keyItemActiveList = save.keyItemActiveList != null ? new List<string>(save.keyItemActiveList) : new List<string>();
        researchList = save.researchList != null ? new List<string>(save.researchList) : new List<string>();
    }
    #endregion

    #region LOCK STATE
    public static bool GET_POTION_LOCK_STATE(PotionEnum.PotionID _potionID)
    {
        // NONE counts as unlocked, while an id with no lock entry counts as locked.
        if (_potionID == PotionEnum.PotionID.NONE)
            return false;

        bool _lock = true;
        if (!potionLockState.TryGetValue(_potionID.ToString(), out _lock))
            return true;

        return _lock;
    }

    public static void UNLOCK_POTION_RECIPE(PotionEnum.PotionID _potionID)
    {
        // Unlocking only from the locked state keeps the journal and UI notifications to one per
        // recipe.
        if (!GET_POTION_LOCK_STATE(_potionID))
            return;

        potionLockState[_potionID.ToString()] = false;
        JournalNotificationManager.ADD_NOTIFICATION(_potionID);
        UIManager.NOTIFICATION_UI_MANAGER.CallEtcNotification(NotificationID.POTION_RECIPE);
    }

    public static void UNLOCK_POTIONS_BY_DISEASE_LEVEL(int _level)
    {
        if (diseaseSetting == null)
            return;

        // Collects every symptom difficulty used by disease patterns of levels 0 through _level
        // inclusive, e.g. level 2 reads levels 0, 1 and 2. A negative level collects nothing.
        List<DiseaseEnum.SymptomDifficulty> _difficultyList = new List<DiseaseEnum.SymptomDifficulty>();
        for (int lv = 0; lv <= _level; lv++)
        {
            DiseasePatternList _patternList = diseaseSetting.GET_DISEASE_PATTERN(lv);
            if (_patternList == null || _patternList.pattern == null)
                continue;

            for (int i = 0; i < _patternList.pattern.Count; i++)
            {
                List<DiseaseEnum.SymptomDifficulty> _difficulty = _patternList.pattern[i].symptomDifficulty;
                for (int j = 0; j < _difficulty.Count; j++)
                {
                    if (!_difficultyList.Contains(_difficulty[j]))
                        _difficultyList.Add(_difficulty[j]);
                }
            }
        }

        List<SymptomDataSO> _symptomList = AssetsManager.Instance.symptomDataPool;
        for (int i = 0; i < _symptomList.Count; i++)
        {
            PotionEnum.PotionID _potionID = _symptomList[i].GetPotionID;
            // Each symptom whose difficulty was collected unlocks its potion silently, without the
            // notifications of UNLOCK_POTION_RECIPE; only ids that already have a lock entry
            // change.
            if (_potionID == PotionEnum.PotionID.NONE || !_difficultyList.Contains(_symptomList[i].GetSymptomDifficulty))
                continue;

            string _key = _potionID.ToString();
            if (potionLockState.ContainsKey(_key))
                potionLockState[_key] = false;
        }
    }
    #endregion

    #region KEY ITEM
    public static bool IS_KEY_ITEM(PotionEnum.PotionID _potionID)
    {
        PotionSO _data = GET_POTION_DATA(_potionID);
        return _data != null && _data.isKeyItem;
    }

    /// <summary>
    /// Activating a key item also unlocks its recipe, silently, so it passes GET_ACTIVE_RECIPE_LIST
    /// and the lock checks.
    /// </summary>
    private static void AddActiveKeyItem(PotionEnum.PotionID _potionID)
    {
        string _key = _potionID.ToString();
        if (!keyItemActiveList.Contains(_key))
            keyItemActiveList.Add(_key);

        if (potionLockState.ContainsKey(_key))
            potionLockState[_key] = false;
    }

    public static void REMOVE_ACTIVE_KEY_ITEM(PotionEnum.PotionID _potionID)
    {
        keyItemActiveList.Remove(_potionID.ToString());
    }
    #endregion

    #region RESEARCH
    public static void ADD_RESEARCH(PotionEnum.PotionID _potionID)
    {
        string _key = _potionID.ToString();
        // Only locked potions can be researched, and each is listed once.
        if (researchList.Contains(_key) || !GET_POTION_LOCK_STATE(_potionID))
            return;

        researchList.Add(_key);
        UIManager.NOTIFICATION_UI_MANAGER.CallEtcNotification(NotificationID.RESEARCH);
    }

    public static void REMOVE_RESEARCH(PotionEnum.PotionID _potionID)
    {
        researchList.Remove(_potionID.ToString());
    }

    public static ResearchDataSO GET_RESEARCH_DATA(PotionEnum.PotionID _potionID)
    {
        return researchDataList.Find(_r => _r.GetPotionID == _potionID);
    }

    public static List<PotionEnum.PotionID> GET_RESEARCH_LIST
    {
        get
        {
            List<PotionEnum.PotionID> _list = new List<PotionEnum.PotionID>();
            for (int i = 0; i < researchList.Count; i++)
            {
                PotionEnum.PotionID _potionID;
                // Stored names that no longer parse as a PotionID are left out.
                if (Enum.TryParse(researchList[i], out _potionID))
                    _list.Add(_potionID);
            }
            return _list;
        }
    }
    #endregion

    #region GET
    public static PotionSO GET_POTION_DATA(PotionEnum.PotionID _potionID)
    {
        return potionDataList.Find(_p => _p.GetPotionID == _potionID);
    }

    public static PotionData GET_POTION_DATA_2(PotionEnum.PotionID _potionID)
    {
        // A missing entry is created and stored, so callers always get a PotionData that SAVE will
        // include.
        PotionData _data = potionSaveData.Find(_p => _p.potionID == _potionID);
        if (_data == null)
        {
            _data = new PotionData();
            _data.Init(_potionID);
            potionSaveData.Add(_data);
        }
        return _data;
    }

    public static PotionSO GET_POTION_DATA_FROM_ITEM_ID(ItemEnum.ItemID _itemID)
    {
        return potionDataList.Find(_p => _p.GetItemID == _itemID);
    }

    public static string GET_POTION_NAME_BY_ID(PotionEnum.PotionID _potionID)
    {
        PotionSO _data = GET_POTION_DATA(_potionID);
        return _data == null ? string.Empty : _data.GetPotionName;
    }

    public static List<PotionSO> GET_POTION_LIST
    {
        get
        {
            // Key items are excluded here; GET_ACTIVE_RECIPE_LIST adds them back once they are in
            // keyItemActiveList.
            return potionDataList.FindAll(_p => !_p.isKeyItem);
        }
    }

    public static List<PotionSO> GET_ACTIVE_RECIPE_LIST
    {
        get
        {
            return potionDataList.FindAll(_p => !_p.isKeyItem || keyItemActiveList.Contains(_p.GetPotionID.ToString()));
        }
    }
    #endregion

    public static void COMMAND(string _cmd)
    {
        // Enum.Parse throws for a string that is not a PotionID member name, and the match is
        // case-sensitive.
        PotionEnum.PotionID _potionID = (PotionEnum.PotionID)Enum.Parse(typeof(PotionEnum.PotionID), _cmd);
        PotionSO _data = GET_POTION_DATA(_potionID);

        // Key items go through AddActiveKeyItem, and everything else goes through
        // UNLOCK_POTION_RECIPE with its notifications.
        if (_data != null && _data.isKeyItem)
            AddActiveKeyItem(_potionID);
        else
            UNLOCK_POTION_RECIPE(_potionID);
    }
}

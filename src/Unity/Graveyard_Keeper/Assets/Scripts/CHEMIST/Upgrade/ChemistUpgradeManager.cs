/*
 * Keeps a string-keyed table of owned flags for every upgrade, built from the AssetsManager pool,
 * and turns those flags into tier levels for the tools, health, cauldron, house, clinic, post
 * drop, map progression, blacksmith and carpenter tracks. INIT must run first: it loads the
 * settings assets and the registration list, then calls RESET. RESET rebuilds the data list and
 * table, refreshes every registered UpgradeObject and pushes tool levels to the HUD. LOAD overlays
 * saved flags on that table and repeats the refresh. The shop lists offer, per track, the entry
 * after the current level, and UPGRADE_COMPLETE notifies matching scene objects, records the flag
 * and raises OnUpgradeComplete.
 */
#pragma warning disable 0618
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.Serialization;
using UpgradeEnum;
using GlobalEnum;
using ShopEnum;

[Serializable]
public class ChemistUpgradeManager : ISerializable
{
    /// <summary>
    /// Working copies of the pool assets, each tagged with the UpgradeID parsed from its asset
    /// name; the shop lists and GET_UPGRADE_DATA_BY_ID search this list.
    /// </summary>
    private static List<UpgradeData> upgradeDataList;
    private static UpgradeStatusSO _upgradeStatusSO;
    /// <summary>
    /// Owned flag per upgrade, keyed by the UpgradeID name string; every level getter and state
    /// accessor reads or writes this table.
    /// </summary>
    private static ChemistUpgradeState upgradeDataDict;
    /// <summary>
    /// Scene objects added through REGISTER. INIT creates this list, but RESET does not clear it,
    /// so registrations survive a RESET.
    /// </summary>
    private static List<UpgradeObject> upgradeObjectList;
    /// <summary>
    /// Supplies the per-level icon names read by GET_TOOL_ICON_NAME.
    /// </summary>
    private static ToolsSetting toolsSetting;

    /// <summary>
    /// Raised by UPGRADE_COMPLETE with the completed UpgradeID, boxed, as the sender and
    /// EventArgs.Empty as the arguments.
    /// </summary>
    public static EventHandler OnUpgradeComplete;

    /// <summary>
    /// Loads both settings assets from Resources and starts an empty registration list before
    /// RESET. Calling RESET without INIT leaves upgradeObjectList null, so REFRESH_UPGRADE_OBJECT
    /// would throw.
    /// </summary>
    public static void INIT()
    {
        _upgradeStatusSO = Resources.Load<UpgradeStatusSO>("UpgradeDataSO/Status/UPGRADE_STATUS_DATA");
        toolsSetting = Resources.Load<ToolsSetting>("Settings/TOOLS_SETTING");
        upgradeObjectList = new List<UpgradeObject>();
        RESET();
    }

    public static void RESET()
    {
        // Starting from a fresh table drops every earlier owned flag, so after this step all
        // upgrades read as not owned.
        upgradeDataDict = null;
        upgradeDataDict = new ChemistUpgradeState();

        // The existing list is cleared instead of replaced, so the same instance is kept across
        // resets.
        if (upgradeDataList == null)
        {
            upgradeDataList = new List<UpgradeData>();
        }
        else
        {
            upgradeDataList.Clear();
        }
        for (int i = 0; i < AssetsManager.Instance.upgradeDataPool.Count; i++)
        {
            UpgradeData upgrade = new UpgradeData();
            // Enum.Parse throws ArgumentException unless the asset name matches an UpgradeID
            // member name exactly, so pool asset names must follow the enum.
            UpgradeID upgradeID = (UpgradeID)Enum.Parse(typeof(UpgradeID), AssetsManager.Instance.upgradeDataPool[i].name);
            string key = upgradeID.ToString();
            
            upgrade.CloneData(AssetsManager.Instance.upgradeDataPool[i]);
            upgrade.upgradeID = upgradeID;
  
            upgradeDataList.Add(upgrade);
            
            // Each pool entry adds exactly one false flag. Two pool assets with the same name
            // would try to add the same key twice.
            upgradeDataDict.Add(key, false);
        }


        // Registered objects are refreshed against the all-false table before the HUD gets the
        // three tool levels, which are all 0 at this point.
        REFRESH_UPGRADE_OBJECT();
        UpgradeTools(WeaponTypeEnum.AXE);
        UpgradeTools(WeaponTypeEnum.HAMMER);
        UpgradeTools(WeaponTypeEnum.SICKLE);
    }

    public static void SAVE()
    {
        // Hands the live flag table to the shared save object. SaveSystemManager does the actual
        // writing.
        SaveSystemManager.saveObject.upgradeDataDict = upgradeDataDict;
    }

    public static void LOAD(SaveObject save)
    {
        ChemistUpgradeState loadDataDict = save.upgradeDataDict;

        // Every UpgradeID member in declaration order. The saved table is read by these names, not
        // by its own key order.
        List<UpgradeID> allUpgradeIDEnum = ((UpgradeID[])System.Enum.GetValues(typeof(UpgradeID))).Cast<UpgradeID>().ToList();
        bool boolCast = false;

        // The loop runs once per saved entry and pairs index i with the i-th enum member. With 3
        // saved entries, only the first 3 enum members are read, and each one missing from the
        // save is set to false.
        for (int i = 0; i < loadDataDict.Count; i++)
        {
            try
            {
                string key = allUpgradeIDEnum[i].ToString();

                // TryGetValue already writes false on a miss. The explicit reset keeps that
                // default visible to readers.
                if (!loadDataDict.TryGetValue(key, out boolCast))
                {
                    boolCast = false;
                }
            
                upgradeDataDict[key] = boolCast;
            }
            catch (Exception)
            {

            }
        }

        // Scene objects are refreshed from the merged flags first. The player's status is restored
        // after that, and the HUD tool icons are updated last.
        REFRESH_UPGRADE_OBJECT();

        PlayerCharacter.Instance.characterStatus.FullRestore();
        UpgradeTools(WeaponTypeEnum.AXE);
        UpgradeTools(WeaponTypeEnum.HAMMER);
        UpgradeTools(WeaponTypeEnum.SICKLE);
    }

    /// <summary>
    /// Asks every registered UpgradeObject to re-read its state; the order follows registration
    /// order.
    /// </summary>
    static void REFRESH_UPGRADE_OBJECT()
    {
        foreach (var _upgradeObject in upgradeObjectList)
        {
            _upgradeObject.RefreshUpgradeObject();
        }
    }

    /// <summary>
    /// Reads the current tier of one tool and forwards it to the tools HUD. Any other weapon type
    /// sends level 0. The HUD step is skipped while GAME_HUD is null, so this call is harmless
    /// before the HUD exists.
    /// </summary>
    public static void UpgradeTools(WeaponTypeEnum weaponType)
    {
        int level = 0;

        switch (weaponType)
        {
            case WeaponTypeEnum.SICKLE: level = GET_SICKLE_LEVEL; break;
            case WeaponTypeEnum.AXE: level = GET_AXE_LEVEL; break;
            case WeaponTypeEnum.HAMMER: level = GET_HAMMER_LEVEL; break;
        }

        if (UIManager.GAME_HUD != null)
        {
            UIManager.GAME_HUD.GetToolsHUD.UpdateTools(weaponType, level);
        }
    }

    /// <summary>
    /// Same level lookup as UpgradeTools, with no UI side effect; weapon types other than sickle,
    /// axe and hammer return 0.
    /// </summary>
    public static int GetToolsLevel(WeaponTypeEnum weaponType)
    {
        int level = 0;
        switch (weaponType)
        {
            case WeaponTypeEnum.SICKLE: level = GET_SICKLE_LEVEL; break;
            case WeaponTypeEnum.AXE: level = GET_AXE_LEVEL; break;
            case WeaponTypeEnum.HAMMER: level = GET_HAMMER_LEVEL; break;
        }
        return level;
    }

    /// <summary>
    /// Adds the object with no duplicate check, so an object registered twice is refreshed and
    /// applied twice.
    /// </summary>
    public static void REGISTER(UpgradeObject _upgradeObject)
    {
        upgradeObjectList.Add(_upgradeObject);
    }



    public static void APPLY_UPGRADE(UpgradeID _upgradeID)
    {
        // Targets every registered object carrying this ID, which may be none; nothing is applied
        // when no object matches.
        List<UpgradeObject> _upgradeObject = upgradeObjectList.FindAll(_obj => _obj.GetUpgradeID == _upgradeID);

        for (int i = 0; i < _upgradeObject.Count; i++)
        {
            _upgradeObject[i].ApplyUpgrade();
        }
    }

    public static void APPLY_BEFORE_AFTER(UpgradeID _upgradeID)
    {
        List<UpgradeObject> _upgradeObject = upgradeObjectList.FindAll(_obj => _obj.GetUpgradeID == _upgradeID);

        for (int i = 0; i < _upgradeObject.Count; i++)
        {
            _upgradeObject[i].ApplyBeforeAfter();
        }
    }

    /// <summary>
    /// Matching objects switch to their before/after state first. The flag is stored next, and only
    /// then are listeners notified, so handlers reading GET_UPGRADE_STATE already see true.
    /// </summary>
    public static void UPGRADE_COMPLETE(UpgradeID _upgradeID)
    {
        List<UpgradeObject> _upgradeObject = upgradeObjectList.FindAll(_obj => _obj.GetUpgradeID == _upgradeID);

        for (int i = 0; i < _upgradeObject.Count; i++)
        {
            _upgradeObject[i].ApplyBeforeAfter();
        }

        SET_UPGRADE_STATE(_upgradeID, true);
        if (OnUpgradeComplete != null)
        {
            OnUpgradeComplete.Invoke(_upgradeID, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns the purchasable entries for one shop; any other ShopID gets an empty list. Because
    /// List.Find yields null when no entry matches, a result can hold nulls for IDs absent from the
    /// pool.
    /// </summary>
    public static List<UpgradeData> GET_UPGRADE_LIST(ShopID _shopID)
    {
        List<UpgradeData> _upgradeDataList = new List<UpgradeData>();
        switch (_shopID)
        {
            case ShopID.BLACKSMITH: _upgradeDataList = BLACKSMITH_UPGRADE; break;
            case ShopID.CARPENTER: _upgradeDataList = CARPENTER_UPGRADE; break;
        }
        return _upgradeDataList;
    }

    /// <summary>
    /// Builds the carpenter offer: for each track it takes the next tier after the current level.
    /// </summary>
    private static List<UpgradeData> CARPENTER_UPGRADE
    {
        get
        {
            List<UpgradeData> _upgradeDataList = new List<UpgradeData>();

            // House level n offers POTION_HOUSE_0(n+1). At the top level, 3, POTION_HOUSE_03 stays
            // listed.
            switch (GET_HOUSE_LEVEL)
            {
                case 0: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POTION_HOUSE_01)); break;
                case 1: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POTION_HOUSE_02)); break;
                case 2: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POTION_HOUSE_03)); break;
                case 3: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POTION_HOUSE_03)); break;
            }

            // Clinic level counts from CLINIC_00, so level 0 offers nothing and level 1 offers
            // CLINIC_01. The maximum level, 4, keeps offering CLINIC_03.
            switch (GET_CLINIC_LEVEL)
            {
                case 1: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CLINIC_01)); break;
                case 2: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CLINIC_02)); break;
                case 3: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CLINIC_03)); break;
                case 4: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CLINIC_03)); break;
            }

            // Same pattern as the clinic: level 1 means POST_DROP_00 is owned and POST_DROP_01 is
            // offered. Level 5 repeats POST_DROP_04.
            switch (GET_POST_DROP_LEVEL)
            {
                case 1: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POST_DROP_01)); break;
                case 2: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POST_DROP_02)); break;
                case 3: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POST_DROP_03)); break;
                case 4: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POST_DROP_04)); break;
                case 5: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.POST_DROP_04)); break;
            }

            return _upgradeDataList;
        }
    }

    /// <summary>
    /// Builds the blacksmith offer from the three tool tracks, health and cauldron, each
    /// contributing at most one entry.
    /// </summary>
    private static List<UpgradeData> BLACKSMITH_UPGRADE
    {
        get
        {
            List<UpgradeData> _upgradeDataList = new List<UpgradeData>();
            #region TOOL SICKLE
            // Sickle level 0 offers TOOL_SICKLE_01 and level 1 offers TOOL_SICKLE_02. Levels 2 and
            // 3 both offer TOOL_SICKLE_03, so the final tier stays listed after purchase.
            switch (GET_SICKLE_LEVEL)
            {
                case 0: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_SICKLE_01)); break;
                case 1:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_SICKLE_02));
                    break;
                case 2:
                case 3:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_SICKLE_03));
                    break;
            }
            #endregion
            #region TOOL AXE
            switch (GET_AXE_LEVEL)
            {
                case 0: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_AXE_01)); break;
                case 1:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_AXE_02));
                    break;
                case 2:
                case 3:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_AXE_03));
                    break;
            }
            #endregion
            #region TOOL HAMMER
            switch (GET_HAMMER_LEVEL)
            {
                case 0: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_HAMMER_01)); break;
                case 1:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_HAMMER_02));
                    break;
                case 2:
                case 3:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.TOOL_HAMMER_03));
                    break;
            }
            #endregion
            #region HP
            // Health level n offers HP_0(n+1) up to HP_05. Levels 4 and 5 both offer HP_05.
            switch (GET_HEALTH_LEVEL)
            {
                case 0: _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.HP_01)); break;
                case 1:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.HP_02));
                    break;
                case 2:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.HP_03));
                    break;
                case 3:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.HP_04));
                    break;
                case 4:
                case 5:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.HP_05));
                    break;

            }
            #endregion
            #region CAULDRON
            // Cauldron level counts from CAULDRON_00, so level 0 offers nothing. Level 1
            // (CAULDRON_00 owned) offers CAULDRON_01, and levels 5 and 6 both offer CAULDRON_05.
            switch (GET_CAULDRON_LEVEL)
            {
                case 1:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CAULDRON_01));
                    break;
                case 2:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CAULDRON_02));
                    break;
                case 3:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CAULDRON_03));
                    break;
                case 4:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CAULDRON_04));
                    break;
                case 5:
                case 6:
                    _upgradeDataList.Add(upgradeDataList.Find(_u => _u.upgradeID == UpgradeID.CAULDRON_05));
                    break;

            }
            #endregion

            return _upgradeDataList;
        }
    }

    /// <summary>
    /// Linear search of the pool copies; returns null when the ID was not in the pool.
    /// </summary>
    public static UpgradeData GET_UPGRADE_DATA_BY_ID(UpgradeID _upgradeID)
    {
        return upgradeDataList.Find(_d => _d.upgradeID == _upgradeID);
    }

	public void GetObjectData (SerializationInfo info, StreamingContext context)
	{
	}

    #region PUBLIC FUNCTION//*===================>PUBLIC<===================*//
    /// <summary>
    /// Reads a single owned flag by its enum name. The result depends on the table's indexer when
    /// the key was never added by RESET.
    /// </summary>
    public static bool GET_UPGRADE_STATE(UpgradeID _upgradeID)
    {
        string key = _upgradeID.ToString();
        return upgradeDataDict[key];
    }

    /// <summary>
    /// Writes a single flag by its enum name; this is the only path UPGRADE_COMPLETE and the
    /// level-up methods use to change state.
    /// </summary>
    public static void SET_UPGRADE_STATE(UpgradeID _upgradeID, bool _value)
    {
        string key = _upgradeID.ToString();
        upgradeDataDict[key] = _value;
    }

    /// <summary>
    /// Takes the level as text: "1" sets BLACKSMITH_01 and "2" sets BLACKSMITH_02, and any other
    /// string changes nothing. It only ever sets flags, never clears them.
    /// </summary>
    public static void BLACKSMITH_LEVEL_UP(string _level)
    {
        if (_level == "1")
        {
            SET_UPGRADE_STATE(UpgradeID.BLACKSMITH_01, true);
        }
        if (_level == "2")
        {
            SET_UPGRADE_STATE(UpgradeID.BLACKSMITH_02, true);
        }
    }

    /// <summary>
    /// Same string mapping as BLACKSMITH_LEVEL_UP, applied to the CARPENTER_01 and CARPENTER_02
    /// flags.
    /// </summary>
    public static void CARPENTER_LEVEL_UP(string _level)
    {
        if (_level == "1")
        {
            SET_UPGRADE_STATE(UpgradeID.CARPENTER_01, true);
        }
        if (_level == "2")
        {
            SET_UPGRADE_STATE(UpgradeID.CARPENTER_02, true);
        }
    }

    /// <summary>
    /// A level of -1 means the tool's current level. Any other value indexes the icon list
    /// directly, so it must lie within that list's bounds. Weapon types other than the three tools
    /// return an empty string.
    /// </summary>
    public static string GET_TOOL_ICON_NAME(WeaponTypeEnum _type, int _level = -1)
    {
        String _iconName = "";
        switch (_type)
        {
            // With a sickle at level 2 and _level left at -1, this returns
            // sickleIconSettingList[2]. Level 0, a tool with no upgrades, needs an entry too.
            case WeaponTypeEnum.SICKLE: if (_level == -1)
                {
                    _iconName = toolsSetting.sickleIconSettingList[GET_SICKLE_LEVEL];
                }
                else
                {
                    _iconName = toolsSetting.sickleIconSettingList[_level];
                }
                break;
            case WeaponTypeEnum.AXE: if (_level == -1)
                {
                    _iconName = toolsSetting.axeIconSettingList[GET_AXE_LEVEL];
                }
                else
                {
                    _iconName = toolsSetting.axeIconSettingList[_level];
                }
                break;
            case WeaponTypeEnum.HAMMER: if (_level == -1)
                {
                    _iconName = toolsSetting.hammerIconSettingList[GET_HAMMER_LEVEL];
                }
                else
                {
                    _iconName = toolsSetting.hammerIconSettingList[_level];
                }
                break;
        }
        return _iconName;
    }
    #endregion
    #region PUBLIC GETTER FUNCTION//*===================>PUBLIC GETTER<===================*//
    public static UpgradeStatusSO upgradeStatusSO
    { get { return _upgradeStatusSO; } }

    /// <summary>
    /// Each check overwrites the previous one, so the highest owned tier wins even when a lower
    /// flag is false. For example, _01 true, _02 false and _03 true gives level 3, and no flags
    /// give 0.
    /// </summary>
    public static int GET_SICKLE_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.TOOL_SICKLE_01.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.TOOL_SICKLE_02.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.TOOL_SICKLE_03.ToString()])
            {
                level = 3;
            }

            return level;
        }
    }
    /// <summary>
    /// Same highest-owned-tier rule as the sickle, giving a range of 0 to 3.
    /// </summary>
    public static int GET_AXE_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.TOOL_AXE_01.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.TOOL_AXE_02.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.TOOL_AXE_03.ToString()])
            {
                level = 3;
            }

            return level;
        }
    }
    /// <summary>
    /// Same highest-owned-tier rule as the sickle, giving a range of 0 to 3.
    /// </summary>
    public static int GET_HAMMER_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.TOOL_HAMMER_01.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.TOOL_HAMMER_02.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.TOOL_HAMMER_03.ToString()])
            {
                level = 3;
            }

            return level;
        }
    }
    /// <summary>
    /// Range 0 to 5, where level n means HP_0n is the highest owned tier.
    /// </summary>
    public static int GET_HEALTH_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.HP_01.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.HP_02.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.HP_03.ToString()])
            {
                level = 3;
            }

            if (upgradeDataDict[UpgradeID.HP_04.ToString()])
            {
                level = 4;
            }

            if (upgradeDataDict[UpgradeID.HP_05.ToString()])
            {
                level = 5;
            }

            return level;
        }
    }
    /// <summary>
    /// Offset by one from the enum names because CAULDRON_00 counts as a tier: owning CAULDRON_00
    /// and CAULDRON_02 gives level 3, and the range is 0 to 6.
    /// </summary>
    public static int GET_CAULDRON_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.CAULDRON_00.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.CAULDRON_01.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.CAULDRON_02.ToString()])
            {
                level = 3;
            }

            if (upgradeDataDict[UpgradeID.CAULDRON_03.ToString()])
            {
                level = 4;
            }

            if (upgradeDataDict[UpgradeID.CAULDRON_04.ToString()])
            {
                level = 5;
            }

            if (upgradeDataDict[UpgradeID.CAULDRON_05.ToString()])
            {
                level = 6;
            }

            return level;
        }
    }
    /// <summary>
    /// House tiers start at POTION_HOUSE_01 with no _00, so the range is 0 to 3.
    /// </summary>
    public static int GET_HOUSE_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.POTION_HOUSE_01.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.POTION_HOUSE_02.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.POTION_HOUSE_03.ToString()])
            {
                level = 3;
            }

            return level;
        }
    }
    /// <summary>
    /// Offset like the cauldron: CLINIC_00 gives level 1, and CLINIC_03 gives level 4.
    /// </summary>
    public static int GET_CLINIC_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.CLINIC_00.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.CLINIC_01.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.CLINIC_02.ToString()])
            {
                level = 3;
            }

            if (upgradeDataDict[UpgradeID.CLINIC_03.ToString()])
            {
                level = 4;
            }

            return level;
        }
    }
    /// <summary>
    /// Offset like the cauldron: POST_DROP_00 gives level 1, and POST_DROP_04 gives level 5.
    /// </summary>
    public static int GET_POST_DROP_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.POST_DROP_00.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.POST_DROP_01.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.POST_DROP_02.ToString()])
            {
                level = 3;
            }

            if (upgradeDataDict[UpgradeID.POST_DROP_03.ToString()])
            {
                level = 4;
            }

            if (upgradeDataDict[UpgradeID.POST_DROP_04.ToString()])
            {
                level = 5;
            }

            return level;
        }
    }

    /// <summary>
    /// The three map flags are ordered as 1, 2 and 3. If only GEYSER_REACTOR is owned, the level is
    /// still 3.
    /// </summary>
    public static int GET_MAP_PROGRESSION_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.IRE_LANDSLIDE.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.SNOW_GONDOLA.ToString()])
            {
                level = 2;
            }

            if (upgradeDataDict[UpgradeID.GEYSER_REACTOR.ToString()])
            {
                level = 3;
            }

            return level;
        }
    }


    /// <summary>
    /// Highest of BLACKSMITH_01 and BLACKSMITH_02, matching what BLACKSMITH_LEVEL_UP sets; the
    /// range is 0 to 2.
    /// </summary>
    public static int GET_BLACKSMITH_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.BLACKSMITH_01.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.BLACKSMITH_02.ToString()])
            {
                level = 2;
            }
            return level;
        }
    }

    /// <summary>
    /// Highest of CARPENTER_01 and CARPENTER_02, matching what CARPENTER_LEVEL_UP sets; the range
    /// is 0 to 2.
    /// </summary>
    public static int GET_CARPENTER_LEVEL
    {
        get
        {
            int level = 0;

            if (upgradeDataDict[UpgradeID.CARPENTER_01.ToString()])
            {
                level = 1;
            }

            if (upgradeDataDict[UpgradeID.CARPENTER_02.ToString()])
            {
                level = 2;
            }
            return level;
        }
    }
    #endregion
}

/*
 * Registry of item definitions loaded from the AssetsManager item pool. INIT assigns each asset
 * the ItemID parsed from its asset name, builds an empty-item template from the EMPTY asset, and
 * calls RESET, which marks every ItemID as locked. Query members filter the loaded list by item
 * type, material category or grade. Lock state is a dictionary keyed by the enum name string,
 * written by SAVE and merged back by LOAD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using ItemEnum;

[System.Serializable]
public class ItemDataManager : ISerializable
{
    static List<ItemDataSO> itemDataPool;
    static List<ItemDataSO> itemDataList;
    static ItemData emptyData;
    static ItemLockState itemLockState;
    static ItemDataSetting itemDataSetting;
    public static void INIT()
    {
        itemDataList = new List<ItemDataSO>();
        itemDataPool = AssetsManager.Instance.itemDataPool;
        // Resources.Load returns null if no ItemDataSetting exists at that path, and
        // ITEM_DATA_SETTING then returns null.
        itemDataSetting = Resources.Load<ItemDataSetting>("Settings/ITEM_DATA_SETTING");

        string itemDataName = "";
        ItemID itemID = ItemID.EMPTY;
        for (int i = 0, count = itemDataPool.Count; i < count; i++)
        {
            itemDataName = itemDataPool[i].name;
            // Enum.Parse throws ArgumentException unless the asset name exactly matches an ItemID
            // member. For example, an asset named KEY_ITEM_BASIC_FISHING_ROD gets that ID. Every
            // asset in the pool must follow this naming.
            itemID = (ItemID)Enum.Parse(typeof(ItemID), itemDataName);
            itemDataPool[i].SetItemID(itemID);
            // itemDataList and itemDataPool hold the same asset objects. The query properties
            // filter this list, while GET_ITEM_DATA_BY_ID searches the pool.
            itemDataList.Add(itemDataPool[i]);
        }
        emptyData = new ItemData();
        emptyData.itemQty = 0;
        // Needs an asset named EMPTY in the pool; otherwise GET_ITEM_DATA_BY_ID passes null to
        // CloneItem.
        emptyData.CloneItem(GET_ITEM_DATA_BY_ID(ItemID.EMPTY));
        RESET();
    }

    public static void RESET()
    {
        itemLockState = null;
        itemLockState = new ItemLockState();
        // Every ItemID value starts locked (true) under its enum name. LOAD relies on these keys
        // already existing, and GET_ITEM_LOCK_STATE reads them with the indexer.
        List<ItemID> tmpEnum = Enum.GetValues(typeof(ItemID)).Cast<ItemID>().ToList();
        for (int i = 0; i < tmpEnum.Count; i++)
        {
            string tmp = tmpEnum[i].ToString();
            itemLockState.Add(tmp, true);

        }
    }

    public static List<ItemID> GET_ITEM_MATERIAL_BY_CATEGORY(MaterialType _materialType)
    {
        List<ItemID> tmp = new List<ItemID>();
        List<ItemDataSO> tmpSO = new List<ItemDataSO>();

        // Keeps only MATERIAL items of the given category, in pool order.
        tmpSO = itemDataList.FindAll(_itemDataSO => _itemDataSO.materialType == _materialType && _itemDataSO.itemType == ItemType.MATERIAL);

        for (int i = 0; i < tmpSO.Count; i++)
        {
            tmp.Add(tmpSO[i].itemID);
        }

        return tmp;
    }

    public static List<ItemID> GET_ITEM_MATERIAL_BY_GRADE(ItemGrade _grade)
    {
        List<ItemID> tmp = new List<ItemID>();
        List<ItemDataSO> tmpSO = new List<ItemDataSO>();

        tmpSO = itemDataList.FindAll(_itemDataSO => _itemDataSO.itemGrade == _grade && _itemDataSO.itemType == ItemType.MATERIAL);

        for (int i = 0; i < tmpSO.Count; i++)
        {
            tmp.Add(tmpSO[i].itemID);
        }

        return tmp;
    }

    public static ItemDataSO GET_ITEM_DATA_BY_ID(ItemID _id)
    {
        ItemDataSO tmp = null;
        // Matches on the itemID set in INIT, so this returns null for every ID until INIT has run.
        // It also returns null when no asset has the ID.
        for (int i = itemDataPool.Count, j = 0; j < i; j++)
        {
            if (itemDataPool[j].itemID == _id)
            {
                tmp = itemDataPool[j];
                break;
            }
        }
        return tmp;
    }
    /// <summary>
    /// 아이템 풀에서 아이템 데이터를 복제해서 갖고온다
    /// </summary>
    public static ItemData CREATE_ITEM_DATA(ItemID _id, int _qty = 1)
    {
        // Each call builds a new ItemData. The quantity is set after CloneItem, so it replaces
        // whatever quantity the clone carried.
        ItemData tmp = new ItemData();
        tmp.CloneItem(GET_ITEM_DATA_BY_ID(_id));
        tmp.itemQty = _qty;
        return tmp;
    }

    public static ItemData GET_EMPTY_DATA { get => emptyData; }

    public static ItemDataSetting ITEM_DATA_SETTING { get => itemDataSetting; }

    public static List<ItemDataSO> GET_MATERIAL_ITEM
    {
        get
        {
            List<ItemDataSO> tmp = new List<ItemDataSO>();

            tmp = itemDataList.FindAll(_itemDataSO => _itemDataSO.itemType == ItemType.MATERIAL);
            // Sorted ascending by each asset's index field; the potion and furniture lists stay in
            // pool order.
            tmp.Sort((_p1, _p2) => _p1.index.CompareTo(_p2.index));

            return tmp;
        }
    }

    public static List<ItemDataSO> GET_FOOD_ITEM
    {
        get
        {
            List<ItemDataSO> tmp = new List<ItemDataSO>();

            // Food and cooking split the consumables by IS_COOKING_RECIPE, so each consumable
            // appears in exactly one of the two lists.
            tmp = itemDataList.FindAll(_itemDataSO => _itemDataSO.itemType == ItemType.CONSUMEABLE && !RecipeDataManager.IS_COOKING_RECIPE(_itemDataSO.itemID));
            tmp.Sort((_p1, _p2) => _p1.index.CompareTo(_p2.index));
            return tmp;
        }
    }

    public static List<ItemDataSO> GET_COOKING_ITEM
    {
        get
        {
            List<ItemDataSO> tmp = new List<ItemDataSO>();
            tmp = itemDataList.FindAll(_itemDataSO => _itemDataSO.itemType == ItemType.CONSUMEABLE && RecipeDataManager.IS_COOKING_RECIPE(_itemDataSO.itemID));
            tmp.Sort((_p1, _p2) => _p1.index.CompareTo(_p2.index));
            return tmp;
        }
    }


    public static List<ItemDataSO> GET_POTION_ITEM
    {
        get
        {
            List<ItemDataSO> tmp = new List<ItemDataSO>();

            return tmp = itemDataList.FindAll(_itemDataSO => _itemDataSO.itemType == ItemType.POTION);
        }
    }

    public static List<ItemDataSO> GET_FURNITURE_ITEM
    {
        get
        {
            List<ItemDataSO> tmp = new List<ItemDataSO>();

            return tmp = itemDataList.FindAll(_itemDataSO => _itemDataSO.itemType == ItemType.FURNITURE);
        }
    }

    public static List<ItemID> GET_ROOM_OBJECT_ID_LIST
    {
        get
        {
            // Matches on the enum member name containing the FURNITURE type name, not on asset
            // data. This list can therefore include IDs that have no loaded asset.
            return Enum.GetValues(typeof(ItemID))
                .Cast<ItemID>().ToList().FindAll(x => x.ToString().Contains(ItemType.FURNITURE.ToString()));
        }
    }
    public static ItemSource GET_ITEM_SOURCE(ItemID _itemID)
    {
        ItemSource tmp = ItemSource.FORAGING;

        // An item counts as CRAFT only when its name is also a PotionID member with a non-zero
        // value. If the parse fails, or the member's value is 0, the item stays FORAGING.
        if (Enum.TryParse(_itemID.ToString(), out PotionEnum.PotionID tmpPotion) == false)
            tmpPotion = 0;

        if (tmpPotion != 0)
            tmp = ItemSource.CRAFT;

        return tmp;
    }
    public static void UNLOCK_ITEM_STATE(ItemID _itemID)
    {
        // The indexer setter adds the key if it is missing, so this cannot throw on an unknown ID.
        itemLockState[_itemID.ToString()] = false;
    }

    public static void LOCK_ITEM_STATE(ItemID _itemID)
    {
        itemLockState[_itemID.ToString()] = true;
    }

    public static bool GET_ITEM_LOCK_STATE(ItemID _itemID)
    {
        // EMPTY is always reported as unlocked, without a dictionary lookup.
        if (_itemID == ItemID.EMPTY)
            return false;

        // Throws KeyNotFoundException for a name that RESET did not add.
        return itemLockState[_itemID.ToString()];
    }

    public static Dictionary<ItemID, bool> GET_ITEM_LOCK_DEFAULT
    {
        get
        {
            // Builds a new dictionary on every access, with every ItemID locked.
            Dictionary<ItemID, bool> dic = new Dictionary<ItemID, bool>();
            List<ItemID> tmpEnum = Enum.GetValues(typeof(ItemID)).Cast<ItemID>().ToList();

            for (int i = 0; i < tmpEnum.Count; i++)
            {
                dic.Add(tmpEnum[i], true);
            }

            return dic;
        }
    }

    public static void SAVE()
    {
        SaveSystemManager.saveObject.itemLockState = itemLockState;
    }

    public static void LOAD(SaveObject save)
    {
        ItemLockState temp = save.itemLockState;

        string itemID;
        bool itemLock = false;

        // Merges rather than replaces. Only keys in the save are overwritten, so IDs absent from
        // the save keep their current value, which is locked after RESET. Saved names that are no
        // longer ItemIDs are still added.
        for (int i = 0; i < temp.Count; i++)
        {
            itemID = temp.ElementAt(i).Key;
            itemLock = temp.ElementAt(i).Value;
            itemLockState[itemID] = itemLock;
        }
    }

    /// <summary>
    /// Writes nothing to the SerializationInfo; the static state travels through SAVE and LOAD
    /// instead.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
    }
}

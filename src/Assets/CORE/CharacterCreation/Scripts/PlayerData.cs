/*
 * Holds the whole player state in static fields: names, gold, wood and stone, trust and badge
 * level, avatar colors with their unlock lists, a 200-slot inventory, a 24-slot vending list, dog
 * affection points, part-time counters and achievement totals. INIT must run once before anything
 * else, because it allocates the slot lists and the achievement dictionary that RESET, LOAD and
 * the inventory methods index into, and then it calls RESET. Gameplay code changes the state
 * through the Add, Spend and Remove methods, which clamp values and push new totals to the
 * UIManager HUD, notifications, AchievementManager and the static events. SAVE copies the state
 * into SaveSystemManager.saveObject, and LOAD rebuilds it from a SaveObject, resolving item IDs by
 * name through ItemDataManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ItemEnum;
using QuestEnum;
using CharacterIDEnum;
using NotificationEnum;

/// <summary>
/// All state lives in static fields, so every instance shares it. The instance-level GetObjectData
/// writes nothing into the SerializationInfo; persistence goes through SAVE and LOAD instead.
/// </summary>
[System.Serializable]
public class PlayerData : System.Runtime.Serialization.ISerializable
{    
    #region DATA_NAME_ID
    /// <summary>
    /// RESET does not touch this field. It keeps its value until the characterName setter or LOAD
    /// assigns it.
    /// </summary>
    static string _characterName;
    static string _dogName;
    #endregion

    #region DATA_GOLD
    private static int _gold;
    #endregion

    #region DATA_WOOD_STONE
    private static int _wood;
    private static int _stone;
    #endregion

    #region DATA_BADGE_BLACKSMITH_REPOUTATION_ETC
    private static int _badgeLevel;
    private static int _reputation;
    #endregion

    #region DATA_PLAYTIME
    private static float _playTime;
    #endregion

    #region UPGRADE LEVEL (CARPENTER, BLACKSMITH, TRUST)
    static int blacksmithLevel;
    static int carpenterLevel;
    static int trustPoint;
    static int trustPenalty;

    /// <summary>
    /// Subscribers get the value in the sender argument. OnItemAdd is raised with false,
    /// OnTrustPointChange with the boxed trust points, and OnBadgeLevelUp with true.
    /// </summary>
    public static EventHandler OnItemAdd;
    public static EventHandler OnTrustPointChange;
    public static EventHandler OnBadgeLevelUp;
    #endregion

    #region CHARACTER_AVATAR_VARIABLE
    /// <summary>
    /// Sprite names that CHECK_NOXE_RATING shows for a food the dog has already eaten.
    /// </summary>
    private const string NOXE_ANGRY_RATING = "UI_ICON_NOXE_ANGRY_FOOD";
    private const string NOXE_NORMAL_RATING = "UI_ICON_NOXE_NORMAL_FOOD";
    private const string NOXE_HAPPY_RATING = "UI_ICON_NOXE_HAPPY_FOOD";
    private static Color _skinColor;
    private static Color _hairColor;
    private static Color _eyesColor;
    private static Color _clothColor;
    private static Color _capeColor;
    private static int _hairStyleID;
    private static CharacterGender _genderID;
    #endregion

    #region MINIGAME_PART_TIME
    private static int partTimePoliceStationCount;
    private static int partTimePostOfficeCount;
    private static int partTimeChurchCount;
    #endregion

    #region QUEST BUILD
    private static List<QuestData> playerCurrentActiveQuest = new List<QuestData>();
    #endregion
    private static int diseaseLevel;

    #region DOGIE
    static int dogieFP = 0;
    /// <summary>
    /// IDs of foods already fed to the dog, with no duplicates, because ADD_DOGIE_FOOD checks
    /// Contains before adding.
    /// </summary>
    static List<ItemEnum.ItemID> dogieFoodList;
    static DogieSetting dogieSetting;
    #endregion

    #region UNLOCK_STATE_COLOR
    /// <summary>
    /// One flag per tailor color. True means locked and false means unlocked. RESET sizes each list
    /// from the tailor settings, and the UNLOCK methods clear single entries.
    /// </summary>
    static List<bool> skinColorLockState;
    static List<bool> hairColorLockState;
    static List<bool> eyesColorLockState;
    static List<bool> clothColorLockState;
    static List<bool> capeColorLockState;
    #endregion

    #region ACHIEVEMENT
    static AchievementDict achievementDict;
    #endregion

    #region ITEM
    /// <summary>
    /// This is the player current item inventory
    /// </summary>
    private static List<ItemData> inventoryData = new List<ItemData>();

    /// <summary>
    /// This is the current vending item data including player purchased item
    /// </summary>
    private static List<ItemData> vendingData = new List<ItemData>();
    #endregion

    #region METHOD


    /// <summary>
    /// Initialize player data
    /// </summary>
    public static void INIT()
    {
        // Holds the dog affection thresholds and food preferences that the DOGIE methods read, so
        // it must be loaded before any of them runs.
        dogieSetting = Resources.Load<DogieSetting>("Settings/DOGIE_SETTING");

        // INIT appends to the lists, so it is meant to run once. RESET and LOAD write slots 0 to
        // 199 and 0 to 23 by index and would throw if these slots did not exist.
        for (int i = 0; i < 200; i++)
        {
            ItemData newItemData = new ItemData();
            newItemData.CloneItem(ItemDataManager.GET_EMPTY_DATA);
            inventoryData.Add(newItemData);
        }

        for (int i = 0; i < 24; i++)
        {
            ItemData newItemData = new ItemData();
            newItemData.CloneItem(ItemDataManager.GET_EMPTY_DATA);
            vendingData.Add(newItemData);
        }

        // Must exist before RESET runs, because RESET calls Clear on it.
        achievementDict = new AchievementDict();

        RESET();
    }

    /// <summary>
    /// Reset/Start new player data
    /// </summary>
    public static void RESET()
    {
        // The name, colors, gender and hair style of the player character are not reset here, so
        // they keep their previous values until they are set again.
        _dogName = "Noxe";

        _gold = 0;
        _wood = 0;
        _stone = 0;
        diseaseLevel = 0;

        _badgeLevel = 0;
        _reputation = 0;
        _playTime = 0f;

        blacksmithLevel = 0;
        carpenterLevel = 0;

        trustPoint = 0;
        trustPenalty = 0;

        partTimePoliceStationCount = 0;
        partTimePostOfficeCount = 0;
        partTimeChurchCount = 0;

        dogieFP = 0;

        // Gives the total and default color counts that size the lock-state lists. ShopDataManager
        // must already be set up when RESET runs.
        TailorManagerSetting tailorSetting;

        #region RESET INVENTORY
        for (int i = 0; i < 200; i++)
        {
            inventoryData[i].CloneItem(ItemDataManager.GET_EMPTY_DATA);
        }
        #endregion

        #region RESET VENDING
        for (int i = 0; i < 24; i++)
        {
            vendingData[i].CloneItem(ItemDataManager.GET_EMPTY_DATA);
        }
        #endregion

        tailorSetting = ShopDataManager.TAILOR_MANAGER_SETTING;

        #region LOCK/UNLCOK STATE RESET
        // An existing list is cleared and refilled instead of being replaced, so the same object
        // stays in place after each RESET.
        if (skinColorLockState == null)
            skinColorLockState = new List<bool>();
        else   skinColorLockState.Clear(); 
        
        if (hairColorLockState == null)
            hairColorLockState = new List<bool>();
        else   hairColorLockState.Clear(); 
        
        if (eyesColorLockState == null)
            eyesColorLockState = new List<bool>();
        else   eyesColorLockState.Clear(); 
        
        if (clothColorLockState == null)
            clothColorLockState = new List<bool>();
        else   clothColorLockState.Clear(); 
        
        if (capeColorLockState == null)
            capeColorLockState = new List<bool>();
        else   capeColorLockState.Clear();

        if (dogieFoodList == null)
            dogieFoodList = new List<ItemID>();
        else dogieFoodList.Clear();

    // Index i stays locked only when it is greater than the default count. For example, a default
    // of 3 and a total of 6 give unlocked indices 0 to 3 and locked indices 4 and 5.
    for (int i = 0; i < tailorSetting.TOTAL_SKIN_COLOR_CNT; i++) skinColorLockState.Add((i > tailorSetting.DEFAULT_SKIN_COLOR_CNT));
    for (int i = 0; i < tailorSetting.TOTAL_HAIR_COLOR_CNT; i++) hairColorLockState.Add((i > tailorSetting.DEFAULT_HAIR_COLOR_CNT));
    for (int i = 0; i < tailorSetting.TOTAL_EYES_COLOR_CNT; i++) eyesColorLockState.Add((i > tailorSetting.DEFAULT_EYES_COLOR_CNT));
    for (int i = 0; i < tailorSetting.TOTAL_CLOTH_COLOR_CNT; i++) clothColorLockState.Add((i > tailorSetting.DEFAULT_CLOTH_COLOR_CNT));
    for (int i = 0; i < tailorSetting.TOTAL_CAPE_COLOR_CNT; i++) capeColorLockState.Add((i > tailorSetting.DEFAULT_CAPE_COLOR_CNT));
        #endregion

        #region RESET ACHIEVEMENT
        achievementDict.Clear();
        #endregion
    }

    /// <summary>
    /// Just to debug reason.
    /// </summary>
    public static void DEFAULT_ITEMS()
    {
        // Removes 100 trust with no notification, which floors trust at 0 and starts the trust
        // penalty whenever trust was 100 or less. It then grants 500 gold without the popup,
        // although the HUD and achievements are still updated.
        TrustDown(100, false);
        AddGold(500,false);
    }

    #region PLAYER_PLAYTIME
    /// <summary>
    /// Total game playtime adding slowly each second
    /// </summary>
    public static void PLAYING_TIME_ELAPSED()
    {
        // Uses unscaled time, so the total keeps growing while Time.timeScale is 0. It has to be
        // called every frame to track real time.
        _playTime += Time.unscaledDeltaTime;
    }
    #endregion

    #region ISERIALIZABLE
    /// <summary>
    /// Currently not used
    /// </summary>
    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
    #endregion

    #region QUEST
    /// <summary>
    /// Takes each required item out of the inventory. The bool from RemoveItem is ignored, so an
    /// item the player lacks is skipped without error.
    /// </summary>
    public static void SubmitQuestItem(QuestCollectRequirement _questReq)
    {
        foreach (QuestCollectItems_List _req in _questReq.TARGET_COLLECT_ITEM)
        {
            RemoveItem(_req.GetItem, _req.count);
        }
    }

    /// <summary>
    /// Walks every delivery target and removes each of its items by its own count.
    /// </summary>
    public static void SubmitQuestItem(QuestDeliveryRequirement _questReq)
    {
        foreach (QuestDeliveryList _req in _questReq.TARGET_DELIVERY)
        {
            for (int i = 0; i < _req.deliveryItemList.Count; i++)
            {
                QuestDeliveryItem _item = _req.deliveryItemList[i];
                RemoveItem(_item.GetItemID, _item.count);
            }
        }
    }

    /// <summary>
    /// Fixed list of the public-service items that the quest board hands out.
    /// </summary>
    public static void FlushQuestBoardItem()
    {
        List<ItemEnum.ItemID> questBoardItemList = new List<ItemEnum.ItemID>();
        questBoardItemList.Add(ItemID.PUBLIC_SERVICE_ANIMAL_FECES);
        questBoardItemList.Add(ItemID.PUBLIC_SERVICE_BROCHURES);
        questBoardItemList.Add(ItemID.PUBLIC_SERVICE_DRIFTED_TRASH);
        questBoardItemList.Add(ItemID.PUBLIC_SERVICE_GARBAGE);
        questBoardItemList.Add(ItemID.PUBLIC_SERVICE_WILD_BEEHIVE);

        for (int i = 0; i < questBoardItemList.Count; i++)
        {
            // Returns the live slot, so setting the quantity to zero changes the inventory
            // directly. The slot keeps its item ID until RefreshInventory removes slots with zero
            // quantity. Until then, AddItem still finds the slot and adds to it.
            ItemData item = GetItemDataFromInventory(questBoardItemList[i]);
            if(item.itemID != ItemEnum.ItemID.EMPTY) item.itemQty = 0;
        }
    }

    #endregion

    #region CURRENCY_GOLD
    /// <summary>
    /// Add another gold to player gold account
    /// </summary>
    /// <param name="_g"></param>
    public static void AddGold(int _g, bool _withNotification = true)
    {
        // Only positive amounts show a popup. The non-short-circuit & gives the same result as &&
        // here.
        if (_g > 0 & _withNotification)
            UIManager.NOTIFICATION_UI_MANAGER.CallGoldNotification(_g);

        _gold += _g;
        // The cap applies after adding. AchievementManager still receives the full requested
        // amount, including any part the cap removes.
        if (_gold > StaticParameter.MAX_GOLD)
            _gold = StaticParameter.MAX_GOLD;

        UIManager.GAME_HUD.GetGoldUI.UpdateValue(_gold);

        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_COINS, _g);
    }

    /// <summary>
    /// Spend gold
    /// </summary>
    /// <param name="_g"></param>
    public static void SpendGold(int _g)
    {
        // Does not check whether the player can pay; the balance only floors at 0. Callers that
        // must refuse a purchase should compare with GetGold first.
        _gold -= _g;
        if (_gold < 0) _gold = 0;

        UIManager.GAME_HUD.GetGoldUI.UpdateValue(_gold);
    }
    #endregion

    #region CURRENCY_WOOD_STONE
    /// <summary>
    /// Add wood
    /// </summary>
    /// <param name="_w"></param>
    public static void AddWood(ItemData _woodData)
    {
        // The amount of wood comes from the item's buyingPrice, not its itemQty. A wood item with
        // buyingPrice 5 adds 5 wood, capped at MAX_WOOD.
        _wood += _woodData.buyingPrice;
        if (_wood > StaticParameter.MAX_WOOD)
            _wood = StaticParameter.MAX_WOOD;

        UIManager.GAME_HUD.GetWoodUI.UpdateValue(_wood);

        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_WOODS, _woodData.buyingPrice);
    }
    /// <summary>
    /// Spend wood
    /// </summary>
    /// <param name="_g"></param>
    public static void SpendWood(int _w)
    {
        _wood -= _w;
        if (_wood < 0) _wood = 0;

        UIManager.GAME_HUD.GetWoodUI.UpdateValue(_wood);
    }

    /// <summary>
    /// Add stone
    /// </summary>
    /// <param name="_w"></param>
    public static void AddStone(ItemData _stoneData)
    {
        // Same rule as wood: buyingPrice is the number of stones added, capped at MAX_STONE.
        _stone += _stoneData.buyingPrice;
        if (_stone > StaticParameter.MAX_STONE)
            _stone = StaticParameter.MAX_STONE;

        UIManager.GAME_HUD.GetStoneUI.UpdateValue(_stone);

        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_STONES, _stoneData.buyingPrice);
    }

    /// <summary>
    /// Spend stone
    /// </summary>
    /// <param name="_g"></param>
    public static void SpendStone(int _s)
    {
        _stone -= _s;
        if (_stone < 0) _stone = 0;

        UIManager.GAME_HUD.GetStoneUI.UpdateValue(_stone);
    }

    #endregion CURRENCY_WOOD_STONE

    #region INVENTORY
    /// <summary>
    /// Add item (Regardless the item belong for inventory or sell)
    /// </summary>
    /// <param name="_itemData">Target added item</param>
    /// <param name="_notification">Notif TRUE -> Show grant item notif</param>
    public static void AddItem(ItemData _itemData, bool _notification = true)
    {
        // Currency items are detected by the text of their enum names and never take an inventory
        // slot. Wood and stone go to their counters, and any other CURRENCY item returns without
        // changing anything.
        if (_itemData.itemID.ToString().Contains("CURRENCY"))
        {
            if (_itemData.itemID.ToString().Contains("CURRENCY_WOOD"))
            {
                AddWood(_itemData);
                return;
            }
            else if(_itemData.itemID.ToString().Contains("CURRENCY_STONE"))
            {
                AddStone(_itemData);
                return;
            }
            return;
        }

        // The popup gets the lock state from before UNLOCK_ITEM_STATE runs below, so it can tell
        // whether this is the first time the item was collected.
        if(_notification)
            UIManager.NOTIFICATION_UI_MANAGER.CallItemNotification(_itemData, ItemDataManager.GET_ITEM_LOCK_STATE(_itemData.itemID));

        // At most one slot holds each ID, so quantities pile up in that slot. A slot whose
        // quantity was zeroed still matches here.
        ItemData newItem = inventoryData.Find(x => x.itemID == _itemData.itemID);

        if (newItem == null)
        {
            // Copies the whole incoming item, including its itemQty, into the first empty slot.
            inventoryData.Find(x => x.itemID == ItemEnum.ItemID.EMPTY).CloneItem(_itemData);
        }
        else
        {
            newItem.itemQty += _itemData.itemQty;

            // Example: with 95 held, adding 10 gives 105, which is clamped to MAX_ITEM_QTY if that
            // limit is lower.
            if (newItem.itemQty > StaticParameter.MAX_ITEM_QTY)
                newItem.itemQty = StaticParameter.MAX_ITEM_QTY;
        }

        // Runs before UNLOCK_ITEM_STATE, so a journal entry is added only when an item is picked
        // up for the first time.
        if (ItemDataManager.GET_ITEM_LOCK_STATE(_itemData.itemID))
            JournalNotificationManager.ADD_NOTIFICATION(_itemData.itemID);

        ItemDataManager.UNLOCK_ITEM_STATE(_itemData.itemID);
        BattleManager.ADD_LOG_ITEM(_itemData);

        if(_itemData.itemType == ItemEnum.ItemType.FURNITURE) AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.COLLECT_FURNITURES, 1);

        OnItemAdd?.Invoke(false, EventArgs.Empty);
    }
    /// <summary>
    /// Remove item
    /// </summary>
    /// <param name="_itemID"></param>
    public static bool RemoveItem(ItemEnum.ItemID _itemID, int _cnt = 1)
    {
        // EMPTY is refused because slots holding EMPTY stand for free space.
        if (_itemID == ItemEnum.ItemID.EMPTY) return false;

        // Returns GET_EMPTY_DATA when the item is not held, and the itemID check below treats that
        // result as a failure.
        ItemData thisItem = GetItemDataFromInventory(_itemID);
        ItemEnum.ItemType itemType = thisItem.itemType;

        if (thisItem != null && thisItem.itemID != ItemEnum.ItemID.EMPTY)
            thisItem.itemQty -= _cnt;
        else return false;

        // Removing more than the player holds still succeeds. For example, 3 held minus 5 gives
        // -2, the slot is reset to empty and the method returns true.
        if (thisItem.itemQty <= 0)
            thisItem.CloneItem(ItemDataManager.GET_EMPTY_DATA);

        return true;
    }


    /// <summary>
    /// Takes away one unit. A slot that drops to zero is reset to the EMPTY definition, which frees
    /// it for AddItem.
    /// </summary>
    public static void UseItem(ItemEnum.ItemID _itemID)
    {
        ItemData thisItem = GetItemDataFromInventory(_itemID);
        if (thisItem.itemID == ItemEnum.ItemID.EMPTY) return;

        thisItem.itemQty--;
        if (thisItem.itemQty <= 0)
            thisItem.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(ItemEnum.ItemID.EMPTY));
    }

    /// <summary>
    /// Only CONSUMEABLE items restore health and then stamina. The quantity is not changed here, so
    /// UseItem or RemoveItem must remove the eaten item.
    /// </summary>
    public static void FoodConsume(ItemEnum.ItemID _itemID)
    {
        ItemData thisItem = GetItemDataFromInventory(_itemID);
        if (thisItem.itemID == ItemEnum.ItemID.EMPTY) return;

        if(thisItem.itemType == ItemType.CONSUMEABLE)
        {
            PlayerCharacter.Instance.characterStatus.CalculateStatus(thisItem.health, 0, 0);
            PlayerCharacter.Instance.characterStatus.CalculateStatus(0, thisItem.stamina, 0);
        }
    }

    /// <summary>
    /// Find and return quantity from specific item
    /// </summary>
    /// <param name="_itemID"></param>
    /// <returns></returns>
    public static int GetTotalItem(ItemEnum.ItemID _itemID)
    {
        // Reads the first slot with this ID and returns 0 when the item is not held.
        ItemData itemData = inventoryData.Find(x => x.itemID == _itemID);

        if (itemData != null) return itemData.itemQty;
        return 0;
    }

    /// <summary>
    /// Find item in inventory based on _itemID
    /// </summary>
    /// <param name="_itemID"></param>
    /// <returns></returns>
    public static ItemData GetItemDataFromInventory(ItemEnum.ItemID _itemID)
    {
        // Returns the live slot object, so callers can edit the quantity in place. When the item
        // is absent it returns GET_EMPTY_DATA, so callers check itemID before writing.
        ItemData itemData = inventoryData.Find(x => x.itemID == _itemID);

        if (itemData != null) return itemData;
        return ItemDataManager.GET_EMPTY_DATA;
        
    }

    public static ItemData GetItemDataFromInventory(string _itemIDString)
    {
        // Enum.Parse throws ArgumentException for a name that does not match an ItemID. Unlike the
        // enum overload, this version also treats a slot with zero or less quantity as absent.
        ItemEnum.ItemID _itemID = (ItemID)Enum.Parse(typeof(ItemID), _itemIDString);

        ItemData itemData = inventoryData.Find(x => x.itemID == _itemID);

        if (itemData != null && itemData.itemQty > 0)
            return itemData;

        return ItemDataManager.GET_EMPTY_DATA;

    }

    /// <summary>
    /// Refreshing inventory. This method reordered the _inventorySlot of the item to start always from the top order
    /// </summary>
    public static void RefreshInventory()
    {
        // Compacts the inventory while keeping item order. For example, slots [A, empty, B with
        // qty 0, C] become [A, C, empty, empty]. Valid slots are cloned first, because
        // ClearInventoryData wipes the same objects they would otherwise be read from.
        List<ItemData> tempValidItemDataList = new List<ItemData>();
        ItemData thisItem = null;

        for (int i = 0; i < inventoryData.Count; i++)
        {
            thisItem = inventoryData[i];

            ItemData newItem = new ItemData();
            if (thisItem.itemQty > 0 && thisItem.itemID != ItemID.EMPTY)
            {
                newItem.CloneItem(thisItem);
                tempValidItemDataList.Add(newItem);
            }
        }

        ClearInventoryData();

        for (int i = 0; i < tempValidItemDataList.Count; i++)
        {

            if (tempValidItemDataList[i].itemID != ItemID.EMPTY)
            {
                inventoryData[i].CloneItem(tempValidItemDataList[i]);
            }
        }

        tempValidItemDataList.Clear();
        tempValidItemDataList = null;

        BattleManager.ADD_LOG_ITEM(thisItem);
    }

    /// <summary>
    /// Selection sort over the first GetInventoryItemCount positions. This assumes items are packed
    /// at the front, as RefreshInventory leaves them. For each position i, the best candidate among
    /// the later slots is found with SwapBetweenItemData and swapped into place.
    /// </summary>
    public static void SortInventory(InventorySortEnum.InventorySortID inventorySortID = InventorySortEnum.InventorySortID.QUANTITY_ASC)
    {
        int last_idx = 0;
        int final_idx = 0;
        int i = 0;

        ItemData data1 = new ItemData();
        ItemData data2 = new ItemData();
        ItemData tmpData = new ItemData();

        data1.CloneItem(inventoryData[0]);
        data2.CloneItem(inventoryData[0]);
        tmpData.CloneItem(ItemDataManager.GET_EMPTY_DATA);

        // Counts slots whose ID is not EMPTY, including slots with zero quantity, and uses that as
        // the number of positions to fill.
        last_idx = GetInventoryItemCount;
        final_idx = 0;
        i = 0;

        while(i < last_idx - 1)
        {
            for (int j = i + 1; j < inventoryData.Count; j++)
            {
                data2.CloneItem(inventoryData[j]);

                if(data2.itemID == ItemEnum.ItemID.EMPTY && data2.itemQty < 0) {
                    continue;
                }

                // Each time the candidate loses to slot j, slot j becomes the new candidate. For
                // example, with QUANTITY_ASC and quantities [5, 2, 8], position 0 takes 2 from
                // slot 1, the quantities become [2, 5, 8], and position 1 keeps 5.
                if (SwapBetweenItemData(data1, data2, inventorySortID))
                {
                    data1.CloneItem(data2);
                    final_idx = j;
                }
            }

            tmpData.CloneItem(inventoryData[i]);
            // A swap happens only when another item won. final_idx points to the slot the winner
            // came from, and that slot receives the displaced item.
            if(tmpData.itemID != data1.itemID)
            {
                inventoryData[i].CloneItem(data1);
                inventoryData[final_idx].CloneItem(tmpData);
            }

            i += 1;
            // Resets the candidate to the next position, so a position with no better later item
            // is left where it is.
            final_idx = i;
            data1.CloneItem(inventoryData[i]);
        }
    }

    /// <summary>
    /// Clear all inventory data to defaul empty data
    /// </summary>
    private static void ClearInventoryData()
    {
        for (int i = 0; i < inventoryData.Count; i++)
        {
            inventoryData[i].CloneItem(ItemDataManager.GET_EMPTY_DATA);
        }
    }

    /// <summary>
    /// Returns true when _data2 should come before _data1, which makes _data2 the new candidate in
    /// SortInventory.
    /// </summary>
    private static bool SwapBetweenItemData(ItemData _data1, ItemData _data2, InventorySortEnum.InventorySortID _inventorySortID)
    {
        bool needSwap = false;
        string _sortName = _inventorySortID.ToString();

        //Empty slots go last; a sort by an element puts the materials of that element first
        if (_data2.itemID == ItemEnum.ItemID.EMPTY) return false;
        if (_data1.itemID == ItemEnum.ItemID.EMPTY) return true;

        // An element match means the sort ID's enum name starts with the material's element name.
        // This match takes priority over quantity.
        bool _isElement1 = _data1.itemType == ItemEnum.ItemType.MATERIAL && _sortName.StartsWith(_data1.itemElement.ToString());
        bool _isElement2 = _data2.itemType == ItemEnum.ItemType.MATERIAL && _sortName.StartsWith(_data2.itemElement.ToString());
        if (_isElement1 != _isElement2) return _isElement2;

        // Quantity ordering applies only to sort IDs ending in _ASC or _DESC. For other names, and
        // for equal quantities, the current order is kept.
        if (_sortName.EndsWith("_ASC")) needSwap = _data2.itemQty < _data1.itemQty;
        else if (_sortName.EndsWith("_DESC")) needSwap = _data2.itemQty > _data1.itemQty;

        return needSwap;
    }
    #endregion INVENTORY

    #region REPOUTATION_TRUST
    /// <summary>
    /// A zero amount does nothing. _fromLoad suppresses the popup but still raises the event.
    /// </summary>
    public static void TrustUp(int _value = 0, bool _fromLoad = false)
    {
        if (_value == 0) return;

        trustPoint += _value;
        // Trust is capped at ReputationManager.MAX_TRUST_LEVEL.
        if (trustPoint >= ReputationManager.MAX_TRUST_LEVEL)
        {
            trustPoint = ReputationManager.MAX_TRUST_LEVEL;
        }

        if (!_fromLoad)
            UIManager.NOTIFICATION_UI_MANAGER.CallEtcNotification(NotificationID.REPUTATION_UP);

        OnTrustPointChange?.Invoke(trustPoint, EventArgs.Empty);
    }
    public static void TrustDown(int _value = 0, bool _notification = true)
    {
        trustPoint -= _value;
        // Reaching zero starts the penalty countdown. For example, 30 trust minus 50 gives 0 and
        // sets trustPenalty to TRUST_PENALTY_IN_DAY. This also happens when trust is already 0.
        if (trustPoint <= 0)
        {
            trustPoint = 0;
            trustPenalty = ReputationManager.TRUST_PENALTY_IN_DAY;
        }
        if(_notification)
            UIManager.NOTIFICATION_UI_MANAGER.CallEtcNotification(NotificationID.REPUTATION_DOWN);

        OnTrustPointChange?.Invoke(trustPoint, EventArgs.Empty);
    }
    /// <summary>
    /// Counts the penalty down by one per call. The trust event is raised only on the call that
    /// ends the penalty, so listeners can re-read the state.
    /// </summary>
    public static void TrustPenaltyUpdate()
    {
        if(trustPenalty > 0)
        {
            trustPenalty--;
            if (trustPenalty <= 0) OnTrustPointChange?.Invoke(trustPoint, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Sets the level to the given value instead of adding to it.
    /// </summary>
    public static void BadgeLevelUp(int _level)
    {
        _badgeLevel = _level;

        OnBadgeLevelUp?.Invoke(true, EventArgs.Empty);
    }

    #endregion

    #region CHARACTERS_AVATAR
    public static Color SKIN_COLOR {
        get { return _skinColor; }
        set { _skinColor = value; }
    }
    public static Color HAIR_COLOR
    {
        get { return _hairColor; }
        set { _hairColor = value; }
    }
    public static Color EYES_COLOR
    {
        get { return _eyesColor; }
        set { _eyesColor = value; }
    }
    public static Color CLOTH_COLOR
    {
        get { return _clothColor; }
        set { _clothColor = value; }
    }
    public static Color CAPE_COLOR
    {
        get { return _capeColor; }
        set { _capeColor = value; }
    }
    public static CharacterGender GENDER {
        get { return _genderID; }
        set { _genderID = value; }
    }

    public static int HAIR_STYLE_ID {
        get { return _hairStyleID; }
        set { _hairStyleID = value; }
    }

    /// <summary>
    /// Pushes the stored appearance onto the live character, if one exists, and onto the two
    /// materials. The skin tone for the hair material is derived from the skin hue.
    /// </summary>
    public static void UPDATE_CHARACTER_COLOR(ref Material _torsoMaterial, ref Material _hairMaterial)
    {
        if(PlayerCharacter.Instance != null)
        {
            PlayerCharacter.Instance.characterCreationGenderAndHair.ChangeGender(GENDER, true);
            PlayerCharacter.Instance.characterCreationGenderAndHair.ChangeHair(HAIR_STYLE_ID);
        }

        _torsoMaterial.SetColor("_SkinColor", _skinColor);

        _torsoMaterial.SetColor("_EyesColor", _eyesColor);
        _torsoMaterial.SetColor("_ClothColor", _clothColor);
        _torsoMaterial.SetColor("_CapeColor", _capeColor);

        Color _finalSkinColor = new Color();
        Color _finalSkinColorLine = new Color();

        Vector3 _multi_1 = _torsoMaterial.GetVector("_Multi_1");
        Vector3 _multi_2 = _torsoMaterial.GetVector("_Multi_2");
        float h, s, v;
        // Color.RGBToHSV gives a hue from 0 to 1. (h + 0.6) % 1 is below 0.5 for hues from 0.4 up
        // to, but not including, 0.9, and those hues use _Multi_1. For example, h = 0.5 gives 0.1
        // and uses _Multi_1, while h = 0.1 gives 0.7 and uses _Multi_2.
        Color.RGBToHSV(_skinColor, out h, out s, out v);

        if (((h + 0.6f) % 1f) < 0.5f)
        {
            // The fill tone multiplies each channel by the multiplier squared. For example, r =
            // 0.8 with a multiplier of 0.9 gives 0.648. Alpha is never set, so it stays at the 0
            // given by new Color().
            _finalSkinColor.r = _skinColor.r * _multi_1.x * _multi_1.x;
            _finalSkinColor.g = _skinColor.g * _multi_1.y * _multi_1.y;
            _finalSkinColor.b = _skinColor.b * _multi_1.z * _multi_1.z;

            _finalSkinColorLine.r = _skinColor.r * _multi_1.x;
            _finalSkinColorLine.g = _skinColor.g * _multi_1.y;
            _finalSkinColorLine.b = _skinColor.b * _multi_1.z;
        }
        else
        {
            _finalSkinColor.r = _skinColor.r * _multi_2.x * _multi_2.x;
            _finalSkinColor.g = _skinColor.g * _multi_2.y * _multi_2.y;
            _finalSkinColor.b = _skinColor.b * _multi_2.z * _multi_2.z;

            _finalSkinColorLine.r = _skinColor.r * _multi_2.x;
            _finalSkinColorLine.g = _skinColor.g * _multi_2.y;
            _finalSkinColorLine.b = _skinColor.b * _multi_2.z;
        }

        _hairMaterial.SetColor("_HairColor", _hairColor);
        // The hair material's _SkinColor gets the adjusted tone, not the raw skin color.
        _hairMaterial.SetColor("_SkinColor", _finalSkinColor);
    }

    /// <summary>
    /// Marks one color as unlocked. The index must be inside the list that RESET or LOAD built, or
    /// List&lt;T&gt; throws.
    /// </summary>
    public static void UNLOCK_SKIN_COLOR(int _index)
    {
        skinColorLockState[_index] = false;
    }
    public static void UNLOCK_HAIR_COLOR(int _index)
    {
        hairColorLockState[_index] = false;
    }
    public static void UNLOCK_EYES_COLOR(int _index)
    {
        eyesColorLockState[_index] = false;
    }
    public static void UNLOCK_CLOTH_COLOR(int _index)
    {
        clothColorLockState[_index] = false;
    }
    public static void UNLOCK_CAPE_COLOR(int _index)
    {
        capeColorLockState[_index] = false;
    }
    #endregion

    #region MINIGAME_PART_TIME
    /// <summary>
    /// Maps each mini-game to its workplace counter: SEPARATE to the police station, SEQUENCE to
    /// the post office and MASH to the church. Other IDs are ignored. This method does not report
    /// achievements.
    /// </summary>
    public static void IncreasePartTimeCount(MiniGameEnum.MiniGameID _miniGameID)
    {
        switch (_miniGameID)
        {
            case MiniGameEnum.MiniGameID.SEPARATE:
                partTimePoliceStationCount++;
                break;
            case MiniGameEnum.MiniGameID.SEQUENCE:
                partTimePostOfficeCount++;
                break;
            case MiniGameEnum.MiniGameID.MASH:
                partTimeChurchCount++;
                break;
        }
    }
    /// <summary>
    /// Increase achivement part time mini game action each solving process
    /// </summary>
    /// <param name="_miniGameID"></param>
    public static void IncreasePartTimeCountAchievement(MiniGameEnum.MiniGameID _miniGameID)
    {
        switch (_miniGameID)
        {
            case MiniGameEnum.MiniGameID.SEPARATE:
                AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.PART_TIME_POLICE_OFFICER, 1);
                break;
            case MiniGameEnum.MiniGameID.SEQUENCE:
                AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.PART_TIME_POST_OFFICE, 1);
                break;
            case MiniGameEnum.MiniGameID.MASH:
                AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.PART_TIME_CHURCH, 1);
                break;
        }
    }

    /// <summary>
    /// Returns 0 for any mini-game that has no counter.
    /// </summary>
    public static int GetPartTimeCount(MiniGameEnum.MiniGameID _miniGameID)
    {
        int val = 0;

        switch (_miniGameID)
        {
            case MiniGameEnum.MiniGameID.SEPARATE:
                val = partTimePoliceStationCount;
                break;
            case MiniGameEnum.MiniGameID.SEQUENCE:
                val = partTimePostOfficeCount;
                break;
            case MiniGameEnum.MiniGameID.MASH:
                val = partTimeChurchCount;
                break;
        }

        return val;
    }
    #endregion

    #region VENDING
    /// <summary>
    /// Setting first initial vending data
    /// </summary>
    /// <param name="_vendingDataList"></param>
    public static void SetVendingData(List<ItemData> _vendingDataList)
    {
        vendingData.Clear();

        int cnt = _vendingDataList.Count;
        for (int i = 0; i < cnt; i++)
        {
            ItemData newItem = new ItemData();
            newItem.CloneItem(_vendingDataList[i]);
            vendingData.Add(newItem);
        }
    }

    /// <summary>
    /// Get vending 
    /// </summary>
    /// <returns></returns>
    public static List<ItemData> GetVendingData()
    {
        return vendingData;
    }

    /// <summary>
    /// Returns the live list, so changes made through it affect the inventory directly.
    /// </summary>
    public static List<ItemData> GetInventoryData
    {
        get { return inventoryData; }
    }

    private static int GetInventoryItemCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < inventoryData.Count; i++)
            {
                if (inventoryData[i].itemID != ItemEnum.ItemID.EMPTY) count++;
            }
            return count;
        }
    }
    #endregion

    #region PLAERY_DATA_ELEMENT
    /// <summary>
    /// Wraps the name in a TextMesh Pro color tag for display. Use characterNameNoColor where the
    /// plain name is needed, as SAVE does with the field.
    /// </summary>
    public static string characterName
    {
        get { return "<#008087>"+_characterName+"</color>"; }
        set { _characterName = value; }
    }

    public static string characterNameNoColor
    {
        get { return _characterName; }
    }

    public static string dogName
    {
        get { return "<#008087>" + _dogName + "</color>"; }
        set { _dogName = value; }
    }

    public static string GetDogNameNoColor
    {
        get { return _dogName; }
    }

    public static int GetGold
    {
        get { return _gold; }
    }

    public static int GetWood
    {
        get { return _wood; }
    }

    public static int GetStone
    {
        get { return _stone; }
    }
    public static int GetBadgeLevel
    {
        get { return _badgeLevel; }
    }
    public static int SetBadgeLevel
    {
        set { _badgeLevel = value; }
    }
    /// <summary>
    /// Set through SetDiseasePhase or the DISEASE_LEVEL_UP command. Both also unlock potions for
    /// that level.
    /// </summary>
    public static int GetDiseaseLevel
    {
        get { return diseaseLevel; }
    }
    /// <summary>
    /// Returns the raw affection points, not the 0 or 1 tier from GET_DOGIE_FP.
    /// </summary>
    public static int GetDogLevel
    {
        get { return dogieFP; }
    }

    public static void SetDiseasePhase(int _phase)
    {
        diseaseLevel = _phase;
        PotionDataManager.UNLOCK_POTIONS_BY_DISEASE_LEVEL(_phase);
    }

    /// <summary>
    /// True whenever any trust points remain, regardless of how many.
    /// </summary>
    public static bool GetTrustLevel
    {
        get { return trustPoint > 0; }
    }
    #endregion

    #region DOGIEDOGIE

    public static void ADD_DOGIE_FOOD(ItemEnum.ItemID _itemID)
    {
        if (dogieFoodList.Contains(_itemID) == false) dogieFoodList.Add(_itemID);
    }

    /// <summary>
    /// Each call past the full threshold re-activates the FP2 event unless it is completed and
    /// reports the achievement. The return skips the half-threshold check.
    /// </summary>
    public static void ADD_DOGIE_FP_POINT(int value)
    {
        dogieFP += value;

        if(dogieFP >= dogieSetting.POINT_FP_1)
        {
            if (ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NOXE_FP2_01) != EventState.COMPLETED)
                ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NOXE_FP2_01);
            
            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FP_3_DOG, 1);
            return;
        }
        
        // Integer division, so a POINT_FP_1 of 101 gives a threshold of 50.
        if(dogieFP >= dogieSetting.POINT_FP_1/2)
        {
            if (ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NOXE_FP1_01) != EventState.COMPLETED)
                ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NOXE_FP1_01);
        }
    }
    /// <summary>
    /// Tier 0 below POINT_FP_1 and tier 1 at or above it.
    /// </summary>
    public static int GET_DOGIE_FP { 
        get
        {
            if (dogieFP < dogieSetting.POINT_FP_1) 
                return 0;
            else
                return 1;
        } 
    }

    public static float GET_DOGIE_FP_POINT_PERCENT
    {
        get
        {
            // Progress toward the full threshold. For example, with POINT_FP_1 = 100, 40 points
            // give 0.4 and 150 points are clamped to 1.
            return Mathf.Clamp(((float)dogieFP / (float)dogieSetting.POINT_FP_1), 0f, 1f);
        }
    }

    public static List<ItemEnum.ItemID> GetDogieFoodList
    {
        get { return dogieFoodList; }
    }

    public static DogieSetting DOGIE_SETTING
    {
        get { return dogieSetting; }
    }


    /// <summary>
    /// Rates only foods the dog has already eaten. For other foods the sprite is left exactly as it
    /// was and is not hidden.
    /// </summary>
    public static void CHECK_NOXE_RATING(ItemEnum.ItemID _foodID, ref tk2dSprite _sprite)
    {
        if(dogieFoodList.Contains(_foodID))
        {
            bool _isUnfavorite = dogieSetting.IS_UNFAVORITE_FOOD(_foodID);
            bool _isFavorite = dogieSetting.IS_FAVORITE_FOOD(_foodID);

            // The normal face is set first and may be overridden. An unfavorite food wins over a
            // favorite one when both match.
            _sprite.SetSprite(NOXE_NORMAL_RATING);

            if (_isUnfavorite)
            {
                _sprite.SetSprite(NOXE_ANGRY_RATING);
            }
            else if (_isFavorite)
            {
                _sprite.SetSprite(NOXE_HAPPY_RATING);
            }

            _sprite.gameObject.SetActive(true);
        }

        return;
    }
    #endregion

    #region CHARACTER_GENDER_HAIRSTYLE_COLOR

    public static List<bool> GetSkinColorLockState
    {
        get { return skinColorLockState; }
    }

    public static List<bool> GetHairColorLockState
    {
        get { return hairColorLockState; }
    }
    public static List<bool> GetEyesColorLockState
    {
        get { return eyesColorLockState; }
    }
    public static List<bool> GetClothColorLockState
    {
        get { return clothColorLockState; }
    }
    public static List<bool> GetCapeColorLockState
    {
        get { return capeColorLockState; }
    }
    #endregion

    #region COMMAND
    /// <summary>
    /// Expects "PREFIX$value", for example "BLACKSMITH_LEVEL_UP$3", which sets blacksmithLevel to
    /// 3. The string must contain '$', because Substring with a length of -1 throws. Unknown
    /// prefixes are only logged.
    /// </summary>
    public static void COMMAND(string _cmd)
    {
        int prefixIdx = _cmd.IndexOf("$");
        string cmdprefix = "";

        string valString = _cmd.Substring(prefixIdx + 1);

        int val = 0;
        // A value that is not an integer becomes 0.
        if (!Int32.TryParse(valString, out val)) val = 0;

        cmdprefix = _cmd.Substring(0, prefixIdx);

        switch (cmdprefix)
        {
            case "DISEASE_LEVEL_UP":
                diseaseLevel = val;
                PotionDataManager.UNLOCK_POTIONS_BY_DISEASE_LEVEL(val);
                break;
            case "BLACKSMITH_LEVEL_UP":
                blacksmithLevel = val;
                break;
            case "CARPENTER_LEVEL_UP":
                carpenterLevel = val;
                break;
        }

        Debug.Log("RUN PLAYER COMMAND : " + _cmd);
    }
    #endregion

    #region ACHIEVEMENT

    /// <summary>
    /// Adds to the total for an existing group and starts a new group at amount.
    /// </summary>
    public static void AddAchievement(AchievementEnum.ACHIEVEMENT_GROUP group, int amount)
    {
        if (achievementDict.ContainsKey(group))
        {
            if (amount == 1)
                achievementDict[group]++;
            else
                achievementDict[group] += amount;
        }
        else
        {
            achievementDict.Add(group, amount);
        }
    }

    /// <summary>
    /// Any exception, such as KeyNotFoundException for a group never recorded, gives 0.
    /// </summary>
    public static int GetAchievement(AchievementEnum.ACHIEVEMENT_GROUP group)
    {
        try
        {
            return achievementDict[group];
        }
        catch (Exception)
        {
            return 0;
        }        
    }
    #endregion

    #region SAVE_&_LOAD

    /// <summary>
    /// Scalars are copied by value. Lists are assigned by reference, so the save object keeps
    /// tracking later changes to the inventory, vending and lock lists until it is written again.
    /// </summary>
    public static void SAVE()
    {
        SaveSystemManager.saveObject.characterName = _characterName;
        SaveSystemManager.saveObject.dogName = _dogName;

        SaveSystemManager.saveObject.gold = _gold;
        SaveSystemManager.saveObject.wood = _wood;
        SaveSystemManager.saveObject.stone = _stone;
        SaveSystemManager.saveObject.reputation = _reputation;
        SaveSystemManager.saveObject.trustPoint = trustPoint;
        SaveSystemManager.saveObject.trustPenalty = trustPenalty;
        SaveSystemManager.saveObject.badgeLevel = _badgeLevel;

        SaveSystemManager.saveObject.playTime = _playTime;

        SaveSystemManager.saveObject.gender = _genderID;
        SaveSystemManager.saveObject.hairID = _hairStyleID;

        // Stored as the live list. The per-item name in itemIDString is what LOAD reads back.
        SaveSystemManager.saveObject.playerInventoryItemData = inventoryData;
        SaveSystemManager.saveObject.partTimePoliceStationCount = partTimePoliceStationCount;
        SaveSystemManager.saveObject.partTimePostOfficeCount = partTimePostOfficeCount;
        SaveSystemManager.saveObject.partTimeChurchCount = partTimeChurchCount;
        SaveSystemManager.saveObject.playerVendingData = vendingData;

        SaveSystemManager.saveObject.skinColor = _skinColor;
        SaveSystemManager.saveObject.hairColor = _hairColor;
        SaveSystemManager.saveObject.eyesColor = _eyesColor;
        SaveSystemManager.saveObject.clothColor = _clothColor;
        SaveSystemManager.saveObject.capeColor = _capeColor;

        SaveSystemManager.saveObject.skinLockStateList = skinColorLockState;
        SaveSystemManager.saveObject.hairLockStateList = hairColorLockState;
        SaveSystemManager.saveObject.eyesLockStateList = eyesColorLockState;
        SaveSystemManager.saveObject.clothLockStateList = clothColorLockState;
        SaveSystemManager.saveObject.capeLockStateList = capeColorLockState;

        SaveSystemManager.saveObject.diseaseLevel = diseaseLevel;
        SaveSystemManager.saveObject.blacksmithLevel = blacksmithLevel;
        SaveSystemManager.saveObject.carpenterLevel = carpenterLevel;

        SaveSystemManager.saveObject.petDogieFP = dogieFP;
        SaveSystemManager.saveObject.dogieFoodList = dogieFoodList;

        SaveSystemManager.saveObject.achievementDict = PlayerData.achievementDict;
    }

    /// <summary>
    /// Restores fields directly, without going through TrustUp, BadgeLevelUp or the Add methods, so
    /// no popups or achievement checks fire. Only the HUD refresh and the final trust event tell
    /// the UI what changed.
    /// </summary>
    public static void LOAD(SaveObject save)
    {
        #region PLAYER_DATA_LOAD
        _characterName = save.characterName;
        _dogName = save.dogName;

        _gold = save.gold;
        _wood = save.wood;
        _stone = save.stone;
        _reputation = save.reputation;

        _badgeLevel = save.badgeLevel;

        _playTime = save.playTime;

        _genderID = save.gender;
        _hairStyleID = save.hairID;

        _skinColor = save.skinColor;
        _hairColor = save.hairColor;
        _eyesColor = save.eyesColor;
        _clothColor = save.clothColor;
        _capeColor = save.capeColor;

        // Adopts the saved lists themselves, so these lists and the save object share the same
        // list objects from here on.
        skinColorLockState = save.skinLockStateList;
        hairColorLockState = save.hairLockStateList;
        eyesColorLockState = save.eyesLockStateList;
        clothColorLockState = save.clothLockStateList;
        capeColorLockState = save.capeLockStateList;

        trustPoint = save.trustPoint;
        trustPenalty = save.trustPenalty;
        diseaseLevel = save.diseaseLevel;
        blacksmithLevel = save.blacksmithLevel;
        carpenterLevel = save.carpenterLevel;

        UIManager.GAME_HUD.GetGoldUI.UpdateValue(_gold);
        UIManager.GAME_HUD.GetWoodUI.UpdateValue(_wood);
        UIManager.GAME_HUD.GetStoneUI.UpdateValue(_stone);
        #endregion

        #region ITEM_LOAD
        // Slots are rebuilt by position. An entry whose name does not parse leaves its slot empty,
        // and entries after index 199 are not read.
        ClearInventoryData();

        List<ItemData> chunkData = save.playerInventoryItemData;
        int count = chunkData.Count;

        for (int i = 0; i < 200; i++)
        {
            if (i < count)
            {
                ItemData data = new ItemData();

                ItemID _ID;
                if (!Enum.TryParse(chunkData[i].itemIDString, out _ID)) _ID = ItemID.EMPTY;
                if (_ID != ItemID.EMPTY)
                {
                    int qty = chunkData[i].itemQty;

                    // Each item's stats come fresh from ItemDataManager, and only the quantity is
                    // taken from the save.
                    data.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_ID));
                    data.itemQty = qty;

                    inventoryData[i].CloneItem(data);
                }
            }
        }

        partTimePoliceStationCount = save.partTimePoliceStationCount;
        partTimePostOfficeCount = save.partTimePostOfficeCount;
        partTimeChurchCount = save.partTimeChurchCount;
        #endregion

        #region VENDING_DATA_LOAD
        for (int i = 0; i < 24; i++)
        {
            vendingData[i].CloneItem(ItemDataManager.GET_EMPTY_DATA);
        }

        // Unlike the inventory, vending entries are packed from slot 0. An entry that does not
        // parse is skipped without advancing the iterator.
        int iterator = 0;
        foreach (ItemData chunk in save.playerVendingData)
        {
            ItemData data = new ItemData();

            ItemEnum.ItemID _id;
            if (!Enum.TryParse(chunk.itemIDString, out _id)) _id = ItemID.EMPTY;
            if (_id != ItemID.EMPTY)
            {
                int qty = chunk.itemQty;

                data.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_id));
                data.itemQty = qty;

                vendingData[iterator].CloneItem(data);

                iterator++;
            }
        }
        #endregion

        #region DOGIE_LOAD
        dogieFP = save.petDogieFP;
        dogieFoodList = save.dogieFoodList;
        #endregion

        #region ACHIEVEMENT_LOAD

        PlayerData.achievementDict = save.achievementDict;
        #endregion

        // Raised so that trust listeners refresh after a load. The value is passed as the sender.
        OnTrustPointChange?.Invoke(trustPoint, EventArgs.Empty);
    }
    #endregion

    #region COMMAND_CHANGE_OR_ADD_PLAYER_DATA
    /// <summary>
    /// Grants 10 of each of four fixed materials through AddItem, so stacking, caps, unlocks and
    /// logs all apply. Notifications are off unless requested.
    /// </summary>
    public static void CHEAT_ITEM(bool _notif = false)
    {
        List<ItemEnum.ItemID> _item = new List<ItemEnum.ItemID>();
        _item.Add(ItemEnum.ItemID.MATERIAL_BASIL);
        _item.Add(ItemEnum.ItemID.MATERIAL_DAISY);
        _item.Add(ItemEnum.ItemID.MATERIAL_JASMINE);
        _item.Add(ItemEnum.ItemID.MATERIAL_STICKY_JELLY);

        for (int i = 0; i < _item.Count; i++)
        {
            ItemData _itemData = new ItemData();
            _itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_item[i]));
            _itemData.itemQty = 10;
            AddItem(_itemData, _notif);
        }
    }

    /// <summary>
    /// Does nothing when the ID has no definition. Otherwise it grants the item with its popup.
    /// </summary>
    public static void ADD_CHEAT_ITEM(ItemEnum.ItemID item, int qty)
    {
        ItemDataSO _item = ItemDataManager.GET_ITEM_DATA_BY_ID(item);
        ItemData _itemData = new ItemData();

        if (_item != null)
        {
            _itemData.CloneItem(_item);
            _itemData.itemQty = qty;
            AddItem(_itemData, true);
        }
    }

    /// <summary>
    /// Unlike AddWood, this adds the raw amount with no MAX_WOOD cap and no achievement check.
    /// </summary>
    public static void AddWoodCheat(int qty)
    {
        _wood += qty;
        UIManager.GAME_HUD.GetWoodUI.UpdateValue(_wood);
    }

    /// <summary>
    /// Same as AddWoodCheat for stone: there is no MAX_STONE cap and no achievement update.
    /// </summary>
    public static void AddStoneCheat(int qty)
    {
        _stone += qty;
        UIManager.GAME_HUD.GetStoneUI.UpdateValue(_stone);
    }

    #endregion
    #endregion
}

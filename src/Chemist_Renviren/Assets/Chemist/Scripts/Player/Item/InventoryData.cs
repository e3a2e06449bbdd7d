/*
 * Fixed inventory of 200 ItemData slots, where an empty slot carries the EMPTY item ID. Adding
 * stacks onto the slot with the same ID or fills the first empty slot. Removing resets a slot to
 * empty data once its quantity reaches zero, and Refresh packs the remaining items to the front.
 */
using System.Collections.Generic;

public class InventoryData
{
    private List<ItemData> inventoryList;

    public InventoryData()
    {
        inventoryList = new List<ItemData>();
        for (int i = 0; i < 200; i++)
        {
            ItemData data = new ItemData();
            inventoryList.Add(data);
        }
    }

    /// <summary>
    /// Shows a notification first when asked, then merges the item. A slot with the same ID gains
    /// the quantity; otherwise the first EMPTY slot becomes a copy of the item. The item's state is
    /// then unlocked and the item is logged.
    /// </summary>
    public void AddItem(ItemData _itemData, bool _notification = true)
    {
        if (_notification)
        {
            UIManager.NOTIFICATION_UI_MANAGER.CallItemNotification(_itemData, ItemDataManager.GET_ITEM_LOCK_STATE(_itemData.itemID));
        }

        ItemData _databaseItem = inventoryList.Find(x => x.itemID == _itemData.itemID);

        //NOT EXIST IN ITEM DATA BASE. THEN FILL WITH EMPTY ITEM
        if (_databaseItem == null)
        {
            inventoryList.Find(x => x.itemID == ItemEnum.ItemID.EMPTY).CloneItem(_itemData);
        }
        //FOUND ITEM DATA BASE, ADD ITEM QUANTITY
        else
        {
            _databaseItem.itemQty += _itemData.itemQty;
        }

        //CHECK ON UNLOCKED MASTERY ITEM ID ENUM
        ItemDataManager.UNLOCK_ITEM_STATE(_itemData.itemID);

        BattleManager.ADD_LOG_ITEM(_itemData);
    }

    /// <summary>
    /// Subtracts from the slot and resets it to empty data when the result is zero or below, e.g. 5
    /// minus 7 gives -2 and the slot is emptied.
    /// </summary>
    public void RemoveItem(ItemEnum.ItemID _itemID, int _cnt = 1)
    {
        ItemData _databaseItem = GetItemData(_itemID);

        ItemEnum.ItemType _itemType = _databaseItem.itemType;

        //FOUND ITEM DATABASE
        if (_databaseItem != null)
        {
            _databaseItem.itemQty -= _cnt;
        }

        //CHECK ON ITEM QTY

        if (_databaseItem.itemQty <= 0)
        {
            _databaseItem.CloneItem(ItemDataManager.GET_EMPTY_DATA);
        }
    }

    /// <summary>
    /// Compacts the slots: it copies each non-empty item with a positive quantity, empties every
    /// slot, then writes the copies back from the first slot, so [A, empty, B] becomes [A, B,
    /// empty].
    /// </summary>
    public void Refresh()
    {
        List<ItemData> tempInventoryList = new List<ItemData>();
        ItemData tempData = null;

        //SAVE ITEM WITH QTY > 0

        for (int i = 0; i < inventoryList.Count; i++)
        {
            tempData = inventoryList[i];

            if (tempData.itemID != ItemEnum.ItemID.EMPTY && tempData.itemQty > 0)
            {
                ItemData data = new ItemData();
                data.CloneItem(tempData);
                tempInventoryList.Add(data);
            }
        }

        //AMANKAN DATA
        Clear();

        for (int i = 0; i < tempInventoryList.Count; i++)
        {
            inventoryList[i].CloneItem(tempInventoryList[i]);
        }

        tempInventoryList.Clear();
        tempInventoryList = null;

        BattleManager.ADD_LOG_ITEM(tempData);
    }

    private void Clear()
    {
        for (int i = 0; i < inventoryList.Count; i++)
        {
            inventoryList[i].CloneItem(ItemDataManager.GET_EMPTY_DATA);
        }
    }

    /// <summary>
    /// Returns the live slot, so edits to it change the inventory. An absent ID returns the shared
    /// empty data instead.
    /// </summary>
    public ItemData GetItemData(ItemEnum.ItemID _itemID)
    {
        ItemData _res = inventoryList.Find(x => x.itemID == _itemID);

        return _res != null ? _res : ItemDataManager.GET_EMPTY_DATA;
    }
}

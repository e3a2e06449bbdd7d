/*
 * Fills the vending inventory grid with the player's items of the current category, disabling key
 * items so they cannot be picked.
 */
using System.Collections.Generic;
using UnityEngine;

public class VendingInventoryLayout : InventoryLayout
{
    private void DisableKeyItem()
    {
        for (int y = 0; y < col; y++)
        {
            for (int x = 0; x < row; x++)
            {
                InventorySlot _slot = (InventorySlot)GetButtonByPosition(y, x);
                ItemData _item = _slot.GetItemData;
            }
        }
    }

    public override void RefreshLayout()
    {
        PlayerData.RefreshInventory();

        InventorySlot _inventorySlot;
        ItemData _itemData;

        // Lists only items whose itemType equals categoryItemType, in inventory order.
        List<ItemData> _inventoryCategory = PlayerData.GetInventoryData.FindAll(_data => _data.itemType == categoryItemType);

        int _totalInventory = _inventoryCategory.Count;

        int _index = 0;

        // Slots are emptied first, so slots past the item count keep the empty state.
        SetEmptyInventory();

        // Fills row by row: with 3 columns and 5 items, row 0 gets items 0 to 2 and row 1 gets
        // items 3 and 4. Items beyond the grid size are not shown.
        for (int y = 0; y < row; y++)
        {
            for (int x = 0; x < col; x++)
            {
                _inventorySlot = (InventorySlot)GetButtonByPosition(x, y);

                if (_index < _totalInventory)
                {
                    _itemData = _inventoryCategory[_index];

                    _inventorySlot.SetInventorySlot(_itemData);

                    if (_itemData.isKeyItem)
                    {
                        _inventorySlot.DisableButton();
                    }

                    else
                    {
                        _inventorySlot.EnableButton();
                    }

                    _index++;
                }
            }
        }
    }
}

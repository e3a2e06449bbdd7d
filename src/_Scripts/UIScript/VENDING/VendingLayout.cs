/*
 * Manages the vending (post drop) grid. Slots are loaded from saved item data, new potions go into
 * the first free unlocked slot, and the whole grid can be read back or cleared. The post drop
 * upgrade level decides how many rows are usable and which bird sprite is shown. Slots are filled
 * and read row by row, so GetVendingData returns data in the order LoadVendingData expects.
 */
using System.Collections.Generic;
using UnityEngine;

public class VendingLayout : ChemistGridUILayout
{
    [SerializeField]
    private List<GameObject> postBirdSpriteList;

    public void LoadVendingData(List<ItemData> _vendingData)
    {
        int _vendingIndex = 0;
        int _vendingTotal = _vendingData.Count;

        VendingSlot _vendingSlot;

        for (int y = 0; y < row; y++)
        {
            for (int x = 0; x < col; x++)
            {
                _vendingSlot = (VendingSlot)GetButtonByPosition(x, y);

                // Data beyond the grid size is ignored; slots past the data count keep their
                // current content.
                if (_vendingIndex < _vendingTotal)
                {
                    _vendingSlot.SetInventorySlot(_vendingData[_vendingIndex]);
                    _vendingIndex++;
                }
            }
        }

        RefreshVending();
    }

    public void RefreshVending()
    {
        VendingSlot _slot;
        for (int x = 0; x < col; x++)
        {
            for (int y = 0; y < row; y++)
            {
                _slot = (VendingSlot)GetButtonByPosition(x, y);

                _slot.RefreshButton();
            }
        }

        int _vendingLevel = ChemistUpgradeManager.GET_POST_DROP_LEVEL;

        for (int y = 0; y < row; y++)
        {
            for (int x = 0; x < col; x++)
            {
                _slot = (VendingSlot)GetButtonByPosition(x, y);

                // Rows below the upgrade level are enabled. At level 2, rows 0 and 1 are usable
                // and row 2 onward is disabled; at level 0, every row is disabled.
                if (y > _vendingLevel - 1)
                {
                    _slot.DisableButton();
                    _slot.buttonActive = false;
                }

                else
                {
                    _slot.EnableButton();
                    _slot.buttonActive = true;
                }
            }
        }

        SetUpgradeInfo();
    }

    private void SetUpgradeInfo()
    {
        int _upgradeLvl = ChemistUpgradeManager.GET_POST_DROP_LEVEL;

        // At level 0, the bird sprites are left as they are.
        if (_upgradeLvl == 0)
            return;

        for (int i = 0; i < postBirdSpriteList.Count; i++)
        {
            postBirdSpriteList[i].SetActive(false);
        }

        // Level N shows the sprite at index N-1, so the list needs at least as many entries as the
        // highest level.
        postBirdSpriteList[_upgradeLvl - 1].SetActive(true);
    }

    public void AddPotion(ItemData _itemData)
    {
        // Only unlocked rows are searched; with no free slot, nothing is added.
        VendingSlot _slot = emptySlot;

        if (_slot == null)
            return;

        ItemData _newItem = new ItemData();
        _newItem.CloneItem(_itemData);
        // The slot receives a copy with quantity 1, so each slot holds one unit.
        _newItem.itemQty = 1;

        _slot.SetInventorySlot(_newItem);
    }

    /// <summary>
    /// Clears every slot, locked rows included.
    /// </summary>
    public void ClearSlot()
    {
        for (int x = 0; x < col; x++)
        {
            for (int y = 0; y < row; y++)
            {
                ((VendingSlot)GetButtonByPosition(x, y)).ClearInventorySlot();
            }
        }
    }

    #region ----- GET SET -----

    public VendingSlot emptySlot
    {
        get
        {
            VendingSlot _slot = null;

            int _vendingLevel = 1;
            _vendingLevel = ChemistUpgradeManager.GET_POST_DROP_LEVEL;

            // Scans row by row up to the upgrade level only, returning the first slot whose item
            // ID is EMPTY.
            for (int y = 0; y < _vendingLevel; y++)
            {
                for (int x = 0; x < col; x++)
                {
                    _slot = (VendingSlot)GetButtonByPosition(x, y);

                    // If this is empty slot.
                    if (_slot.GetItemData.itemID == ItemEnum.ItemID.EMPTY)
                    {
                        return _slot;
                    }
                }
            }

            return null;
        }
    }

    public bool GotEmptySlot
    {
        get
        {
            return emptySlot != null;
        }
    }

    public bool vendingEmpty
    {
        get
        {
            int _vendingMax = col * row;
            int _emptyCounter = 0;

            for (int x = 0; x < col; x++)
            {
                for (int y = 0; y < row; y++)
                {
                    if (((VendingSlot)GetButtonByPosition(x, y)).GetItemData.itemID == ItemEnum.ItemID.EMPTY)
                    {
                        _emptyCounter++;
                    }
                }
            }

            // Counts all slots, locked rows included, so it is true only when the whole grid is
            // empty.
            return _emptyCounter >= _vendingMax;
        }
    }

    public List<ItemData> GetVendingData
    {
        get
        {
            List<ItemData> _data = new List<ItemData>();

            VendingSlot _slot = null;
            for (int y = 0; y < row; y++)
            {
                for (int x = 0; x < col; x++)
                {
                    _slot = (VendingSlot)GetButtonByPosition(x, y);

                    // Every slot is copied, empty ones too, so the list length is always row times
                    // col.
                    ItemData _itemData = new ItemData();
                    _itemData.CloneItem(_slot.GetItemData);
                    _data.Add(_itemData);
                }
            }

            return _data;
        }
    }

    public int totalSales
    {
        get
        {
            int _total = 0;
            VendingSlot _slot = null;

            for (int x = 0; x < col; x++)
            {
                for (int y = 0; y < row; y++)
                {
                    _slot = (VendingSlot)GetButtonByPosition(x, y);
                    // Adds one sellingPrice per slot, empty slots included, without using itemQty.
                    _total += _slot.GetItemData.sellingPrice;
                }
            }

            return _total;
        }
    }

    #endregion
}

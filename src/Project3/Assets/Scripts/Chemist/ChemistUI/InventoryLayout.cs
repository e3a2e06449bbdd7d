using System.Collections.Generic;
using UnityEngine;

//Grid of inventory slots, showing the player inventory of one item type
public class InventoryLayout : ChemistGridUILayout
{
    [SerializeField] protected ItemEnum.ItemType categoryItemType = ItemEnum.ItemType.MATERIAL;//the item type shown

    [SerializeField] protected ChemistPageButton categoryPageButtonLeft;
    [SerializeField] protected ChemistPageButton categoryPageButtonRight;

    //the categories of the inventory, in page order
    private readonly List<ItemEnum.ItemType> CATEGORY_LIST = new List<ItemEnum.ItemType>()
    {
        ItemEnum.ItemType.MATERIAL,
        ItemEnum.ItemType.CONSUMEABLE,
        ItemEnum.ItemType.POTION,
        ItemEnum.ItemType.KEY_ITEM
    };

    public override void ChemistLayoutUpdate()
    {
        base.ChemistLayoutUpdate();

        if (categoryPageButtonLeft != null) categoryPageButtonLeft.ChemistPageButtonUpdate();
        if (categoryPageButtonRight != null) categoryPageButtonRight.ChemistPageButtonUpdate();
    }

    public override void ResetLayout()
    {
        base.ResetLayout();

        //show the current inventory of the current category
        ChangeCategory(0);
    }

    //Fill the slots with the player items of the current category
    public override void RefreshLayout()
    {
        List<ItemData> _inventoryCategory = PlayerData.GetInventoryData.FindAll(_data => _data.itemType == categoryItemType && _data.itemID != ItemEnum.ItemID.EMPTY);

        SetInventory(_inventoryCategory);
    }

    //Change the category of the layout to the item type
    public void ChangeCategory(ItemEnum.ItemType _itemType)
    {
        categoryItemType = _itemType;
        RefreshLayout();
    }

    //Change to the next (_pageDir > 0) or previous (_pageDir < 0) category, 0 refresh the current one
    public virtual void ChangeCategory(int _pageDir)
    {
        if (_pageDir != 0)
        {
            if (_pageDir > 0)
            {
                if (categoryPageButtonRight != null) categoryPageButtonRight.Press();
            }
            else
            {
                if (categoryPageButtonLeft != null) categoryPageButtonLeft.Press();
            }

            int _categoryID = CATEGORY_LIST.IndexOf(categoryItemType) + _pageDir;
            if (_categoryID < 0)
            {
                _categoryID = CATEGORY_LIST.Count - 1;
            }
            if (_categoryID >= CATEGORY_LIST.Count)
            {
                _categoryID = 0;
            }

            categoryItemType = CATEGORY_LIST[_categoryID];
        }

        RefreshLayout();
    }

    //Set the items to the slots, row by row, the rest of the slots are empty
    protected void SetInventory(List<ItemData> _itemList)
    {
        SetEmptyInventory();

        int _index = 0;
        for (int y = 0; y < row; y++)
        {
            for (int x = 0; x < col; x++)
            {
                InventorySlot _slot = GetButtonByPosition(x, y) as InventorySlot;

                if (_slot != null && _index < _itemList.Count)
                {
                    _slot.SetInventorySlot(_itemList[_index]);
                    _index++;
                }
            }
        }
    }

    protected void SetEmptyInventory()
    {
        for (int y = 0; y < row; y++)
        {
            for (int x = 0; x < col; x++)
            {
                InventorySlot _slot = GetButtonByPosition(x, y) as InventorySlot;

                if (_slot != null)
                {
                    _slot.ClearInventorySlot();
                }
            }
        }
    }
}

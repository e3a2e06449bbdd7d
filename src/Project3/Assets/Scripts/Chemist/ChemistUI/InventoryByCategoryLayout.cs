using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

//Inventory of the materials, one page for each material element
public class InventoryByCategoryLayout : InventoryLayout
{
    [SerializeField] private TextMeshProUGUI categoryNameTxt;
    [SerializeField] private ChemistItemDetailInfo materialInfo;//info of the material, optional

    //the material elements that can not be used, their slots are disabled
    [HideInInspector] public List<ItemEnum.ItemProps> forbidPropsList = new List<ItemEnum.ItemProps>();

    public EventHandler OnItemPropsChange;//sender is true while the material info is shown

    private ItemEnum.ItemProps currentItemProps = ItemEnum.ItemProps.FIRE;
    private bool materialInfoShown;

    private const string PROPS_TERM_PREFIX = "UI/UI_ELEMENT_";
    private const int TOTAL_PROPS = 4;

    //Fill the slots with the materials of the current element
    public override void RefreshLayout()
    {
        List<ItemData> _materialList = PlayerData.GetInventoryData.FindAll(_data => _data.itemType == ItemEnum.ItemType.MATERIAL
            && _data.itemID != ItemEnum.ItemID.EMPTY && _data.itemElement == currentItemProps);

        SetInventory(_materialList);

        bool _forbidden = forbidPropsList != null && forbidPropsList.Contains(currentItemProps);
        for (int y = 0; y < row; y++)
        {
            for (int x = 0; x < col; x++)
            {
                InventorySlot _slot = GetButtonByPosition(x, y) as InventorySlot;
                if (_slot == null) continue;

                if (_forbidden)
                {
                    _slot.DisableButton();
                }
                else
                {
                    _slot.EnableButton();
                }
            }
        }

        if (categoryNameTxt != null)
        {
            categoryNameTxt.text = FungsiJagat.GetLocalizeText(PROPS_TERM_PREFIX + currentItemProps.ToString());
        }
    }

    //Change to the next (_pageDir > 0) or previous (_pageDir < 0) element, 0 refresh the current one
    public override void ChangeCategory(int _pageDir)
    {
        if (_pageDir > 0)
        {
            if (categoryPageButtonRight != null) categoryPageButtonRight.Press();
        }
        else if (_pageDir < 0)
        {
            if (categoryPageButtonLeft != null) categoryPageButtonLeft.Press();
        }

        int _propsID = ((int)currentItemProps + _pageDir) % TOTAL_PROPS;
        if (_propsID < 0)
        {
            _propsID += TOTAL_PROPS;
        }
        currentItemProps = (ItemEnum.ItemProps)_propsID;

        RefreshLayout();
    }

    //Give back a material that was taken from the inventory
    public void ReturnItem(ItemData _itemData)
    {
        if (_itemData == null || _itemData.itemID == ItemEnum.ItemID.EMPTY) return;

        ItemData _inventoryItem = PlayerData.GetInventoryData.Find(_data => _data.itemID == _itemData.itemID);

        if (_inventoryItem != null)
        {
            _inventoryItem.itemQty += _itemData.itemQty;
        }
        else
        {
            PlayerData.AddItem(_itemData, false);
        }

        RefreshLayout();
    }

    //Show the info of the material, null hides it
    public void UpdateMaterialInfo(ItemData _itemData)
    {
        bool _show = _itemData != null && _itemData.itemID != ItemEnum.ItemID.EMPTY;

        if (materialInfo != null)
        {
            if (_show)
            {
                materialInfo.Set(_itemData);
            }
            else
            {
                materialInfo.Hide();
            }
        }

        if (_show != materialInfoShown)
        {
            materialInfoShown = _show;
            if (OnItemPropsChange != null)
            {
                OnItemPropsChange(materialInfoShown, EventArgs.Empty);
            }
        }
    }
}

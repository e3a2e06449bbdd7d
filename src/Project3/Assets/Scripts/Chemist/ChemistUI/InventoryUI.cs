/*
 * Runs the inventory screen. At init it hooks every InventorySlot of its single layout, so
 * hovering a slot shows the item in the detail panel and pressing it opens the item action menu.
 * Opening the action menu or the sort menu first disables this screen's control and registers
 * OnSubUIRemove on that menu. OnSubUIRemove refreshes the layout, shows the current item's details
 * again and re-enables control. Page flips switch the item category and update the detail panel.
 */
using System;
using UnityEngine;

//The player inventory, one page for each item category
public class InventoryUI : ChemistCustomUI
{
    /// <summary>
    /// The enum values double as layout IDs, so INVENTORY is layout 0.
    /// </summary>
    private enum InventoryUIState
    {
        INVENTORY
    }

    private InventoryLayout inventoryLayout;

    [SerializeField]
    private ChemistItemDetailInfo itemDetailInfo;

    #region General
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetInventoryLayout();
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        itemDetailInfo.Hide();
        ChangeLayout((int)InventoryUIState.INVENTORY);
    }

    //Flip the category page
    public override void ChangeUIPage(int _pageDir)
    {
        // A zero direction means no page change, so nothing is refreshed.
        if (_pageDir == 0) return;

        inventoryLayout.ChangeCategory(_pageDir);
        ShowCurrentItemInfo();
    }

    //Sort the inventory
    public override void OnTriangleButtonPress()
    {
        DisableControl();
        UIManager.SORT_INVENTORY_UI.OnRemove = OnSubUIRemove;
        UIManager.SORT_INVENTORY_UI.Call(false);
    }
    #endregion

    #region Inventory
    private void SetInventoryLayout()
    {
        // The explicit cast throws if the layout with this ID is not an InventoryLayout.
        inventoryLayout = (InventoryLayout)GetLayoutByID((int)InventoryUIState.INVENTORY);

        for (int i = 0; i < inventoryLayout.col; i++)
        {
            for (int j = 0; j < inventoryLayout.row; j++)
            {
                InventorySlot _slot = inventoryLayout.GetButtonByPosition(i, j) as InventorySlot;
                // Grid cells that hold no InventorySlot are skipped.
                if (_slot == null) continue;

                _slot.OnButtonHovered = ShowItemInfo;
                _slot.OnButtonExecuted = SelectItem;
            }
        }
    }

    private void ShowItemInfo(object s, EventArgs e)
    {
        itemDetailInfo.Set(((InventorySlot)s).GetItemData);
    }

    private void ShowCurrentItemInfo()
    {
        // If no slot is active, the detail panel is hidden instead of showing stale data.
        InventorySlot _slot = inventoryLayout.GetCurrentActiveButton as InventorySlot;

        if (_slot != null)
        {
            itemDetailInfo.Set(_slot.GetItemData);
        }
        else
        {
            itemDetailInfo.Hide();
        }
    }

    private void SelectItem(object s, EventArgs e)
    {
        ItemData _itemData = ((InventorySlot)s).GetItemData;

        // Empty slots open no menu, so control stays enabled.
        if (_itemData == null || _itemData.itemID == ItemEnum.ItemID.EMPTY)
            return;

        // Control is turned off before the menu opens, and OnSubUIRemove turns it back on.
        DisableControl();
        UIManager.INVENTORY_ACTION_UI.OnRemove = OnSubUIRemove;
        UIManager.INVENTORY_ACTION_UI.Call(_itemData);
    }

    //Back from the item action or the sort UI
    private void OnSubUIRemove(object s, EventArgs e)
    {
        inventoryLayout.RefreshLayout();
        ShowCurrentItemInfo();
        EnableControl();
    }
    #endregion
}

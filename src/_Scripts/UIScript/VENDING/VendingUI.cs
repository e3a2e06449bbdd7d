/*
 * Vending screen with two layouts, the vending grid and a potion inventory, tracked by
 * vendingUIState. Each opening reloads the grid from PlayerData and starts on it. Choosing a
 * filled vending slot gives its potion back to the player; choosing an empty one opens the
 * inventory on potions, where picking one moves it into the grid. The circle button steps back
 * from the inventory, or, from the grid, stores the grid into PlayerData and closes.
 */
using System;
using UnityEngine;

//The vending machine : the player puts potions from the inventory on sale
public class VendingUI : ChemistCustomUI
{
    /// <summary>
    /// The values are cast to int and used as layout IDs, so VENDING must stay 0 and INVENTORY 1 to
    /// match the IDs that GetLayoutByID looks up.
    /// </summary>
    private enum VendingUIState
    {
        VENDING,
        INVENTORY
    }

    private VendingUIState vendingUIState;

    private VendingLayout vendingLayout;
    private InventoryLayout inventoryLayout;

    [SerializeField]
    private ChemistItemDetailInfo itemDetailInfo;

    [SerializeField] private AudioEnum.SFXID putPotionSFX;
    [SerializeField] private AudioEnum.SFXID errorSFX;

    #region General
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetVendingLayout();
        SetInventoryLayout();
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        vendingLayout.LoadVendingData(PlayerData.GetVendingData());
        itemDetailInfo.Hide();

        // Each opening starts in the vending state with the inventory hidden, whichever state the
        // screen was closed in.
        HideLayout((int)VendingUIState.INVENTORY);
        ChangeToVending();
    }

    public override void OnCircleButtonPress()
    {
        if (vendingUIState == VendingUIState.INVENTORY)
        {
            // Leaving the inventory only returns to the grid; nothing is saved and the screen
            // stays open.
            HideLayout((int)VendingUIState.INVENTORY);
            itemDetailInfo.Hide();
            ChangeToVending();
            return;
        }

        // The grid is written back only here, on closing from the vending state. Items moved in or
        // out have already changed the player's inventory through PlayerData.
        PlayerData.SetVendingData(vendingLayout.GetVendingData);
        base.OnCircleButtonPress();
    }

    private void ChangeToVending()
    {
        vendingUIState = VendingUIState.VENDING;
        ChangeLayout((int)VendingUIState.VENDING);
    }
    #endregion

    #region Vending
    private void SetVendingLayout()
    {
        vendingLayout = (VendingLayout)GetLayoutByID((int)VendingUIState.VENDING);

        for (int i = 0; i < vendingLayout.col; i++)
        {
            for (int j = 0; j < vendingLayout.row; j++)
            {
                VendingSlot _slot = vendingLayout.GetButtonByPosition(i, j) as VendingSlot;
                if (_slot == null) continue;

                // Plain assignment replaces any handler already on the slot.
                _slot.OnButtonExecuted = SelectVendingSlot;
                _slot.OnButtonHovered = ShowItemInfo;
            }
        }
    }

    //Empty slot : choose a potion to put on sale, else take the potion back
    private void SelectVendingSlot(object s, EventArgs e)
    {
        VendingSlot _slot = (VendingSlot)s;
        ItemData _itemData = _slot.GetItemData;

        if (_itemData != null && _itemData.itemID != ItemEnum.ItemID.EMPTY)
        {
            // The item is cloned into a new ItemData before ClearInventorySlot runs, so the player
            // receives that new object rather than the slot's own.
            ItemData _returnItem = new ItemData();
            _returnItem.CloneItem(_itemData);
            PlayerData.AddItem(_returnItem, false);

            _slot.ClearInventorySlot();
            itemDetailInfo.Hide();
            return;
        }

        // The inventory is shown and filtered to potions before the state and the active layout
        // switch to it.
        ShowLayout((int)VendingUIState.INVENTORY);
        inventoryLayout.ChangeCategory(ItemEnum.ItemType.POTION);
        vendingUIState = VendingUIState.INVENTORY;
        ChangeLayout((int)VendingUIState.INVENTORY);
    }
    #endregion

    #region Inventory
    private void SetInventoryLayout()
    {
        inventoryLayout = (InventoryLayout)GetLayoutByID((int)VendingUIState.INVENTORY);

        for (int i = 0; i < inventoryLayout.col; i++)
        {
            for (int j = 0; j < inventoryLayout.row; j++)
            {
                InventorySlot _slot = inventoryLayout.GetButtonByPosition(i, j) as InventorySlot;
                if (_slot == null) continue;

                _slot.OnButtonExecuted = PutPotion;
                _slot.OnButtonHovered = ShowItemInfo;
            }
        }
    }

    private void PutPotion(object s, EventArgs e)
    {
        ItemData _itemData = ((InventorySlot)s).GetItemData;

        // An empty item, zero quantity or a full grid plays the error sound and leaves the
        // inventory open.
        if (_itemData == null || _itemData.itemID == ItemEnum.ItemID.EMPTY || _itemData.itemQty <= 0 || !vendingLayout.GotEmptySlot)
        {
            Chemist_SFX.PLAY_SFX_UI(errorSFX);
            return;
        }

        // The potion goes into the grid before it is removed from the player's inventory, and both
        // layouts are refreshed before switching back.
        vendingLayout.AddPotion(_itemData);
        PlayerData.RemoveItem(_itemData.itemID);
        Chemist_SFX.PLAY_SFX_UI(putPotionSFX);

        inventoryLayout.RefreshLayout();
        vendingLayout.RefreshVending();

        HideLayout((int)VendingUIState.INVENTORY);
        itemDetailInfo.Hide();
        ChangeToVending();
    }
    #endregion

    private void ShowItemInfo(object s, EventArgs e)
    {
        // VendingSlot derives from InventorySlot, so this cast serves hovers on both layouts.
        itemDetailInfo.Set(((InventorySlot)s).GetItemData);
    }
}

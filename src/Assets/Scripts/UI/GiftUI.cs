/*
 * Drives a gifting screen for an NPC as a three-state machine (inventory, confirmation, NPC
 * reaction) whose state always mirrors the layout last passed to ChangeLayout. Call opens it on
 * the inventory grid. Hovering a slot fills the detail panel, and executing a slot reserves one
 * unit of its item and switches to the confirmation layout. In confirmation, the X button runs
 * GiveItem, which hides the panels and animates the item icon from the player to the NPC. The
 * circle button instead returns the reserved unit and goes back to the inventory. Button handlers
 * dispatch on giftUIState, so input that a state does not handle is ignored.
 */
using System;
using UnityEngine;

public class GiftUI : ChemistCustomUI
{
    #region GiftUIState
    /// <summary>
    /// Values are cast to and from layout IDs, so each member's numeric value must equal the ID of
    /// its layout: INVENTORY 0, CONFIRMATION 1, NPC_REACTION 2.
    /// </summary>
    private enum GiftUIState
    {
        INVENTORY,
        CONFIRMATION,
        NPC_REACTION
    }
    #endregion

    private GiftUIState giftUIState;

    private InventoryLayout inventoryLayout;
    private ChemistButtonLayoutData confirmationLayout;

    private NPC npc;
    private NPCDatas npcData;
    private BubbleText npcBubbleText;

    private InventorySlot selectedInventorySlot;
    private ItemData selectedItemData;

    #region Dialog
    private int dialogID = 0;
    private int dialogCnt = 0;

    private DialogDataList dialogDataList;
    #endregion

    #region display UI
    [SerializeField]
    private ChemistItemDetailInfo itemDetailinfo;
    #endregion

    [SerializeField]
    private tk2dSprite giftItemIcon;

    #region General
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetInventoryLayout();
        SetConfirmationLayout();
    }

    public void Call(NPCDatas _npcData)
    {
        // Opens through the base class, then selects the inventory layout before hiding
        // confirmation, so giftUIState starts at INVENTORY.
        Call(true);
        ChangeLayout((int)GiftUIState.INVENTORY);
        HideLayout((int)GiftUIState.CONFIRMATION);
        // The NPC is looked up by ID; GiveItem later flies the icon to its position, and the
        // NPC_REACTION state calls Skip on its bubble text.
        npc = NPCManager.GET_NPC(_npcData.GetNpcID);
        npcBubbleText = npc.GetNpcBubbleText;
        npcData = _npcData;
    }

    private void ShowPlayerInventory()
    {
        ShowLayout((int)GiftUIState.INVENTORY);
    }
    #endregion

    #region Inventory
    private void SetInventoryLayout()
    {
        inventoryLayout = (InventoryLayout)GetLayoutByID((int)GiftUIState.INVENTORY);

        // Walks the grid of the layout that is active at init time and casts every button to
        // InventorySlot, so each button there must be an InventorySlot. Hover then shows details
        // and execute selects the item.
        for (int i = 0; i < currentActiveLayout.col; i++)
        {
            for (int j = 0; j < currentActiveLayout.row; j++)
            {
                InventorySlot _slot = (InventorySlot)currentActiveLayout.GetButtonByPosition(i, j);
                _slot.OnButtonHovered = ShowItemInfo;
                _slot.OnButtonExecuted = SelectItem;
            }
        }

    }

    private void ShowItemInfo(object s, EventArgs e)
    {
        ItemData _itemData = ((InventorySlot)s).GetItemData;
        // Empty slots have no item data and leave the detail panel unchanged.
        if (_itemData != null)
            itemDetailinfo.Set(_itemData);
    }

    private void SelectItem(object s, EventArgs e)
    {
        selectedInventorySlot = (InventorySlot)s;
        selectedItemData = selectedInventorySlot.GetItemData;
        // An empty slot is still recorded as selected, but neither the quantity nor the state
        // changes.
        if (selectedItemData == null)
            return;
        // One unit is taken off at selection so the slot shows the reserved count during
        // confirmation; OnCircleButtonPress adds it back on cancel. Example: a quantity of 3
        // becomes 2 here and returns to 3 on cancel.
        selectedItemData.itemQty--;
        selectedInventorySlot.RefreshButton();

        // The layout is shown before ChangeLayout, so the state becomes CONFIRMATION with that
        // layout already visible.
        ShowLayout((int)GiftUIState.CONFIRMATION);
        ChangeLayout((int)GiftUIState.CONFIRMATION);

        Debug.Log("SELECT ITEM : " + selectedItemData);
    }
    #endregion

    #region Confirmation
    private void SetConfirmationLayout()
    {
        confirmationLayout = GetLayoutByID((int)GiftUIState.CONFIRMATION);
        HideLayout((int)GiftUIState.CONFIRMATION);
    }

    private void GiveItem()
    {
        inventoryLayout.Hide();
        confirmationLayout.Hide();
        itemDetailinfo.Hide();

        // The icon starts 60 units above the player and flies to 20 units above the NPC in 0.3 s.
        Vector3 playerPosition = World.GET_PLAYER.transform.localPosition;
        Vector3 npcPosition = npc.transform.localPosition;
        playerPosition.y += 60;
        npcPosition.y += 20;
        giftItemIcon.SetSprite(selectedItemData.itemIconName);
        giftItemIcon.transform.localPosition = playerPosition;
        LeanTween.move(giftItemIcon.gameObject, npcPosition, 0.3f);

        // The fade runs from 0.3 s to 0.5 s, after the move ends, and only touches the icon's
        // alpha.
        LeanTween.value(giftItemIcon.gameObject, 1f, 0f, 0.2f).setDelay(0.3f).setOnUpdate((float _a) => {
            Color _color = giftItemIcon.color;
            _color.a = _a;
            giftItemIcon.color = _color;
        });
        // This 0 to 1 tween has no update callback; its 0.8 s length only sets when
        // NpcAcceptGiftComplete runs.
        LeanTween.value(giftItemIcon.gameObject, 0f, 1f, 0.8f).setOnComplete(() =>
        {
            NpcAcceptGiftComplete();
        });
    }

    private void NpcAcceptGiftComplete()
    {
    }
    #endregion

    public override void Navigate(int _x, int _y)
    {
        // Only the inventory state passes navigation on; the confirmation and reaction states
        // ignore direction input.
        switch (giftUIState)
        {
            case GiftUIState.INVENTORY:
                base.Navigate(_x, _y);
                break;
        }
    }

    public override void OnXButtonPress()
    {
        switch (giftUIState)
        {
            case GiftUIState.INVENTORY:
                base.OnXButtonPress();
                break;
            case GiftUIState.CONFIRMATION:
                GiveItem();
                break;
            case GiftUIState.NPC_REACTION:
                npcBubbleText.Skip();
                break;
        }
    }

    public override void OnCircleButtonPress()
    {
        switch (giftUIState)
        {
            case GiftUIState.INVENTORY:
                base.OnCircleButtonPress();
                break;
            case GiftUIState.CONFIRMATION:
                ChangeLayout((int)GiftUIState.INVENTORY);
                HideLayout((int)GiftUIState.CONFIRMATION);
                // Reads the item from the saved slot again, adds back the unit SelectItem removed,
                // then redraws the slot.
                selectedItemData = selectedInventorySlot.GetItemData;
                selectedItemData.itemQty += 1;
                selectedInventorySlot.RefreshButton();
                break;
        }
    }
    private void BackToInteraction(object s, EventArgs e)
    {
        npcBubbleText.Hide(false);
        base.OnCircleButtonPress();
    }

    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);

        // The cast relies on layout IDs matching GiftUIState values, which keeps the state and the
        // visible layout in step.
        giftUIState = (GiftUIState)_id;
    }
}

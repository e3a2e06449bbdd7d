/*
 * Lets the player pick a potion from the inventory and hand it to an NPC. An inventory layout (ID
 * 0, potions only) and a confirmation layout (ID 1) share givePotionUIState, whose first two
 * values equal those IDs. Choosing a slot takes one unit off that item and remembers it, so Circle
 * on the confirmation can put it back. X on the confirmation animates the potion icon from the
 * player to the NPC.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class GivePotionUI : ChemistCustomUI
{
    [SerializeField] DiagnoseRecord npcDiagnoseRecord;
    [SerializeField] tk2dSprite potionIcon;
    [SerializeField] GameObject contentContainer;

    /// <summary>
    /// INVENTORY and CONFIRMATION equal layout IDs 0 and 1, which ChangeLayout and
    /// SetConfirmationLayout rely on.
    /// </summary>
    GivePotionUIState givePotionUIState;
    NPC targetNpc;

    InventoryLayout inventoryLayout;
    ItemData chosenItemData;
    /// <summary>
    /// Items whose quantity ChoosePotion lowered, kept so that ReturnPotion can add the unit back.
    /// </summary>
    List<ItemData> tempItemDataList;
    ChemistButtonLayoutData confimationLayout;

    enum GivePotionUIState
    {
        INVENTORY,
        CONFIRMATION,
        NPC_DRINK_POTION,
        NPC_DRINK_POTION_COMPLETE,
    }

    #region PUBLIC_METHODS
    /// <summary>
    /// SetInventoryLayout creates chosenItemData and tempItemDataList, which ChoosePotion needs, so
    /// it must run before any slot is pressed.
    /// </summary>
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        SetInventoryLayout();
        SetConfirmationLayout();

        givePotionUIState = GivePotionUIState.INVENTORY;
    }

    /// <summary>
    /// Opens on the inventory layout with refreshed slots; targetNpc becomes the end point of the
    /// GivePotion animation.
    /// </summary>
    public void Call(NPC _npc)
    {
        base.Call(false);
        contentContainer.SetActive(true);
        ChangeLayout((int)GivePotionUIState.INVENTORY);
        inventoryLayout.RefreshLayout();
        targetNpc = _npc;
    }

    /// <summary>
    /// In INVENTORY, X goes to the base handler; in CONFIRMATION it gives the chosen potion. Other
    /// states ignore X.
    /// </summary>
    public override void OnXButtonPress()
    {
        switch (givePotionUIState)
        {
            case GivePotionUIState.INVENTORY:
                base.OnXButtonPress();

                break;

            case GivePotionUIState.CONFIRMATION:
                GivePotion();


                break;
        }
    }

    /// <summary>
    /// From the inventory, Circle leaves through the base handler; from the confirmation, it
    /// cancels the choice and refunds the potion.
    /// </summary>
    public override void OnCircleButtonPress()
    {
        switch (givePotionUIState)
        {
            case GivePotionUIState.INVENTORY:
                base.OnCircleButtonPress();
                break;

            case GivePotionUIState.CONFIRMATION:
                ReturnPotion();

                break;
        }
    }
    #endregion

    #region INVENTORY_LAYOUT_FUNCTION
    /// <summary>
    /// Every slot in the 2D pool, walked over both array dimensions, reports to ChoosePotion.
    /// </summary>
    void SetInventoryLayout()
    {
        inventoryLayout = GetLayoutByID(0) as InventoryLayout;
        inventoryLayout.ChangeCategory(ItemEnum.ItemType.POTION);
        ChemistCustomButton[,] _buttonPool = inventoryLayout.GetButtonPool;
        for (int i = 0; i < _buttonPool.GetLength(0); i++)
        {
            for (int j = 0; j < _buttonPool.GetLength(1); j++)
            {
                var _button = _buttonPool[i, j] as InventorySlot;

                _button.OnButtonExecuted = ChoosePotion;
            }
        }

        chosenItemData = new ItemData();
        tempItemDataList = new List<ItemData>();
    }

    /// <summary>
    /// Accepts only a slot holding a real item with quantity above zero. Its quantity drops by one
    /// at once and the refresh shows that. chosenItemData becomes a one-unit copy that supplies the
    /// icon. The list holds only the latest choice because it is cleared first.
    /// </summary>
    void ChoosePotion(object sender, EventArgs e)
    {
        ItemData _potion = (sender as InventorySlot).GetItemData;

        if (_potion != null && _potion.itemID != ItemEnum.ItemID.EMPTY && _potion.itemQty > 0)
        {
            _potion.itemQty--;

            chosenItemData.CloneItem(_potion);
            chosenItemData.itemQty = 1;

            tempItemDataList.Clear();
            tempItemDataList.Add(_potion);
            inventoryLayout.RefreshLayout();

            ChangeLayout((int)GivePotionUIState.CONFIRMATION);
            ShowLayout((int)GivePotionUIState.CONFIRMATION);
            givePotionUIState = GivePotionUIState.CONFIRMATION;
        }
    }
    #endregion

    #region CONFIRMATION_LAYOUT_FUNCTION
    void SetConfirmationLayout()
    {
        confimationLayout = GetLayoutByID((int)GivePotionUIState.CONFIRMATION);

        HideLayout((int)GivePotionUIState.CONFIRMATION);
    }

    /// <summary>
    /// Adds one unit back to each remembered item, undoing ChoosePotion's decrement, then returns
    /// to the inventory layout.
    /// </summary>
    void ReturnPotion()
    {
        foreach (ItemData _item in tempItemDataList)
            _item.itemQty++;
        tempItemDataList.Clear();
        inventoryLayout.RefreshLayout();

        HideLayout((int)GivePotionUIState.CONFIRMATION);
        ChangeLayout((int)GivePotionUIState.INVENTORY);
        givePotionUIState = GivePotionUIState.INVENTORY;
    }
    #endregion

    #region GIVE_POTION_LOGIC
    /// <summary>
    /// The icon starts 60 units above the player and ends 20 units above the NPC. It fades in over
    /// 0.2 s, waits 1 s, moves for 0.5 s and fades out over 0.2 s, while input is disabled and the
    /// content is hidden.
    /// </summary>
    void GivePotion()
    {
        Vector3 _playerPos = (World.GET_PLAYER as PlayerCharacter).transform.position;
        Vector3 _npcPos = targetNpc.transform.position;

        _playerPos.y += 60;
        _npcPos.y += 20;

        DisableControl();
        contentContainer.SetActive(false);
        potionIcon.SetSprite(chosenItemData.itemIconName);
        potionIcon.color = new Color(1f, 1f, 1f, 0f);
        potionIcon.transform.position = _playerPos;

        LeanTween.value(0f, 1f, 0.2f)
                 .setOnUpdate((float _a) =>
                 {
                     Color _color = potionIcon.color;
                     _color.a = _a;
                     potionIcon.color = _color;
                 })
                 .setOnComplete(() =>
                 {
                     LeanTween.move(potionIcon.gameObject, _npcPos, 0.5f)
                              .setDelay(1f)
                              .setOnComplete(() =>
                              {
                                  LeanTween.value(1f, 0f, 0.2f)
                                           .setOnUpdate((float _a) =>
                                           {
                                               Color _color = potionIcon.color;
                                               _color.a = _a;
                                               potionIcon.color = _color;
                                           });
                              });
                 });

        LeanTween.value(0f, 1f, 2f)
                 .setOnComplete(() =>
                 {
                 });
    }

    public void SetMedicalRecordPage(NPC _npc)
    {
        targetNpc = _npc;
    }

    void QuitGivePotionUI(object sender, EventArgs e)
    {
        givePotionUIState = GivePotionUIState.NPC_DRINK_POTION_COMPLETE;

        Remove();
    }
    #endregion

    /// <summary>
    /// Only IDs 0 and 1 change the state; any other ID leaves givePotionUIState as it was.
    /// </summary>
    protected override void ChangeLayout(int _layoutID)
    {
        base.ChangeLayout(_layoutID);

        switch (_layoutID)
        {
            case 0:
                givePotionUIState = GivePotionUIState.INVENTORY;
                break;
            case 1:
                givePotionUIState = GivePotionUIState.CONFIRMATION;
                break;
        }
    }
}

/*
 * A small menu for one selected inventory item, with Use and Cancel buttons whose IDs come from
 * their row order. Call stores the item, shows its localized name and enables Use only for
 * consumable items with a quantity above zero. Either button, or the circle button, disables
 * control and calls Remove after a 0.1 second tween.
 */
using System;
using TMPro;
using UnityEngine;

//The actions for an item of the inventory, one button each
public class ItemActionUI : ChemistCustomUI
{
    /// <summary>
    /// The values match the button rows: row 0 is Use and row 1 is Cancel.
    /// </summary>
    private enum ItemAction
    {
        USE,
        CANCEL
    }

    [SerializeField]
    private TextMeshProUGUI itemNameTxt;

    private ChemistButtonLayoutData actionLayout;
    private ItemData selectedItemData;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        actionLayout = GetLayoutByID(0);

        for (int i = 0; i < actionLayout.row; i++)
        {
            ChemistCustomButton _button = actionLayout.GetButtonByPosition(0, i);
            if (_button == null) continue;

            _button.SetButtonID(i);
            _button.OnButtonExecuted = ExecuteAction;
        }
    }

    public void Call(ItemData _itemData)
    {
        // Stored before the menu opens so ExecuteAction can act on it when a button is pressed.
        selectedItemData = _itemData;

        base.Call(false);

        itemNameTxt.text = _itemData.GetLocalizeItemName;

        //only a consumeable item can be used from the inventory
        ChemistCustomButton _useButton = actionLayout.GetButtonByID((int)ItemAction.USE);
        if (_useButton != null)
        {
            _useButton.buttonActive = _itemData.itemType == ItemEnum.ItemType.CONSUMEABLE && _itemData.itemQty > 0;
        }
    }

    public override void OnCircleButtonPress()
    {
        DisableControl();

        // The tween's values are unused; it only delays Remove by 0.1 seconds.
        LeanTween.value(0f, 1f, 0.1f)
            .setOnComplete(Remove);
    }

    private void ExecuteAction(object s, EventArgs e)
    {
        // Cancel has no case, so it only closes the menu.
        switch ((ItemAction)((ChemistCustomButton)s).id)
        {
            case ItemAction.USE:
                PlayerData.FoodConsume(selectedItemData.itemID);
                PlayerData.UseItem(selectedItemData.itemID);
                break;
        }

        OnCircleButtonPress();
    }
}

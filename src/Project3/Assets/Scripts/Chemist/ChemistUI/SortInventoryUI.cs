/*
 * Offers one button per inventory sort order. Each button's ID is QUANTITY_ASC plus its row, so
 * the rows must follow the enum order. Pressing a button sorts the player's items through
 * PlayerData and then closes the menu the same way the circle button does.
 */
using System;
using UnityEngine;

//The ways to sort the inventory, one button each (from the top : quantity asc, quantity desc, water asc, ...)
public class SortInventoryUI : ChemistCustomUI
{
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        ChemistButtonLayoutData _sortLayout = GetLayoutByID(0);

        for (int i = 0; i < _sortLayout.row; i++)
        {
            ChemistCustomButton _button = _sortLayout.GetButtonByPosition(0, i);
            if (_button == null) continue;

            // Example: the third row (i = 2) gets the ID QUANTITY_ASC + 2.
            _button.SetButtonID((int)InventorySortEnum.InventorySortID.QUANTITY_ASC + i);
            _button.OnButtonExecuted = SortInventory;
        }
    }

    public override void OnCircleButtonPress()
    {
        DisableControl();

        // The tween only delays Remove by 0.1 seconds.
        LeanTween.value(0f, 1f, 0.1f)
            .setOnComplete(Remove);
    }

    private void SortInventory(object s, EventArgs e)
    {
        PlayerData.SortInventory((InventorySortEnum.InventorySortID)((ChemistCustomButton)s).id);

        OnCircleButtonPress();
    }
}

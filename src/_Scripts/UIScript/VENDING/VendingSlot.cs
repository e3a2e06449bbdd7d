using TMPro;
using UnityEngine;

//A slot of the vending machine, showing the potion on sale and its price
public class VendingSlot : InventorySlot
{
    [SerializeField] private TextMeshProUGUI priceTxt;
    [SerializeField] private GameObject lockedInfo;//shown when the slot row is not upgraded yet, optional

    public override void RefreshButton()
    {
        base.RefreshButton();

        if (lockedInfo != null)
        {
            lockedInfo.SetActive(!_buttonActive);
        }

        if (itemData == null || itemData.itemID == ItemEnum.ItemID.EMPTY)
        {
            priceTxt.text = "";
            return;
        }

        priceTxt.text = FungsiJagat.GetMoneyString(itemData.sellingPrice);
    }
}

/*
 * Fills one panel with an item's icon, name, description and optional location. The panel is
 * hidden for a null or EMPTY item. Items that the lock check reports as locked get a black icon
 * and placeholder text.
 */
using TMPro;
using UnityEngine;

//Detail of an item : icon, name and description
public class ChemistItemDetailInfo : MonoBehaviour
{
    private const string LOCKED_TEXT = "????????";

    [SerializeField] private tk2dSprite itemIcon;
    [SerializeField] private TextMeshProUGUI itemNameTxt;
    [SerializeField] private TextMeshProUGUI itemDetailTxt;
    [SerializeField] private TextMeshProUGUI itemLocationTxt;//optional

    public void Set(ItemData _itemData)
    {
        if (_itemData == null || _itemData.itemID == ItemEnum.ItemID.EMPTY)
        {
            Hide();
            return;
        }

        gameObject.SetActive(true);
        itemIcon.SetSprite(_itemData.itemIconName);

        // This check returns before any localized lookup, so locked items never show their real
        // text.
        if (ItemDataManager.GET_ITEM_LOCK_STATE(_itemData.itemID))
        {
            //locked item
            itemIcon.color = StaticParameter.BLACK_COLOR;
            itemNameTxt.text = LOCKED_TEXT;
            itemDetailTxt.text = LOCKED_TEXT;
            // Clears the location so text from a previously shown item does not remain.
            if (itemLocationTxt != null) itemLocationTxt.text = "";
            return;
        }

        // The panel is reused, so the color must be reset here; otherwise a black tint from a
        // locked item would persist.
        itemIcon.color = StaticParameter.DEFAULT_COLOR;
        itemNameTxt.text = _itemData.GetLocalizeItemName;
        itemDetailTxt.text = _itemData.GetLocalizeItemDetail;
        if (itemLocationTxt != null) itemLocationTxt.text = _itemData.GetLocalizeItemLocation;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

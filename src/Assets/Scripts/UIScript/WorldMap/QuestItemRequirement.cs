/*
 * Fills one item-requirement slot with the item's icon from the item catalog, the required count,
 * and how many the player holds. The held count shows 0 when the item is not in the inventory, and
 * an EMPTY item ID leaves the slot unchanged. For example, needing 3 with none held shows 3 and 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestItemRequirement : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh requirementCntText;
    [SerializeField]
    private tk2dTextMesh itemCntText;
    [SerializeField]
    private tk2dBaseSprite itemSprite;
    [SerializeField]
    private tk2dBaseSprite itemBox;

    public void Set(ItemEnum.ItemID _itemID, int requirementCnt)
    {
        if (_itemID != ItemEnum.ItemID.EMPTY)
        {
            ItemData itemData = new ItemData();
            ItemData _itemData = new ItemData();
            itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));
            _itemData = PlayerData.GetItemDataFromInventory(_itemID);
            itemSprite.SetSprite(itemData.itemIconName);
            requirementCntText.text = requirementCnt.ToString();
            if (_itemData != null)
            {
                itemCntText.text = _itemData.itemQty.ToString();
            }
            else
            {
                itemCntText.text = "0";
            }
        }
    }
}

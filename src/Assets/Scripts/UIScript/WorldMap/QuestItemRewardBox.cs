/*
 * Fills one reward slot with the item's catalog icon and shows the count only when more than one
 * is given. A count of 1 leaves blank text, and an EMPTY item ID leaves the slot unchanged.
 */
using UnityEngine;

public class QuestItemRewardBox : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh itemCntText;
    [SerializeField]
    private tk2dBaseSprite itemSprite;

    public void Set(ItemEnum.ItemID _itemID, int rewardCnt)
    {
        if (_itemID != ItemEnum.ItemID.EMPTY)
        {
            ItemData itemData = new ItemData();
            itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));
            itemSprite.SetSprite(itemData.itemIconName);
            if (rewardCnt > 1)
            {
                itemCntText.text = rewardCnt.ToString();
            }
            else
            {
                itemCntText.text = "";
            }
        }
    }
}

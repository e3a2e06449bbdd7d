/*
 * Holds one quest reward's type, amount, collected flag and item data. The fields are serialized
 * but exposed only through read-only properties. Set turns the reward into an item reward by
 * copying the item definition into a reused ItemData.
 */
using UnityEngine;

[System.Serializable]
public class QuestReward 
{
    [SerializeField] private QuestEnum.QuestRewardType rewardType;
    [SerializeField] private int rewardAmount;
    [SerializeField] private bool rewardCollected;
    [SerializeField] private ItemData rewardItemData;

    public void Collect()
    {
        this.rewardCollected = true;
    }

    /// <summary>
    /// The quantity goes into rewardItemData.itemQty, and rewardAmount stays unchanged.
    /// </summary>
    public void Set(ItemEnum.ItemID _itemID, int _qty)
    {
        if (rewardItemData == null)
        { rewardItemData = new ItemData(); }
        rewardItemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));
        rewardItemData.itemQty = _qty;

        this.rewardType = QuestEnum.QuestRewardType.ITEM;
        Debug.Log("I SET THE ITEM REWARD!");
    }

    public QuestEnum.QuestRewardType GetRewardType{
        get { return this.rewardType; }
    }

    public bool isCollected
    {
        get { return this.rewardCollected; }
    }

    public ItemData GetItemReward
    {
        get { return this.rewardItemData; }
    }
}

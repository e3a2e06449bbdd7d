/*
 * Chest variant of fish data: it runs the base catch logic, then adds either gold or one item from
 * itemList to the result.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Fish Data Chest", fileName = "FishDataChest_")]
public class FishDataSO_Chest : FishDataSO
{
    [Header("Chest")]
    [SerializeField, Range(0, 100)] private int goldChance;
    [SerializeField] private Vector2Int goldRange;
    [SerializeField] private List<ItemIDStacking> itemList;

    public override FishCaught GetFish()
    {
        FishCaught fishCaught = base.GetFish();

        // Gold is given when there are no items, or when a roll of 1 to 100 is at most goldChance.
        // A goldChance of 30 gives gold on rolls 1 to 30, about 30 percent.
        if (itemList == null || itemList.Count == 0 || Random.Range(1, 101) <= goldChance)
        {
            // Int Random.Range excludes its max, so the +1 makes goldRange.y reachable.
            fishCaught.GOLD = Random.Range(goldRange.x, goldRange.y + 1);
        }
        else
        {
            // Every item in the list has an equal chance.
            ItemIDStacking item = itemList[Random.Range(0, itemList.Count)];
            fishCaught.ITEM_ID = item.GetItemID;
            fishCaught.QTY = item.itemQty;
        }

        return fishCaught;
    }
}

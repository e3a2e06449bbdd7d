/*
 * Item definition asset holding the item's enum ID, grade, type, puzzle shape, element, material,
 * spawn fields and prices.
 */
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Item Data", menuName = "Chemist/Item/Item Data SO")]
public class ItemDataSO : ScriptableObject
{
    public int index;

    [HideInInspector] public string _itemIconName;
    /// <summary>
    /// Returns the asset's own name, not _itemIconName, so renaming the asset changes the icon
    /// name.
    /// </summary>
    public string itemIconName
    {
        get { return name; }
    }
    public string itemIDString
    {
        get { return itemID.ToString(); }
    }

    /// <summary>
    /// Hidden from the inspector and set through SetItemID; itemIDString is its enum name.
    /// </summary>
    [HideInInspector] public ItemEnum.ItemID itemID;
    public void SetItemID(ItemEnum.ItemID _itemID)
    {
        itemID = _itemID;
    }

    [HideInInspector] public int itemQty = 1;
    public ItemEnum.ItemGrade itemGrade;
    public ItemEnum.ItemType itemType;
    public ItemEnum.ItemPuzzleShape itemPuzzleShape;
    public ItemEnum.ItemProps itemElement;
    public ItemEnum.MaterialType materialType;

    public List<FieldID> spawnAreaList;
    public int buyingPrice;
    public int sellingPrice;
}

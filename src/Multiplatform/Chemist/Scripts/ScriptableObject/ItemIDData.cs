/*
 * ScriptableObject asset holding one item ID as text, exposed as the item enum; unparsable text
 * reads as EMPTY.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Item ID Data", fileName = "ItemIDData_")]
public class ItemIDData : ScriptableObject
{
    [HideInInspector] public string itemID;

    /// <summary>
    /// The setter stores the enum name, and the getter parses it back.
    /// </summary>
    public ItemEnum.ItemID GetItemID
    {
        get
        {
            ItemEnum.ItemID output;
            if (!Enum.TryParse(itemID, out output))
                return ItemEnum.ItemID.EMPTY;

            return output;
        }
        set
        {
            itemID = value.ToString();
        }
    }
}

/*
 * Capsule variant that, after the base note handling, also gives the player the quest item named
 * by questItemID, parsed to an item enum with EMPTY on failure.
 */
using System;
using UnityEngine;

public class CapsuleObjectByEvent : CapsuleObject
{
    [HideInInspector]public string questItemID;

    protected override void OnNoteReadComplete(object s, EventArgs e)
    {
        base.OnNoteReadComplete(s, e);

        // Unlike the note, the quest item is added without checking the inventory first.
        ItemData newItem = new ItemData();
        newItem.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(GetQuestItemID));
        PlayerData.AddItem(newItem);
    }

    private ItemEnum.ItemID GetQuestItemID
    {
        get
        {
            ItemEnum.ItemID tempItemID;
            if (!Enum.TryParse(questItemID, out tempItemID)) { return ItemEnum.ItemID.EMPTY; }
            return tempItemID;
        }
        set
        {
            questItemID = value.ToString();
        }
    }
}

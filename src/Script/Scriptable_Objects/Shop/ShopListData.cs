/*
 * One shop entry whose item and NPC IDs are stored as strings. The enum properties parse them,
 * returning EMPTY or NONE when they don't match, and the setters write the enum names back.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShopListData
{
    [HideInInspector]
	public string itemID;
    [HideInInspector]
	public string npcID;

	public ItemEnum.ItemID GetItemID
	{
		get
		{
			ItemEnum.ItemID _itemID;
			if (!Enum.TryParse<ItemEnum.ItemID>(itemID, out _itemID))
			{
				return ItemEnum.ItemID.EMPTY;
			}
			return _itemID;
		}
		set { itemID = value.ToString(); }
	}

	public NPCEnum.NpcID GetNpcID
	{
		get
		{
            NPCEnum.NpcID _npcID;
			if (!Enum.TryParse<NPCEnum.NpcID>(npcID, out _npcID))
			{
                return NPCEnum.NpcID.NONE;
			}
			return _npcID;
		}
		set { npcID = value.ToString(); }
	}
}

/*
 * Serializable records used by event data. IDs are stored as strings and parsed into enums on
 * read, with EMPTY returned for text that does not parse.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FriendshipPointStacking {
	public String npcID;
	public bool isLevelUp;
	public int friendshipPoints;
}

[System.Serializable]
public class ItemIDStacking
{
	[HideInInspector] public string itemID;

	public ItemEnum.ItemID GetItemID {
		get {
			// Enum.TryParse also accepts numeric text. The setter writes the enum name, so a round
			// trip stores for example EMPTY as "EMPTY".
			if (!Enum.TryParse(itemID, out ItemEnum.ItemID id))
			{
				return ItemEnum.ItemID.EMPTY;
			}
			else
			{
				return id;
			}
		}
		
		set => itemID = value.ToString();
	}
	public int itemQty;
}

[System.Serializable]
public class ItemIDString
{
	[HideInInspector] public string itemID;

	public ItemEnum.ItemID GetItemID {
		get {
			if (!Enum.TryParse(itemID, out ItemEnum.ItemID id))
			{
				return ItemEnum.ItemID.EMPTY;
			}
			else
			{
				return id;
			}
		}
		
		set => itemID = value.ToString();
	}
}

[System.Serializable]
public class QuestIDStacking {
	public string npcID;
	public string questID;
}

/*
 * Grid button for one furniture item: Set looks up the room object whose ID name equals the item
 * ID and shows its bottom-facing sprite, name, placement tags and owned quantity, masking locked
 * items and greying ones not in the inventory.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.U2D;

public class RoomObjectButton : ChemistCustomButton
{
	#region VARIABLE
	private const string WALL_INFO_ICON = "UI_ICON_WALL_OBJECT";
	private const string DESK_INFO_ICON = "UI_ICON_DESK_OBJECT";
	private const string LIGHT_INFO_ICON = "UI_ICON_LIGHT_OBJECT";
	private ItemEnum.ItemID itemID;
	#endregion

	#region SERIALIZE FIELD
	[SerializeField] private SpriteRenderer roomObjectSprite;
	[SerializeField] private TextMeshProUGUI qtyTxt;
	[SerializeField] private TextMeshProUGUI objectNameTxt;
	[SerializeField] private List<RoomObjectInfo> roomObjectInfoList;
    #endregion

	public void Set(ItemData _itemData)
	{
		//SETUP

		itemID = _itemData.itemID;
		ChemistFurnitureEnum.RoomObjectID furnitureID;
		// An item whose name isn't a RoomObjectID falls back to NONE before the lookup.
		if(!ChemistFurnitureEnum.RoomObjectID.TryParse(itemID.ToString(), out furnitureID))
			furnitureID = ChemistFurnitureEnum.RoomObjectID.NONE;

		RoomObjectSO roomObject = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(furnitureID);

		roomObjectSprite.sprite = roomObject.GetRoomObjectSprite(GlobalEnum.Direction.Bottom);
		// Offsets the sprite down by half its height: a sprite 1.6 units tall sits at y = -0.8.
		float posy = roomObjectSprite.bounds.size.y/-2;
		ItemData itemData = PlayerData.GetItemDataFromInventory(itemID);
		int roomObjectTagCount = 0;
		//SET POSITION
		roomObjectSprite.transform.localPosition = new Vector3(0 , posy , -5);

		//RESET ROOM OBJECT INFO
		for(int i = 0; i < 3; i++)
		{
			// All three tag slots are cleared so tags from the previous item don't remain; the
			// list needs at least three entries.
			roomObjectInfoList[i].active = false;
		}

		if(ItemDataManager.GET_ITEM_LOCK_STATE(itemID))
		{
			roomObjectSprite.color = StaticParameter.BLACK_COLOR;
			objectNameTxt.text = "???????";
			qtyTxt.text = "";
		}
		else
		{
			// Tags fill slots from 0; wall and desk test the same level, so at most one of them
			// plus the light tag applies, using at most two slots.
			if(roomObject.GetRoomObjectLevel == RoomObjectEnum.RoomObjectLevel.WALL)
			{
				roomObjectInfoList[roomObjectTagCount].Set(WALL_INFO_ICON);
				roomObjectTagCount++;
			}

			if(roomObject.GetRoomObjectLevel == RoomObjectEnum.RoomObjectLevel.DESK)
			{
				roomObjectInfoList[roomObjectTagCount].Set(DESK_INFO_ICON);
				roomObjectTagCount++;
			}

			if(roomObject.roomObjectID.Contains("FURNITURE_LIGHT_"))
			{
				roomObjectInfoList[roomObjectTagCount].Set(LIGHT_INFO_ICON);
				roomObjectTagCount++;
			}

			objectNameTxt.text = roomObject.GetRoomObjectName;
			// An EMPTY id from the inventory lookup gets the grey look and no quantity.
			if(itemData.itemID != ItemEnum.ItemID.EMPTY)
			{
				roomObjectSprite.color = StaticParameter.DEFAULT_COLOR;
				objectNameTxt.color = StaticParameter.DEFAULT_COLOR;
				qtyTxt.text = itemData.itemQty.ToString();
				for(int i = 0; i < 3; i++)
				{
					roomObjectInfoList[i].color = StaticParameter.DEFAULT_COLOR;
				}
			}
			else
			{
				Color grey80B3_Color = StaticParameter.DISABLE_UI_COLOR;
				roomObjectSprite.color = grey80B3_Color;
				objectNameTxt.color = grey80B3_Color;
				qtyTxt.text = "";
				for(int i = 0; i < 3; i++)
				{
					roomObjectInfoList[i].color = grey80B3_Color;
				}
			}
		}
		// Undoes the Hide and buttonActive = false that the layout applies to spare slots.
		this.Show();
		buttonActive = true;
	}
    #region PROPERTIES
    public bool isItemLock
	{
		get
		{
			return ItemDataManager.GET_ITEM_LOCK_STATE(itemID);
		}	
	}

	public ItemEnum.ItemID GetItemID
	{
		get
		{
			return itemID;
		}
	}
	public string GetRoomObjectID
	{
		get
		{
			return itemID.ToString();
		}
	}
	#endregion
}

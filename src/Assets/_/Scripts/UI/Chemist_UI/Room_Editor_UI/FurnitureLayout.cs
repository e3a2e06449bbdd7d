/*
 * Fills the room editor's furniture grid with one category at a time. Initialization clones every
 * furniture definition once. Each refresh filters that copy by a category prefix in the item ID's
 * name and shows the player's own inventory entry when one exists, falling back to the catalog
 * copy otherwise. Paging cycles a shared index over four prefixes and rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FurnitureLayout : InventoryLayout
{
	private const string FURNITURE_FLOOR = "FURNITURE_FLOOR_";
	private const string FURNITURE_OBJECT = "FURNITURE_OBJECT_";
	private const string FURNITURE_ACCESSORY = "FURNITURE_ACCESSORY_";
	private const string FURNITURE_WALL = "FURNITURE_WALL_";
	private List<string> furnitureTypeList;
	private List<ItemData> allFurnitureList;
	private int furnitureTypeID = 0;
	
	#region Default Methods

	public override void InitChemistCustomLayout()
	{
		base.InitChemistCustomLayout();
		allFurnitureList = new List<ItemData>();
		List<ItemDataSO> _furnitureList = ItemDataManager.GET_FURNITURE_ITEM;
		for (int i = 0; i < _furnitureList.Count; i++) {
			ItemData _item = new ItemData();
			_item.CloneItem(_furnitureList[i]);
			allFurnitureList.Add(_item);
		}

		furnitureTypeList = new List<string>();
		// List order sets the paging order; index 0, which initialization selects, is the object
		// category.
		furnitureTypeList.Add(FURNITURE_OBJECT);
		furnitureTypeList.Add(FURNITURE_ACCESSORY);
		furnitureTypeList.Add(FURNITURE_FLOOR);
		furnitureTypeList.Add(FURNITURE_WALL);

		furnitureTypeID = 0;
		SetFurnitureByCategory();
	}
	
	#endregion

	#region Layout Activity Methods
	
	private void SetFurnitureByCategory()
	{
		List<ItemData> _itemList = new List<ItemData>();
		// Matching is a substring test on the enum name, so any ID whose name contains the prefix
		// is included.
		_itemList = allFurnitureList.FindAll(_itemData => _itemData.itemID.ToString().Contains(furnitureTypeList[furnitureTypeID]));

		FurnitureSlot _furnSlot = null;
		int _itemIndex = 0;
		// Slots fill left to right along each row, then row by row. Items beyond row × col are not
		// shown, and leftover slots get the empty item.
		for (int j = 0; j < row; j++) {
			for (int i = 0; i < col; i++) {
				_furnSlot = chemistButtonAr[i, j] as FurnitureSlot;
				if (_itemIndex < _itemList.Count) {
					ItemData _dummyItem = new ItemData();
					_dummyItem.CloneItem(_itemList[_itemIndex]);

					ItemData _item = new ItemData();
					_item = PlayerData.GetItemDataFromInventory(_itemList[_itemIndex].itemID);
					// An EMPTY ID from the inventory lookup means the player has none, so the
					// catalog clone is shown instead.
					if (_item.itemID != ItemEnum.ItemID.EMPTY) {
						_furnSlot.SetInventorySlot(_item);
					}
					else {
						_furnSlot.SetInventorySlot(_dummyItem);
					}

					_itemIndex++;
				}
				else {
					_furnSlot.SetInventorySlot(ItemDataManager.GET_EMPTY_DATA);
				}
			}
		}
	}

	#endregion
	
	#region Auto Controller Methods
	public override void ChangeCategory(int _pageDir)
	{
		if (_pageDir > 0) {
			categoryPageButtonRight.Press();
		}
		else {
			categoryPageButtonLeft.Press();
		}

		// Wraps only to the far end: 3 + 1 becomes 0 and 0 − 1 becomes 3.
		furnitureTypeID += _pageDir;
		if (furnitureTypeID < 0) {
			furnitureTypeID = 3;
		}

		if (furnitureTypeID > 3) {
			furnitureTypeID = 0;
		}
		
		SetFurnitureByCategory();
	}
	
	#endregion
}

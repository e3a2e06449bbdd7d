/*
 * Grid of furniture buttons for one room object category. Init copies all furniture item data
 * once; SetByObjectType filters that copy by ID name, rebuilds the grid with enough rows, fills it
 * in reading order and hides spare slots, then remembers the category so RefreshRoomObject can
 * refill the same grid later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoomEditorObjectLayout : ChemistGridUILayout
{
    #region VARIABLE
	private List<ItemEnum.ItemID> allRoomObjectIDList;
	private List<ItemData> allFurnitureList;
	private RoomObjectEnum.RoomObjectType furnitureType;
	#endregion

	#region SERIALIZE FIELD
	[SerializeField] private float horizontal_gap;
	#endregion

	#region CHEMIST CUSTOM UI
	public override void InitChemistCustomLayout()
	{
		base.InitChemistCustomLayout();
		//INITIALIZE ALL FURNITURE
		allFurnitureList = new List<ItemData>();
		allRoomObjectIDList = ItemDataManager.GET_ROOM_OBJECT_ID_LIST;
		List<ItemDataSO> furnitureDataSO = ItemDataManager.GET_FURNITURE_ITEM;
		for(int i = 0; i < furnitureDataSO.Count; i++)
		{
			ItemData itemData = new ItemData();
			itemData.CloneItem(furnitureDataSO[i]);
			allFurnitureList.Add(itemData);
		}
		furnitureType = RoomObjectEnum.RoomObjectType.NONE;
	}
	#endregion

	#region METHODS 
	public void SetByObjectType(RoomObjectEnum.RoomObjectType _type)
	{
		//SET ITEM
		string uniqueID = "FURNITURE_"+_type.ToString();
		// Filters by substring, so an ID matches when its name contains FURNITURE_ and the type
		// name anywhere.
		List<ItemData> objectList = allFurnitureList.FindAll((_itemData) => _itemData.itemID.ToString().Contains(uniqueID));
		List<ItemEnum.ItemID> itemAr = allRoomObjectIDList.FindAll(x => x.ToString().Contains(uniqueID));

		//SETUP
		RoomObjectButton button  = null;
		// Rows are item count over columns rounded up, at least two: 7 items in 3 columns gives 3
		// rows, 4 items gives 2.
		float rowcalc = (float)objectList.Count/(float)col;
		ResetLayout();
		ClearButtons();
		if(Mathf.CeilToInt(rowcalc) > 2)
			row = Mathf.CeilToInt(rowcalc);
		else
			row = 2;

		// row must be set before this call, since CreateButtons sizes the new button array from
		// col and row.
		CreateButtons();
		//SET BUTTONS
		int j = 0;
		for(int i = 0; i < row; i++)
		{
			for(int k = 0; k < col; k++)
			{
				// The array is indexed [column, row] and j runs across a row before moving down,
				// so with 3 columns item 4 lands at [1,1].
				button = (RoomObjectButton)chemistButtonAr[k,i];
				if(j < objectList.Count)
				{
					button.Set(objectList[j]);
					j++;
				}
				else
				{
					button.Hide();
					button.buttonActive = false;
				}
			}
		}

		furnitureType = _type;
	}

	public void RefreshRoomObject()
	{
		//PENGECEKAN APAKAH FURNITURE SUDAH TEREKSPLORASI ATAU BELUM
		if(furnitureType == RoomObjectEnum.RoomObjectType.NONE)
			return;

		string uniqueID = "FURNITURE_"+furnitureType.ToString();
		List<ItemData> objectList = allFurnitureList.FindAll((_itemData) => _itemData.itemID.ToString().Contains(uniqueID));
		List<ItemEnum.ItemID> itemAr = allRoomObjectIDList.FindAll(x => x.ToString().Contains(uniqueID));
		RoomObjectButton button  = null;
		//SET BUTTONS
		int j = 0;
		// Reuses the grid without resizing; the furniture list isn't changed after init, so the
		// filtered count matches the one the grid was built for.
		for(int i = 0; i < row; i++)
		{
			for(int k = 0; k < col; k++)
			{
				button = (RoomObjectButton)chemistButtonAr[k,i];
				if(j < objectList.Count)
				{
					button.Set(objectList[j]);
					j++;
				}
				else
				{
					button.Hide();
					button.buttonActive = false;
				}
			}
		}
	}
	#endregion

	#region LAYOUT METHODS
	protected override void CreateButtons()
	{
		chemistButtonAr = new ChemistCustomButton[col , row];
		ChemistCustomButton button = null;
		Vector3 pos = StaticParameter.VECTOR_ZERO;
		for(int i = 0; i < row; i++)
		{
			for(int j = 0; j < col; j++)
			{
				button = Instantiate(chemistListButtonPrefab, listContainer.transform);
				// E.g. with horizontal_gap 40 and gap_between_slot 30, the button at column 2, row
				// 1 is placed at (80, -30, -10).
				pos.x = j * horizontal_gap;
				pos.y = i * -gap_between_slot;
				pos.z = -10;
				button.transform.localPosition = pos;
				chemistButtonAr[j,i] = button;
			}
		}
		ArrangeButtons();
	}
	#endregion


}

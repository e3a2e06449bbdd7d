/*
 * Room decoration menu that switches between a category list and an object grid and hands control
 * to the RoomEditor singleton for placing furniture. Picking a category fills the object grid;
 * picking an owned, unlocked object passes it to the editor. Placement and removal callbacks take
 * or give back one inventory item, and when the editor exits the menu returns to its last layout
 * with refreshed counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomEditorUI : ChemistCustomUI
{
    #region VARIABLE
	private RoomEditorLayoutID roomEditorLayoutID;
	private FurnitureLayout furnitureLayout;
	private RoomEditorCategoryLayout roomEditorCategoryLayout;
	private RoomEditorObjectLayout roomEditorObjectLayout;
	private RoomEditor roomEditor;
	#endregion

	#region MONOBEHAVIOUR
	public override void InitChemistCustomUI()
	{
		base.InitChemistCustomUI();
		SetRoomEditorCategoryLayout();
		SetRoomEditorObjectLayout();
	}
	#endregion

	#region METHODS
	public override void Call(bool _pause = true)
	{
		base.Call(_pause);
		// Controls stay off until the delayed callback below turns them back on.
		ControllerManager.CONTROL_ACTIVE = false;

		//INITIALIZE ROOM EDITOR
		if(roomEditor == null)
		{
			// The editor callbacks are assigned only on the first Call, when the singleton is
			// first fetched.
			roomEditor = RoomEditor.Instance;
			roomEditor.OnObjectPlace = OnObjectPlace;
			roomEditor.OnObjectRemove = OnObjectRemove;
			roomEditor.OnRoomEditorManagerExit = ReturnToRoomEditorUI;
		}

		roomEditor.Call();

		HideLayout(-1);

		// The one second tween from 0 to 1 serves only as a delay before the category list
		// appears.
		LeanTween.value(0  , 1 ,1.0f)
		.setOnComplete(()=>
		{
			UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.DECORATIONS);
			ShowLayout((int)RoomEditorUI.RoomEditorLayoutID.CATEGORY);
			ChangeLayout((int)RoomEditorUI.RoomEditorLayoutID.CATEGORY);
			ControllerManager.CONTROL_ACTIVE = true;
		});
	}
	protected override void Remove()
	{
		base.Remove();
		roomEditor.Remove();
		World.GET_GAME_CAMERA.ResetVCamRoomEditor();
		ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
	}

	#region BUTTONS 
	public override void OnCircleButtonPress()
	{
		switch(roomEditorLayoutID)
		{
			case RoomEditorUI.RoomEditorLayoutID.CATEGORY:
				base.OnCircleButtonPress();
				break;

			case RoomEditorUI.RoomEditorLayoutID.OBJECT:
				// From the object grid, circle goes back to the category list instead of the base
				// handling used in the category list.
				ChangeLayout((int)RoomEditorLayoutID.CATEGORY);
				ShowLayout((int)RoomEditorLayoutID.CATEGORY);
				HideLayout((int)RoomEditorLayoutID.OBJECT);
				break;
		}
	}
	public override void OnSquareButtonPress()
	{
		// The menu stays hidden and without control until the editor's exit callback,
		// ReturnToRoomEditorUI, restores it.
		HideLayout(-1);
		DisableControl();
		roomEditor.EditMode();
	}

	#endregion

	private void OnObjectPlace(System.Object s , System.EventArgs e)
	{
		// The sender is the placed object's RoomObjectID; its name is parsed as an ItemID, and one
		// unit is taken only when that parse succeeds.
		ChemistFurnitureEnum.RoomObjectID furnitureID = (ChemistFurnitureEnum.RoomObjectID) s;
		ItemEnum.ItemID itemID;
		if(!ItemEnum.ItemID.TryParse(furnitureID.ToString(), out itemID))
			itemID = ItemEnum.ItemID.EMPTY;
		if(itemID != ItemEnum.ItemID.EMPTY)
			PlayerData.RemoveItem(itemID , 1);
	}
	private void OnObjectRemove(System.Object s , System.EventArgs e)
	{
		ChemistFurnitureEnum.RoomObjectID furnitureID = (ChemistFurnitureEnum.RoomObjectID) s;
		ItemEnum.ItemID itemID;
		if(!ItemEnum.ItemID.TryParse(furnitureID.ToString(), out itemID))
			itemID = ItemEnum.ItemID.EMPTY;
		if(itemID != ItemEnum.ItemID.EMPTY)
		{
			// Removing an object returns one unit, built from the item's data with quantity set to
			// 1.
			ItemData itemData = new ItemData();
			itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(itemID));
			itemData.itemQty = 1;
			PlayerData.AddItem(itemData , false);
		}	
	}
	private void ReturnToRoomEditorUI(System.Object s , System.EventArgs e)
	{
		this.EnableControl();
		this.ChangeLayout((int)this.roomEditorLayoutID);
		this.ShowLayout((int)this.roomEditorLayoutID);
		this.currentActiveLayout.SetLegend();
		// Refreshes the grid so quantities reflect items placed or removed while the editor had
		// control.
		this.roomEditorObjectLayout.RefreshRoomObject();
	}
	
	#region ROOM EDITOR OBJECT LAYOUT METHODS
	private void SetRoomEditorObjectLayout()
	{
		roomEditorObjectLayout = (RoomEditorObjectLayout)GetLayoutByID((int)RoomEditorLayoutID.OBJECT);
	}
	private void RefreshRoomEditorObjectLayout()
	{
		// SetByObjectType creates new buttons, so SelectObject is attached again after each
		// category choice, before the cursor moves to (0, 0).
		for(int i = 0; i < roomEditorObjectLayout.col; i++)
		{
			for(int j = 0; j < roomEditorObjectLayout.row; j++)
			{
				((RoomObjectButton)roomEditorObjectLayout.GetButtonByPosition(i , j)).OnButtonExecuted = SelectObject;
			}
		}
		roomEditorObjectLayout.SetLayoutColumnAndRow(0 , 0);
	}
	private void SelectObject(System.Object s , System.EventArgs e)
	{
		RoomObjectButton button = (RoomObjectButton)s;
		ItemData itemData = PlayerData.GetItemDataFromInventory(button.GetItemID);
		if(itemData.itemQty > 0 && !button.isItemLock)
		{
			DisableControl();
			this.HideLayout(-1);
			roomEditor.SetSelectedObject(itemData.itemID.ToString());
		}
	}

	#endregion
	#region ROOM EDITOR CATEGORY LAYOUT METHODS
	private void SetRoomEditorCategoryLayout()
	{
		//INITIALIZE ROOM EDITOR CATEGORY
		roomEditorCategoryLayout = (RoomEditorCategoryLayout)GetLayoutByID((int)RoomEditorLayoutID.CATEGORY);
		List<RoomObjectEnum.RoomObjectType> roomObjectTypeList = System.Enum.GetValues(typeof(RoomObjectEnum.RoomObjectType)).Cast<RoomObjectEnum.RoomObjectType>().ToList();
		// Row i of column 0 gets the i-th RoomObjectType value in declaration order, so the layout
		// needs no more rows than the enum has values.
		for(int i = 0 ; i< roomEditorCategoryLayout.row; i++)
		{
			RoomEditorCategoryButton button = (RoomEditorCategoryButton)roomEditorCategoryLayout.GetButtonByPosition(0 , i);
			button.Set(roomObjectTypeList[i]);
			button.OnButtonExecuted = SelectCategory;
			button.AssignButtonListPosition();
		}
	}
	private void SelectCategory(System.Object s , System.EventArgs e)
	{
		RoomObjectEnum.RoomObjectType type = ((RoomEditorCategoryButton)s).GetRoomObjectType;
		roomEditorObjectLayout.SetByObjectType(type);
		this.ChangeLayout((int)RoomEditorLayoutID.OBJECT);
		this.HideLayout((int)RoomEditorLayoutID.CATEGORY);
		this.ShowLayout((int)RoomEditorLayoutID.OBJECT );
		RefreshRoomEditorObjectLayout();
	}
	#endregion
	#endregion

	#region ENUM
	private enum RoomEditorLayoutID
	{
		CATEGORY,
		OBJECT
	}
	#endregion

	/// <summary>
	/// Records the id so the circle button and the editor's exit callback know the current layout;
	/// the enum values match the ids used with GetLayoutByID.
	/// </summary>
	protected override void ChangeLayout(int _id)
	{
		base.ChangeLayout(_id);
		roomEditorLayoutID = (RoomEditorLayoutID)_id;
	}
}

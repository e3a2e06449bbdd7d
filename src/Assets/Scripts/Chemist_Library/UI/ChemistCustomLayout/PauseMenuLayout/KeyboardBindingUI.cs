/*
 * Drives the keyboard part of the pause menu: choosing a preset, choosing a movement type and
 * rebinding single actions, spread over four stacked layouts fetched by IDs 0–3. Each frame,
 * ChemistCustomUIUpdate reads navigation first and then confirm/cancel input. Vertical moves past
 * the edge of a layout cycle through KEYBOARD, MOVE, INGAME and UI, while MoveListCursor scrolls
 * the shared container. Pressing a binding row enters BINDING_ACTIVE and tells the InControl
 * PlayerAction to listen; ControllerManager's OnBindingComplete and OnBindingFail events lead back
 * to lastActiveState. Any change sets settingsChange, so cancel opens the CONFIRMATION layout,
 * where confirm saves through SettingsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class KeyboardBindingUI : ChemistCustomUI
{
	/// <summary>
	/// Values 0–3 equal the layout IDs fetched in the Set...Layout methods, and ChangeLayout casts
	/// its int back to this enum, so the order has to match the layout list; BINDING_ACTIVE is
	/// assigned directly while a key is being captured.
	/// </summary>
	private enum BindingLayoutState
	{
		KEYBOARD,
		MOVE,
		INGAME,
		UI,
		CONFIRMATION,
		BINDING_ACTIVE
	}
    
	// UI
	private BindingLayoutState bindingLayoutState;
	/// <summary>
	/// State to return to after the confirmation dialog closes or a key capture ends.
	/// </summary>
	private BindingLayoutState lastActiveState;
	
	// Layout
	private KeyboardSetLayout 		 	keyboardSetLayout;
	private KeyboardSetMovementLayout 	movementBindingLayout;
	private KeyboardControlWithBindingLayout	gameBindingLayout;
	private KeyboardControlWithBindingLayout    UIBindingLayout;
    
	// Controller reference
	private ControllerActions controller;
	private KeyboardBindingList selectedList;
	private PlayerAction selectedAction;
	/// <summary>
	/// True from OnBindingFail until its retry delay ends; while it is set, OnBindingComplete only
	/// restores the state and skips the reset and redraw.
	/// </summary>
	private bool isBindingFail;

	[SerializeField] private GameObject bindingInformation;
	/// <summary>
	/// Set by any preset, movement or key change since Call; decides whether cancel asks for
	/// confirmation before leaving.
	/// </summary>
	private bool settingsChange;
	[SerializeField] private float bindingFailDelay;
	
	[SerializeField] private GameObject keyboardBindingContainer;
	private Vector3 listLayoutMovementVector;
	private Vector3 containerDefaultPosition;
	private Vector3 containerMaxPosition;
	private float gap_between_slot;
	private float maxContainerSize;
	/// <summary>
	/// Extra Y added to each scroll step; ChangeLayout sets it to 30 in the UI layout and to 0
	/// elsewhere.
	/// </summary>
	private float containerOffset;
	
	/// <summary>
	/// Inclusive window of row indices that fit without scrolling; listOffset is its width and
	/// totalList is the number of rows the cursor cycles through.
	/// </summary>
	private int minListOffset;
	private int maxListOffset;
	
	private int totalList;
	private int listOffset;
	private int currentActiveListID;
	private int bindingRow;
	private bool bindingNavigate;
	
	public override void InitChemistCustomUI ()
	{
		base.InitChemistCustomUI ();
        
		// Fetch and wire the four layouts; the game and UI grids also build their buttons from
		// ControllerManager's action lists here.
		SetKeyboardSetLayout ();
		SetMovementBindingLayout ();
		SetGameBindingLayout ();
		SetUIBindingLayout ();
		
		controller = ControllerManager.GET_CONTROLLER;
		
		// Event Listener
		ControllerManager.OnBindingComplete += OnBindingComplete;
		ControllerManager.OnBindingFail += OnBindingFail;
		
		// Scroll setup: 10 rows cycled by MoveListCursor, a window 5 wide, and rows 30 units
		// apart.
		bindingRow = 0;
		currentActiveListID = 0;
		listOffset = 5;
		totalList = 10;
		
		gap_between_slot = 30f;
		minListOffset = 0;
		maxListOffset = 5;
		
		containerDefaultPosition = keyboardBindingContainer.transform.localPosition;
		containerMaxPosition = containerDefaultPosition;
		
		maxContainerSize = 150;
		// Fully scrolled container position: same x and z as the default, with y forced to 150.
		containerMaxPosition.y = 150;
		
		// With the values above, maxListOffset stays 5 and minListOffset becomes 5 - 5 = 0.
		if(maxListOffset < listOffset)
		{
			maxListOffset = listOffset;
		}

		minListOffset = maxListOffset - listOffset;
		if(minListOffset < 0)
		{
			minListOffset = 0;
		}
	}

	public override void Call (bool _pause = true)
	{
		base.Call (_pause);
		
		// The base navigation and input flags are cleared; this class reads input itself in
		// BindingController.
		_canNavigate = false;
		_canInput = false;
		settingsChange = false;
		bindingNavigate = true;
		
		lastActiveState = BindingLayoutState.KEYBOARD;
		ChangeLayout ((int)BindingLayoutState.KEYBOARD);
		HideLayout ((int)BindingLayoutState.CONFIRMATION);
		
		// Reset the scroll state and redraw the bindings before LoadKeyboardType, which can raise
		// OnKeyboardSetChange back into KeyboardSetChange.
		RefreshKeyBindingUI();
		RefreshKeyboardBindingLayout ();
		keyboardSetLayout.LoadKeyboardType ();
	}
	
	private void RefreshKeyBindingUI()
	{
		// Returns the scroll cursor to row 0 with the 0–5 window and puts the container at its
		// default position.
		bindingRow = 0;
		currentActiveListID = 0;
		minListOffset = 0;
		maxListOffset = 5;
		
		keyboardBindingContainer.transform.localPosition = containerDefaultPosition;
	}
	
	public override void ChemistCustomUIUpdate ()
	{
		base.ChemistCustomUIUpdate ();
		
		BindingController ();
	}
    
	
	
	private void BindingController()
	{
		BindingNavigate ();
		BindingInput ();
	}
	/// <summary>
	/// Turns pressed or repeated BINDING/SHORTCUT direction actions into a single step, with up as
	/// y = -1. Up wins over down and left wins over right. Skipped while a key is being captured or
	/// while the confirmation dialog is open.
	/// </summary>
	private void BindingNavigate()
	{
		if(!bindingNavigate || bindingLayoutState == BindingLayoutState.CONFIRMATION)
			return;
		
		int x = 0;
		int y = 0;
		
		// UP/DOWN
		if( (controller.BINDING_UP.WasPressed || controller.SHORTCUT_UP.WasPressed || controller.BINDING_UP.WasRepeated || controller.SHORTCUT_UP.WasRepeated)){
			y = -1;
		}
		else if(controller.BINDING_DOWN.WasPressed || controller.SHORTCUT_DOWN.WasPressed || controller.BINDING_DOWN.WasRepeated || controller.SHORTCUT_DOWN.WasRepeated){
			y = 1;
		}

		// LEFT/RIGHT
		if( (controller.BINDING_LEFT.WasPressed || controller.SHORTCUT_LEFT.WasPressed || controller.BINDING_LEFT.WasRepeated || controller.SHORTCUT_LEFT.WasRepeated)){
			x = -1;
		}
		else if(controller.BINDING_RIGHT.WasPressed || controller.SHORTCUT_RIGHT.WasPressed || controller.BINDING_RIGHT.WasRepeated || controller.SHORTCUT_RIGHT.WasRepeated){
			x = 1;
		}
		
		Navigate (x, y);
	}
	
	private void BindingInput()
	{
		// In the grids, confirm selects the highlighted row. In the dialog, it calls
		// OnCircleButtonPress and then saves the current settings type, movement type and key set.
		if(controller.BINDING_CONFIRM.WasPressed || controller.ENTER_BUTTON.WasPressed)
		{
			switch(bindingLayoutState)
			{
				case BindingLayoutState.INGAME:
				case BindingLayoutState.UI:
					OnXButtonPress();
					break;
				case BindingLayoutState.CONFIRMATION:
					OnCircleButtonPress();
					SettingsManager.SET_KEYBOARD_BINDING(ControllerManager.GET_CURRENT_SETTINGS_TYPE, ControllerManager.GET_CURRENT_MOVEMENT_TYPE, ControllerManager.GET_CURRENT_KEYBOARD_KEY);
					break;
			}
		}
		
		// Cancel leaves straight away when nothing changed; otherwise it remembers the current
		// layout and opens the dialog. Cancel inside the dialog hides it and goes back. In
		// BINDING_ACTIVE neither branch acts.
		if(controller.BINDING_CANCEL.WasPressed || controller.ESC_BUTTON.WasPressed)
		{
			switch(bindingLayoutState)
			{
				case BindingLayoutState.KEYBOARD:
				case BindingLayoutState.MOVE:
				case BindingLayoutState.INGAME:
				case BindingLayoutState.UI:
					if(settingsChange)
					{
						lastActiveState = bindingLayoutState;
				
						ShowLayout ((int)BindingLayoutState.CONFIRMATION);
						ChangeLayout ((int)BindingLayoutState.CONFIRMATION);
					}
					else
						OnCircleButtonPress();
					break;
				case BindingLayoutState.CONFIRMATION:
					HideLayout ((int)BindingLayoutState.CONFIRMATION);
					ChangeLayout ((int)lastActiveState);
					break;
			}
		}
	}
	
	private void SetKeyboardSetLayout()
	{
		keyboardSetLayout = (KeyboardSetLayout)GetLayoutByID (0);
		
		// Event Listener
		keyboardSetLayout.OnKeyboardSetChange += KeyboardSetChange;
	}
	
	private void KeyboardSetChange(object s, System.EventArgs e)
	{
		// The sender is the new preset index, boxed as an int by
		// KeyboardSetLayout.SetKeyboardType; the movement layout is set to that same value.
		int event_val = (int)s;
		RefreshKeyboardBindingLayout ();
		movementBindingLayout.SetMovementType(event_val);
	}
	
	private void SetMovementBindingLayout()
	{
		movementBindingLayout = (KeyboardSetMovementLayout)GetLayoutByID (1);
	}
	
	private void SetGameBindingLayout()
	{
		gameBindingLayout = (KeyboardControlWithBindingLayout)GetLayoutByID (2);
		gameBindingLayout.Set(ControllerManager.GET_INGAME_KEYBOARD_CONFIG_LIST);
		
		// Event Listener
		List<string> ldTxtAr = new List<string>();
		ldTxtAr.Add("UI/UI_CONTROL_ATTACK");
		ldTxtAr.Add("UI/UI_CONTROL_ROLL");
		ldTxtAr.Add("UI/UI_CONTROL_INVENTORY");
		ldTxtAr.Add("UI/UI_CONTROL_JOURNAL");
		ldTxtAr.Add("UI/UI_CONTROL_WORLD_MAP");
		ldTxtAr.Add("UI/UI_CONTROL_WHISTLE");
		ldTxtAr.Add("UI/UI_CONTROL_SWITCH_TOOLS_L");
		ldTxtAr.Add("UI/UI_CONTROL_SWITCH_TOOLS_R");
		ldTxtAr.Add("Legend/CHANGE_TARGET");
		ldTxtAr.Add("Legend/CHANGE_QUEST");
		
		int idx = 0;
		for(int row= 0; row < gameBindingLayout.row;++row)
		{
			for(int col =0;col < gameBindingLayout.col;++col)
			{
				KeyboardBindingList bindingList = (KeyboardBindingList)gameBindingLayout.GetButtonByPosition(col, row);
		    	bindingList.OnButtonExecuted += OnListSelect;
				bindingList.SetText(FungsiJagat.GetLocalizeText(ldTxtAr[idx]));
				idx++;
			}
		}
	}
	
	private void SetUIBindingLayout()
	{
		UIBindingLayout = (KeyboardControlWithBindingLayout)GetLayoutByID (3);
		UIBindingLayout.Set(ControllerManager.GET_UI_KEYBOARD_CONFIG_LIST);
		
		// Event Listener
		KeyboardBindingList bindingList;
		List<string> ldTxtAr = new List<string>();
		ldTxtAr.Add("Legend/CONFIRM");
		ldTxtAr.Add("Legend/CANCEL");
		ldTxtAr.Add("Legend/ACTION_1");
		ldTxtAr.Add("Legend/CHANGE_PAGE_L");
		ldTxtAr.Add("Legend/CHANGE_PAGE_R");

		// Unlike the game grid, cells past the five labels keep their text, but every cell still
		// gets the OnListSelect listener.
		int idx = 0;
		for(int row= 0; row < UIBindingLayout.row; ++row)
		{
			for(int col =0;col< UIBindingLayout.col;++col)
			{
				bindingList = (KeyboardBindingList)UIBindingLayout.GetButtonByPosition(col, row);
		    	bindingList.OnButtonExecuted += OnListSelect;
				if(idx < ldTxtAr.Count)
				{
					bindingList.SetText(FungsiJagat.GetLocalizeText(ldTxtAr[idx]));
					idx++;
				}
			}
		}
	}
	
	/// <summary>
	/// Starts capturing a key for the pressed row. The row's id indexes the action list of the
	/// active grid, the previous state is remembered, and navigation stops until capture completes.
	/// </summary>
	private void OnListSelect(object s, System.EventArgs e)
	{
		selectedList = (KeyboardBindingList)s;
		int idx = selectedList.id;
		
		switch(bindingLayoutState)
		{
			case BindingLayoutState.INGAME:
				selectedAction = gameBindingLayout.GetPlayerActionByID(idx);
				break;
			case BindingLayoutState.UI:
				selectedAction = UIBindingLayout.GetPlayerActionByID(idx);
				break;
		}
		
		bindingInformation.SetActive(true);
		
		lastActiveState = bindingLayoutState;
		bindingLayoutState = BindingLayoutState.BINDING_ACTIVE;
		
		selectedList.BindingReady();
		selectedAction.ListenForBinding();
		bindingNavigate = false;
	}
	
	private void RefreshKeyboardBindingLayout()
	{
		// Redraws the movement choice and both grids from current controller data, and clears the
		// failure flag.
		movementBindingLayout.RefreshMovementType();
		gameBindingLayout.RefreshKeyBinding ();
		UIBindingLayout.RefreshKeyBinding ();
		
		isBindingFail = false;
	}
	
	private void OnKeyboardMovement(object s, System.EventArgs e)
	{
	    RefreshKeyboardBindingLayout();
	}
	
	/// <summary>
	/// State always returns to lastActiveState. Only when no failure is pending are the row reset,
	/// the selection cleared, the grids redrawn, the preset display switched to custom (type 2),
	/// and navigation and settingsChange turned on.
	/// </summary>
	private void OnBindingComplete (object s, System.EventArgs e)
	{
		bindingInformation.SetActive(false);
		
		bindingLayoutState = lastActiveState;
		
		if(isBindingFail == false)
		{
			if(selectedList != null)
				selectedList.ResetBindingList();
        
			selectedList = null;
			selectedAction = null;
			
			RefreshKeyboardBindingLayout ();
			
			keyboardSetLayout.ChangeToCustom();
			
			settingsChange = true;
			bindingNavigate = true;
		}
	}
	
	/// <summary>
	/// Stops the capture and shows an error on the row. After bindingFailDelay seconds, using a
	/// LeanTween value tween as a timer, it readies the row and listens again. A completion event
	/// during the delay leaves the row and selection untouched.
	/// </summary>
	private void OnBindingFail (object s, System.EventArgs e)
	{
		isBindingFail = true;
		
		selectedAction.StopListeningForBinding();
		selectedList.BindingError();
		
		LeanTween.value(0, 1, bindingFailDelay).setOnComplete(()=>
		{
			selectedList.BindingReady();
			selectedAction.ListenForBinding();
			isBindingFail = false;
			bindingLayoutState = lastActiveState;

		});
	}
	
	private void OnBindingCancel(object s, System.EventArgs e)
	{
		selectedList.ResetBindingList();
		
		selectedList = null;
		selectedAction = null;
		
		bindingNavigate = true;
		bindingInformation.SetActive(false);
	}

	public override void Navigate (int _x, int _y)
	{		
		bool layoutChangeActive = false;
		int bindingPosRow = 0;
		int bindingPosCol = 0;
		
		// Target layout used only when a vertical step leaves a grid.
		BindingLayoutState newLayout = BindingLayoutState.UI;
		
		switch(bindingLayoutState)
		{
			case BindingLayoutState.KEYBOARD:
			
				// Left/right steps the preset; KeyboardSetLayout then raises OnKeyboardSetChange,
				// which redraws the bindings.
				if(_x != 0){
					keyboardSetLayout.SetKeyboardType(_x);
					// SET SETTINGS CHANGE FLAG
					settingsChange = true;
					Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Button_Select);
				}

				if(_y == 1){
					ChangeLayout ((int)BindingLayoutState.MOVE);
				}
				else if(_y == -1){
					ChangeLayout ((int)BindingLayoutState.UI);
					
					bindingPosRow = UIBindingLayout.GetCurrentColumn;
					bindingPosCol = UIBindingLayout.row-1;
					UIBindingLayout.SetLayoutColumnAndRow (bindingPosRow, bindingPosCol);
				}
			
				break;
			case BindingLayoutState.MOVE:
				
				// A movement change marks the preset display as custom and redraws all bindings.
				if(_x != 0){
					movementBindingLayout.ChangeMovementType(_x);
					keyboardSetLayout.ChangeToCustom();
					settingsChange = true;
					Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Button_Select);
					
					RefreshKeyboardBindingLayout();
				}
				
				// Down enters the game grid at row 0, keeping its current column.
				if(_y == 1){
					ChangeLayout ((int)BindingLayoutState.INGAME);
					bindingPosRow = gameBindingLayout.GetCurrentColumn;
					bindingPosCol = 0;
					gameBindingLayout.SetLayoutColumnAndRow (bindingPosRow, bindingPosCol);
				}
				else if(_y == -1){
					ChangeLayout ((int)BindingLayoutState.KEYBOARD);
				}
				
				break;
			case BindingLayoutState.INGAME:
				
				// Moving above row 0 exits to MOVE; moving past the last row (for example from row
				// 4 of 5) enters the UI grid at row 0 in the same column. Otherwise the base class
				// moves the cursor within the grid.
				if(gameBindingLayout.GetCurrentRow + _y< 0)
				{
					layoutChangeActive = true;
					bindingPosCol = 0;
					newLayout = BindingLayoutState.MOVE;
				}
				if(gameBindingLayout.GetCurrentRow + _y> gameBindingLayout.row-1)
				{
					layoutChangeActive = true;
					bindingPosCol = 0;
					newLayout = BindingLayoutState.UI;
				}
				
				if(!layoutChangeActive)
				{
					base.Navigate (_x, _y);   
				}
				else
				{
					gameBindingLayout.HideCursor();
					bindingPosRow = gameBindingLayout.GetCurrentColumn;
					ChangeLayout((int)newLayout);
					
					if(newLayout == BindingLayoutState.UI)
					{
						UIBindingLayout.SetLayoutColumnAndRow (bindingPosRow, bindingPosCol);
					}
				}
				
				break;
			case BindingLayoutState.UI:
				
				// Up from row 0 goes to the last row of the game grid in the same column; down
				// past the last row wraps to KEYBOARD.
				if(UIBindingLayout.GetCurrentRow + _y< 0)
				{
					layoutChangeActive = true;
					bindingPosCol = gameBindingLayout.row-1;
					newLayout = BindingLayoutState.INGAME;
				}
				if(UIBindingLayout.GetCurrentRow + _y > UIBindingLayout.row-1)
				{
					layoutChangeActive = true;
					bindingPosCol = 0;
					newLayout = BindingLayoutState.KEYBOARD;
				}
				
				if(!layoutChangeActive)
				{
					base.Navigate (_x, _y);   
				}
				else if(layoutChangeActive){
					UIBindingLayout.HideCursor();
					bindingPosRow = UIBindingLayout.GetCurrentColumn;
					ChangeLayout((int)newLayout);
					
					if(newLayout == BindingLayoutState.INGAME)
					{
						gameBindingLayout.SetLayoutColumnAndRow (bindingPosRow, bindingPosCol);
					}
				}
				break;
		}
		
		// Every vertical step, including ones that switch layouts, advances the scroll cursor, so
		// bindingRow follows the position across all four layouts.
		if(_y != 0)
		{
			MoveListCursor(_y);
		}
	}
	
	/// <summary>
	/// Sets bindingLayoutState from the same int as the base layout switch and places the
	/// container: KEYBOARD snaps to the default position; MOVE goes to y 30 if y is above 0,
	/// otherwise to the default; UI moves y from exactly 60 to 90 and makes later scroll steps 30
	/// larger.
	/// </summary>
	protected override void ChangeLayout (int _id)
	{
		base.ChangeLayout (_id);
		bindingLayoutState = (BindingLayoutState)_id;
		containerOffset = 0;
		
		Vector3 tmp = keyboardBindingContainer.transform.localPosition;
			
		float currentYPosition = tmp.y;
		
		switch(bindingLayoutState)
		{
			case BindingLayoutState.KEYBOARD:
				Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Button_Select);
				keyboardSetLayout.arrowActive = true;
				keyboardBindingContainer.transform.localPosition = containerDefaultPosition;
				break;
			case BindingLayoutState.MOVE:
				Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Button_Select);
				movementBindingLayout.arrowActive = true;
			
				if(currentYPosition > 0f)
				{
					tmp.y = 30;
					keyboardBindingContainer.transform.localPosition = tmp;
				}else
					keyboardBindingContainer.transform.localPosition = containerDefaultPosition;
				
				break;
			case BindingLayoutState.INGAME:
				containerOffset = 0;
				break;
			case BindingLayoutState.UI:
				containerOffset = 30;
				
				if(currentYPosition == 60f)
				{
					tmp.y = 90;
					keyboardBindingContainer.transform.localPosition = tmp;
				}
				break;
		}
	}
	
	/// <summary>
	/// Moves bindingRow with wraparound over totalList rows. Row 0 and the last row snap the
	/// container to its default and max positions. A step outside the window slides the window by
	/// one and moves the container by gap_between_slot per row plus containerOffset. Example: at
	/// row 5 with window 0–5, down gives row 6, the window becomes 1–6, and y rises by 30, or by 60
	/// in the UI layout.
	/// </summary>
	protected virtual void MoveListCursor(int _moveAmount)
    {
		if(_moveAmount == 0)
			return;
		
        int newListOffset = 0;
        bindingRow += _moveAmount;

        if (bindingRow >= totalList){
            bindingRow = 0;
        }
        else if (bindingRow < 0){
            bindingRow = totalList - 1;
        }

        newListOffset = bindingRow - currentActiveListID;
        currentActiveListID = bindingRow;
		listLayoutMovementVector.y = (gap_between_slot * newListOffset) + containerOffset;

		if(currentActiveListID == 0)
		{
			minListOffset = 0;
			maxListOffset = listOffset;
			keyboardBindingContainer.transform.localPosition = containerDefaultPosition;
		}
		else if(currentActiveListID >= totalList-1)
		{
			maxListOffset = totalList-1;
			minListOffset = maxListOffset - listOffset;
			keyboardBindingContainer.transform.localPosition = containerMaxPosition;
		}
		else if(currentActiveListID < minListOffset || currentActiveListID > maxListOffset)
		{
			maxListOffset += _moveAmount;
			minListOffset = maxListOffset - listOffset;
	        keyboardBindingContainer.transform.localPosition += listLayoutMovementVector;
		}
    }
}

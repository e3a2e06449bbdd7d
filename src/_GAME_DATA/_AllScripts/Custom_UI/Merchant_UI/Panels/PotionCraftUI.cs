/*
 * Drives the cauldron brewing screen as a state machine over six layouts: potion journal
 * selection, the material inventory, the puzzle board, the recipe list, and two confirmation
 * dialogs. The state enum doubles as the layout ID, and the ChangeLayout override keeps the two in
 * sync. Every button press is routed by the current state, and for the recipe and puzzle states
 * also by the sub-state those layouts report. A typical brew goes from journal pick, to material
 * chosen, to piece placed, and back to the inventory until the craft is confirmed. itemUsedList
 * records each material in order so it can be undone last-first or saved as a recipe.
 */
using System;
using System.Collections.Generic;
using Cynobex.SpritedowAnimator;
using UnityEngine;
using UnityEngine.UI;

public class PotionCraftUI : ChemistCustomUI{
    /// <summary>
    /// Member order is load-bearing: each value is cast to int and passed to
    /// GetLayoutByID/ShowLayout/ChangeLayout, so POTION_SELECT=0 through
    /// NOT_ENOUGH_MATERIAL_WARNING=5 must match the base class's layout IDs.
    /// </summary>
    private enum PotionCraftUIState{
        POTION_SELECT,
        INVENTORY_BY_CATEGORY,
        POTION_CRAFT_PUZZLE,
        POTION_RECIPE,
        OVERWRITE_RECIPE_CONFIRMATION,
        NOT_ENOUGH_MATERIAL_WARNING,
        NONE
    }
    
    /// <summary>
    /// Only ever written by the ChangeLayout override, so it always names the layout last made
    /// active.
    /// </summary>
    private PotionCraftUIState potionCraftUIState;

    private InventoryByCategoryLayout inventoryByCategoryLayout;
    private PotionSelectLayout potionSelectLayout;
     private PotionCraftPuzzleLayout potionCraftPuzzleLayout;
    private PotionRecipe potionRecipe;

    private ChemistButtonLayoutData overwriteRecipeConfirmation;
    private ChemistButtonLayoutData notEnoughMaterialConfirmation;

    /// <summary>
    /// Slot the last material was taken from; ReturnToInventory puts the cursor back on it after
    /// the piece is placed.
    /// </summary>
    private PotionCraftInventorySlot selectedMaterialSlot;
    /// <summary>
    /// Materials added to the cauldron in placement order; undo pops the last entry, and saving a
    /// recipe stores the whole list and then clears it.
    /// </summary>
    private List<ItemEnum.ItemID> itemUsedList;

    /// <summary>
    /// Page flip played when the hovered journal row index increases.
    /// </summary>
    [SerializeField]
    SpriteAnimator journalPageAnimLTR;

    /// <summary>
    /// Page flip played when the hovered row index decreases; its frame events drive
    /// ShowFlippingPageContent.
    /// </summary>
    [SerializeField]
    SpriteAnimator journalPageAnimRTL;

    private PotionEnum.PotionID selectedPotionID;

    /// <summary>
    /// True when the potion was entered through its recipe page rather than freely brewed; it
    /// decides whether itemUsedList is cleared after crafting.
    /// </summary>
    private bool useRecipe;

    [SerializeField]
    private RawImage journalPageRawImg;

    /// <summary>
    /// The layouts must be cast and wired before the confirmations are fetched and hidden. Every
    /// event of frames 1 to 5 goes to one handler that branches on the current frame.
    /// </summary>
    public override void InitChemistCustomUI(){
        base.InitChemistCustomUI();

        SetInventoryLayout();
        SetPotionSelectLayout();
        SetPotionCraftPuzzleLayout();
        SetPotionRecipe();

        overwriteRecipeConfirmation = GetLayoutByID((int)PotionCraftUIState.OVERWRITE_RECIPE_CONFIRMATION);
        overwriteRecipeConfirmation.Hide();

        notEnoughMaterialConfirmation = GetLayoutByID((int)PotionCraftUIState.NOT_ENOUGH_MATERIAL_WARNING);
        notEnoughMaterialConfirmation.Hide();

        journalPageAnimRTL.AddCustomEvent(1).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(2).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(3).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(4).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(5).AddListener(ShowFlippingPageContent);

        // Three keyframes of rotation and position that ShowFlippingPageContent steps the next
        // page through as the flip advances.
        flipPageRotation_1 = new Vector3(10f, -45f, -10f);
        flipPageRotation_2 = new Vector3(9.5f, -10f, -2f);
        flipPageRotation_3 = new Vector3(0f, 0f, 0f);

        flipPagePosition_1 = new Vector3(60f, 40f, -21f);
        flipPagePosition_2 = new Vector3(3f, 15f, -21f);
        flipPagePosition_3 = new Vector3(0f, 0f, -21f);
    }

    /// <summary>
    /// Input is switched off here and only switched back on by the 0.1 s tween in SHOW_UI, so
    /// nothing reacts during the open transition.
    /// </summary>
    public override void Call(bool _pause = true){
        base.Call(true);
        ControllerManager.CONTROL_ACTIVE = false;

        //Hide all layout by default
        HideLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);

        // Resets the journal cursor to row 0 and the info pages to entry 0 before the select
        // layout is shown.
        RefreshSelectPotionLayout();
        potionCraftPuzzleLayout.RefreshCauldron();
        ShowLayout((int)PotionCraftUIState.POTION_SELECT);
        ChangeLayout((int)PotionCraftUIState.POTION_SELECT);
    }

    protected override void SHOW_UI(){
        base.SHOW_UI();

        LeanTween.value(0f,1f,0.1f).setOnComplete(()=>{
            UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.CAULDRON);
            ControllerManager.CONTROL_ACTIVE = true;
        });
    }

    /// <summary>
    /// Reverses the slide done in SelectPotion: it moves the journal from y −500 back to 0 over
    /// 0.15 s. Only after that does it re-run the quest listing and make POTION_SELECT active, with
    /// input disabled in between.
    /// </summary>
    private void BackToPotionSelect(){
        DisableControl();

        LeanTween.moveLocalY(potionSelectLayout.gameObject,0f,0.15f).setOnComplete(()=>{
            EnableControl();
            potionSelectLayout.UpdatePotionForQuest();
            ShowLayout((int)PotionCraftUIState.POTION_SELECT); //Back to potion select layout
            ChangeLayout((int)PotionCraftUIState.POTION_SELECT);
        });
    }


    //Navigate the UI based on current layout and page on player input, called at the button input
    public override void Navigate(int _x, int _y){
        switch(potionCraftUIState){
            default:
            break;
            case PotionCraftUIState.POTION_RECIPE:
            
            // In the recipe selection sub-states the cursor moves normally. While setting
            // quantity, only the horizontal axis is used, passed to SetPotionQty, and vertical
            // input is ignored.
            if(potionRecipe.GetRecipeLayoutState == PotionCraftEnum.PotionRecipeLayoutState.SELECT_RECIPE || potionRecipe.GetRecipeLayoutState == PotionCraftEnum.PotionRecipeLayoutState.SELECT_OVERWRITE_RECIPE){
                base.Navigate(_x,_y);
                return;
            }
            else if(potionRecipe.GetRecipeLayoutState == PotionCraftEnum.PotionRecipeLayoutState.SET_POTION_QUANTITY){
                potionRecipe.SetPotionQty(_x);
            }

            break;

            case PotionCraftUIState.POTION_SELECT:
            case PotionCraftUIState.INVENTORY_BY_CATEGORY: 
            case PotionCraftUIState.POTION_CRAFT_PUZZLE:
                base.Navigate(_x,_y);
            break;
        }
    }

    public override void OnXButtonPress(){
        switch(potionCraftUIState){
            default:
            break;
            case PotionCraftUIState.POTION_SELECT:
            case PotionCraftUIState.INVENTORY_BY_CATEGORY:
                base.OnXButtonPress();
            break;
            
            case PotionCraftUIState.POTION_CRAFT_PUZZLE:
                PotionPuzzleXButtonPress();
            break;

            case PotionCraftUIState.POTION_RECIPE:
                PotionRecipeXButtonPress();
            break;

            //recipe confirmation
            case PotionCraftUIState.OVERWRITE_RECIPE_CONFIRMATION:
                HideLayout((int)PotionCraftUIState.OVERWRITE_RECIPE_CONFIRMATION);
                ChangeLayout((int)PotionCraftUIState.POTION_RECIPE);

                ShowLayout((int)PotionCraftUIState.POTION_RECIPE);
                PotionData _potionData = PotionDataManager.GET_POTION_DATA_2(selectedPotionID);
                potionRecipe.OverwriteRecipe(_potionData);
            break;

            case PotionCraftUIState.NOT_ENOUGH_MATERIAL_WARNING:
                HideLayout((int)PotionCraftUIState.NOT_ENOUGH_MATERIAL_WARNING);
                ChangeLayout((int)PotionCraftUIState.POTION_RECIPE);
            break;
        }
    }

    public override void OnCircleButtonPress(){
        switch(potionCraftUIState){
            default:
            break;
            case PotionCraftUIState.POTION_SELECT:
                base.OnCircleButtonPress();
            break;

            // Back in the inventory acts as undo: it removes the last placed material. Only once
            // the cauldron is empty does it leave for the journal.
            case PotionCraftUIState.INVENTORY_BY_CATEGORY:
                //Already empty, close the potion craft UI
                if(potionCraftPuzzleLayout.isCauldronEmpty){
                    HideLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);
                    BackToPotionSelect();
                }
                else{
                    ReturnMaterial();
                }

            break;

            case PotionCraftUIState.POTION_CRAFT_PUZZLE:
                PotionPuzzleCircleButtonPress();
            break;

            case PotionCraftUIState.POTION_RECIPE:
                PotionRecipeCircleButtonPress();
            break;

            // Declining the overwrite just returns to the recipe layout without touching stored
            // recipes.
            case PotionCraftUIState.OVERWRITE_RECIPE_CONFIRMATION:
                HideLayout((int)PotionCraftUIState.OVERWRITE_RECIPE_CONFIRMATION);
                ChangeLayout((int)PotionCraftUIState.POTION_RECIPE);
                ShowLayout((int)PotionCraftUIState.POTION_RECIPE);
            break;
        }
    }


    //Auto save the item to journal if recipe not used
    public override void OnSquareButtonPress(){
        switch(potionCraftUIState){
            default:
            return;
            
            case PotionCraftUIState.POTION_SELECT:
            base.OnSquareButtonPress();
            return;

            case PotionCraftUIState.POTION_CRAFT_PUZZLE:
            PotionPuzzleSquareButtonPress();
            return;
        }
    }

    //Flip page
    public override void ChangeUIPage(int _pageDir){
        // Page turning only changes the material category, and only while the inventory is active;
        // it is ignored in every other state.
        if(potionCraftUIState == PotionCraftUIState.INVENTORY_BY_CATEGORY){
            inventoryByCategoryLayout.ChangeCategory(_pageDir);
        }
    }


    //INVENTORY LAYOUT
    public void SetInventoryLayout(){
        inventoryByCategoryLayout = (InventoryByCategoryLayout)GetLayoutByID((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);

        ChemistCustomButton[,] _invPool = inventoryByCategoryLayout.GetButtonPool;
        _invPool = inventoryByCategoryLayout.GetButtonPool;

        for(int i=0; i< _invPool.GetLength(0);i++){
            for(int j=0; j<_invPool.GetLength(1);j++){
               ((InventorySlot)_invPool[i,j]).OnButtonExecuted = UseMaterial;
            }
        }

        itemUsedList = new List<ItemEnum.ItemID>();
        inventoryByCategoryLayout.OnItemPropsChange = OnItemPropsChange;
    }

    //Change the controller active state if viewing material info
    void OnItemPropsChange(object s, EventArgs e){
        bool _state = (bool)s;
        _canNavigate = !_state;
    }

    /// <summary>
    /// Runs when a slot is picked. It rejects a full cauldron with the error sound, and silently
    /// rejects a null, EMPTY, locked or zero-quantity item. Otherwise it takes one unit, records
    /// it, and hands the piece to the puzzle board.
    /// </summary>
    void UseMaterial(object sender, EventArgs e){
        if(potionCraftPuzzleLayout.isCauldronFull){
            Chemist_SFX.PLAY_SFX_UI(errorSFX);
            return;
        }

        PotionCraftInventorySlot _slot = (PotionCraftInventorySlot)sender;
        ItemData _selectedItem = _slot.GetItemData;

        if(_selectedItem==null){
            return;
        }

        if(_selectedItem.itemID == ItemEnum.ItemID.EMPTY){
            return;
        }

        //if the item is locked
        if(ItemDataManager.GET_ITEM_LOCK_STATE(_selectedItem.itemID)){
            return;
        }

        //If qty > 0 use it
        if(_selectedItem.itemQty > 0){
            // The quantity drops here, before placement; ReturnMaterial and ReturnLastMaterial
            // give the unit back if the piece is undone.
            _selectedItem.itemQty--;
            _slot.OnCursorLeave();
            selectedMaterialSlot = _slot;
        }
        else{
            return;
        }

        inventoryByCategoryLayout.HideCursor();

        //Update the slot button
        _slot.RefreshButton();

        itemUsedList.Add(_selectedItem.itemID);
        potionCraftPuzzleLayout.SetMaterialPiece(_selectedItem.itemID);

        // Switches to the puzzle state, flags the layout change and forces the button position to
        // column 0, row 0.
        ChangeLayout((int)PotionCraftUIState.POTION_CRAFT_PUZZLE); //bypass craft complete
        onLayoutChange = true;
        forceButtonRow = 0;
        forceButtonCol = 0;
    }


    //JOURNAL LAYOUT
    private void SetPotionSelectLayout(){
        potionSelectLayout = (PotionSelectLayout)GetLayoutByID((int)PotionCraftUIState.POTION_SELECT);
        potionSelectLayout.SetJournalLayout();
        potionSelectLayout.RefreshJournalLayout();

        for(int i=0; i<potionSelectLayout.row; i++){
            JournalListButton _potionSelectButton = (JournalListButton)potionSelectLayout.GetButtonByPosition(0,i);
            _potionSelectButton.listID = i;
            _potionSelectButton.AssignButtonListPosition();
            _potionSelectButton.OnButtonExecuted = SelectPotion;
            _potionSelectButton.OnButtonExecuted2 = GoToRecipe;
            _potionSelectButton.OnButtonHovered = ShowPotionInfo;
        }

        //set for tracking last used button
        activePage = (PotionJournalInfo)potionSelectLayout.GetJournalInfo;
        nextPage = (PotionJournalInfo)potionSelectLayout.GetJournalInfo2;
        activePage.Init();
        nextPage.Init();
    }

    private void RefreshSelectPotionLayout(){
        potionSelectLayout.RefreshJournalLayout();

        for(int i=0; i < potionSelectLayout.row; i++){
            JournalListButton _potionSelectButton = (JournalListButton)potionSelectLayout.GetButtonByPosition(0,i);
            _potionSelectButton.OnButtonExecuted = SelectPotion;
            _potionSelectButton.OnButtonExecuted2 = GoToRecipe;
            _potionSelectButton.OnButtonHovered = ShowPotionInfo;
        }

        potionSelectLayout.SetLayoutColumnAndRow(0,0);
        potionSelectLayout.buttonCursor.SetCursorTarget(potionSelectLayout.GetCurrentActiveButton);

        activePage.Set(0,false);
        nextPage.Set(0,false);
    }

    /// <summary>
    /// A locked potion does nothing. Otherwise the puzzle board and forbidden materials are set for
    /// the chosen potion, and the journal slides down to y −500 over 0.15 s before the inventory
    /// opens on category 0. A separate 0.5 s timer re-enables input and shows the brewing tutorial,
    /// so input stays off through the whole transition.
    /// </summary>
    private void SelectPotion(object sender, EventArgs e){
        JournalListButton _button = (JournalListButton)sender;
        PotionSO _potionData = activePage.GetPotionData(_button.listID);
        
        //Return if potion is locked
        if(PotionDataManager.GET_POTION_LOCK_STATE(_potionData.GetPotionID)){
            return;
        }

        useRecipe = false;

        selectedPotionID = _potionData.GetPotionID;
        potionCraftPuzzleLayout.SetPuzzleBoard(selectedPotionID);
        inventoryByCategoryLayout.forbidPropsList = _potionData.forbidPropsList;

        DisableControl();
        HideLayout((int)PotionCraftUIState.POTION_SELECT);
        LeanTween.moveLocalY(potionSelectLayout.gameObject,-500f,0.15f).setOnComplete(()=>{
            inventoryByCategoryLayout.ChangeCategory(0);
            inventoryByCategoryLayout.RefreshLayout();
            ShowLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);
            ChangeLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);
        });

        LeanTween.value(0f,1f, 0.5f).setOnComplete(()=>{
            EnableControl();
            inventoryByCategoryLayout.ChangeCategory(0);

            UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.BREWING);
        });
    }

    //see recipe
    private void GoToRecipe(object sender, EventArgs e){
        JournalListButton _button = (JournalListButton)sender;
        PotionSO _potionSO = (PotionSO)activePage.GetPotionData(_button.listID);

        if(_potionSO.isKeyItem){
            return;
        }

        //Return if potion is locked
        if(PotionDataManager.GET_POTION_LOCK_STATE(_potionSO.GetPotionID)){
            return;
        }
        
        selectedPotionID = _potionSO.GetPotionID;
        
        useRecipe = true;

        HideLayout((int)PotionCraftUIState.POTION_SELECT);
        HideLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);

        ChangeLayout((int)PotionCraftUIState.POTION_RECIPE);
        ShowLayout((int)PotionCraftUIState.POTION_RECIPE);

        potionCraftPuzzleLayout.SetOnRecipeUse(selectedPotionID);
        potionRecipe.HidePotionQty();
        PotionData _potionData = PotionDataManager.GET_POTION_DATA_2(selectedPotionID);
        potionRecipe.RefreshRecipeList(_potionData);
    }

    /// <summary>
    /// Row index of the previous hover, compared with the new one to choose the flip direction; it
    /// starts at 0.
    /// </summary>
    int lastActiveListID;

    [SerializeField]
    AudioEnum.SFXID errorSFX;

    /// <summary>
    /// Indices at or past the row count become −1. A higher index than before flips with LTR and
    /// writes activePage at once. A lower index plays RTL and writes nextPage, and activePage
    /// catches up on frame 5. Example: moving from row 3 to row 1 plays RTL, nextPage shows entry
    /// 1, and frame 5 then sets activePage to 1. An equal index plays nothing.
    /// </summary>
    private void ShowPotionInfo(object sender, EventArgs e){
        JournalListButton _button = (JournalListButton)sender;
        int _listID = _button.listID;

        if(_listID >= currentActiveLayout.row){
            _listID = -1;
        }

        journalPageRawImg.gameObject.SetActive(false);

        if(lastActiveListID < _listID){
            //flip to left
            journalPageAnimLTR.Play(true,false,LoopType.repeat);
            activePage.Set(_listID, false);
        }
        else if(lastActiveListID > _listID){
            //flip to right
            
            if(journalPageAnimRTL.IsPlaying){
                //just update front cover if the animation is running
                activePage.Set(_listID, false);
            }
            journalPageAnimRTL.Play(true,false,LoopType.repeat);
            nextPage.Set(_listID, false);
        }
            
        PotionSO _potionSO = activePage.GetPotionData(_listID);
        if(_potionSO != null){
            // Keeps the layout's key-item flag matched to the hovered entry.
            potionSelectLayout.isKeyItem = _potionSO.isKeyItem;
        }
        
        lastActiveListID = _listID;
    }

     private void PotionSelectXButtonPress(){
     }

     private void PotionSelectCircleButtonPress(){
     }

    //RECIPE FUNCTION
    private void SetPotionRecipe(){
        potionRecipe = (PotionRecipe)GetLayoutByID((int)PotionCraftUIState.POTION_RECIPE);
        for (int i=0; i<potionRecipe.row; i++){
            PotionRecipeTest _recipeButton = (PotionRecipeTest)potionRecipe.GetButtonByPosition(0,i);
            _recipeButton.SetButtonID(i);
            _recipeButton.OnButtonExecuted = UseRecipe;
        }

        potionRecipe.Hide();
    }

    //Select recipe then add to current puzzle
    private void UseRecipe(object s, EventArgs e){
        PotionRecipeTest _button = (PotionRecipeTest)s;
        switch(potionRecipe.GetRecipeLayoutState){
            case PotionCraftEnum.PotionRecipeLayoutState.SELECT_RECIPE:
                if(!_button.gotRecipe){
                    return;
                }

                potionRecipe.SetActiveRecipe(_button.id);
                potionRecipe.ShowPotionQty();
            return;
            case PotionCraftEnum.PotionRecipeLayoutState.SELECT_OVERWRITE_RECIPE:
                PotionData _potionData = PotionDataManager.GET_POTION_DATA_2(selectedPotionID);
                _potionData.RemoveRecipe(_button.id);
                _potionData.AddRecipe(itemUsedList);
                itemUsedList.Clear();

                HideLayout((int)PotionCraftUIState.POTION_RECIPE);
                HideLayout((int)PotionCraftUIState.OVERWRITE_RECIPE_CONFIRMATION);

                potionCraftPuzzleLayout.GetPotion();
            return;
        }
    }

    /// <summary>
    /// Confirming a quantity checks ingredients first. If they are short, it opens the warning
    /// without consuming anything. Otherwise it consumes them and crafts that many potions, moving
    /// to the puzzle state while the recipe layout hides.
    /// </summary>
    private void PotionRecipeXButtonPress(){
        switch(potionRecipe.GetRecipeLayoutState){
            default:
            return;
            case PotionCraftEnum.PotionRecipeLayoutState.SELECT_RECIPE:
            case PotionCraftEnum.PotionRecipeLayoutState.SELECT_OVERWRITE_RECIPE:
                base.OnXButtonPress();
            return;
            case PotionCraftEnum.PotionRecipeLayoutState.SET_POTION_QUANTITY:
                if(potionRecipe.notEnoughIngredients){
                    ChangeLayout((int)PotionCraftUIState.NOT_ENOUGH_MATERIAL_WARNING);
                    ShowLayout((int)PotionCraftUIState.NOT_ENOUGH_MATERIAL_WARNING);
                    break;
                }

                potionRecipe.UseIngredients();
                potionCraftPuzzleLayout.CraftPotionWithRecipe(potionRecipe.GetPotionQty);
                ChangeLayout((int)PotionCraftUIState.POTION_CRAFT_PUZZLE); //bypass CRAFT COMPLETE
                HideLayout((int)PotionCraftUIState.POTION_RECIPE);
            break;

            case PotionCraftEnum.PotionRecipeLayoutState.RECIPE_OVERWRITE_CONFIRMATION:
                
            break;
        }
    }

    /// <summary>
    /// Back from the recipe list returns to the journal. From the quantity panel it only closes the
    /// panel. From overwrite selection it returns to the finished puzzle with itemUsedList
    /// untouched, so Square can be tried again.
    /// </summary>
    private void PotionRecipeCircleButtonPress(){
        PotionCraftEnum.PotionRecipeLayoutState _state = potionRecipe.GetRecipeLayoutState;
        switch(_state){
            default:
            return;
            case PotionCraftEnum.PotionRecipeLayoutState.SELECT_RECIPE:

                //back to journal
                HideLayout((int)PotionCraftUIState.POTION_RECIPE);

                BackToPotionSelect();
            return;

            case PotionCraftEnum.PotionRecipeLayoutState.SET_POTION_QUANTITY:
                potionRecipe.HidePotionQty();
            return;

            case PotionCraftEnum.PotionRecipeLayoutState.SELECT_OVERWRITE_RECIPE:
                int _layout = (int)PotionCraftUIState.POTION_RECIPE;
                HideLayout(_layout);
                ChangeLayout((int)PotionCraftUIState.POTION_CRAFT_PUZZLE); //bypass craft complete
            break;

            case PotionCraftEnum.PotionRecipeLayoutState.RECIPE_OVERWRITE_CONFIRMATION:
            break;
        }
    }


    //POTION PUZZLE
    private void SetPotionCraftPuzzleLayout(){
        potionCraftPuzzleLayout = (PotionCraftPuzzleLayout)GetLayoutByID((int)PotionCraftUIState.POTION_CRAFT_PUZZLE);
        potionCraftPuzzleLayout.OnPiecePlaceComplete = ReturnToInventory;
        potionCraftPuzzleLayout.OnPotionReceive = BackToPrevious;
    }

    private void ReturnToInventory(object s, EventArgs e){
        //back to inventory layout
        ChangeLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);

        //reselect the material that just used
        inventoryByCategoryLayout.ShowCursor();
        selectedMaterialSlot.OnCursorIn(true);
    }

    //Used when potion crafted and selected return
    private void BackToPrevious(object s, EventArgs e){
        DisableControl();

        //Back to potion select UI and make sure the cursor is in last active potion list
        RefreshSelectPotionLayout();

        //Back to potion select layout
        ShowLayout((int)PotionCraftUIState.POTION_SELECT);
        ChangeLayout((int)PotionCraftUIState.POTION_SELECT);

        //Make sure the potion info page back to active and close the show condition
        activePage.Set(0,false);
        nextPage.Set(0,false);
        
        HideLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);

        LeanTween.moveLocalY(potionSelectLayout.gameObject,0f,0.15f).setOnComplete(()=>{
            EnableControl();
        });
    }

    /// <summary>
    /// Undoes a placed material. It pops the last itemUsedList entry, refunds a clone of that item
    /// unless its ID is EMPTY, and removes the last piece from the board, so the list order must
    /// match placement order. An empty list returns without changes.
    /// </summary>
    public void ReturnMaterial(){
        ItemData _itemData = new ItemData();

        int _lastIndex = itemUsedList.Count-1;
        if(_lastIndex < 0){
            return;
        }

        _itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(itemUsedList[_lastIndex]));
        itemUsedList.RemoveAt(_lastIndex);

        if(_itemData.itemID != ItemEnum.ItemID.EMPTY){
            inventoryByCategoryLayout.ReturnItem(_itemData);
        }

        inventoryByCategoryLayout.UpdateMaterialInfo(null);
        
        potionCraftPuzzleLayout.RemoveLastAddedPiece();
    }

    /// <summary>
    /// Undoes the piece still held during puzzle mode. The same unit taken in UseMaterial is
    /// refunded, and the state is forced back to the inventory.
    /// </summary>
    public void ReturnLastMaterial(){
        ItemData _itemData = new ItemData();
        
        int _lastIndex = itemUsedList.Count-1;
        _itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(itemUsedList[_lastIndex]));
        itemUsedList.RemoveAt(_lastIndex);

        inventoryByCategoryLayout.ReturnItem(_itemData);
        inventoryByCategoryLayout.UpdateMaterialInfo(null);
        
        potionCraftPuzzleLayout.RemovePieceOnHand();

        //Just in case the player opened recipe layout this prevent the inventory layout getting replaced
        ChangeLayout((int)PotionCraftUIState.INVENTORY_BY_CATEGORY);
    }

    /// <summary>
    /// X follows the board's sub-state: it places a piece in puzzle mode, confirms the craft, skips
    /// the cauldron animation, or collects the finished potion. Collecting counts toward the brew
    /// achievement, and clears itemUsedList only for free brewing.
    /// </summary>
    private void PotionPuzzleXButtonPress(){
        switch(potionCraftPuzzleLayout.GetPuzzleState){
            default:
            return;
            case PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE:
                base.OnXButtonPress();
            break;
            case PotionCraftEnum.PotionPuzzleState.ON_CRAFTING_CONFIRMATION:
                potionCraftPuzzleLayout.CraftPotion();
            break;
            case PotionCraftEnum.PotionPuzzleState.ON_CAULDRON_ACTIVE:
                potionCraftPuzzleLayout.SkipCauldronAnim();
            break;
            case PotionCraftEnum.PotionPuzzleState.ON_CRAFTING_COMPLETE:
                PotionData _potionData = PotionDataManager.GET_POTION_DATA_2(selectedPotionID);
                potionCraftPuzzleLayout.GetPotion();

                if(!useRecipe){
                    itemUsedList.Clear();
                }

                AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.BREW_POTION, 1);
            break;
        }
    }

    /// <summary>
    /// Back during puzzle mode drops the held piece. At the craft confirmation it removes the last
    /// placed material and cancels the craft.
    /// </summary>
    private void PotionPuzzleCircleButtonPress(){
        PotionCraftEnum.PotionPuzzleState _state =  potionCraftPuzzleLayout.GetPuzzleState;
        switch(_state){
            default:
            return;
            case PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE:
                ReturnLastMaterial();
            break;

            case PotionCraftEnum.PotionPuzzleState.ON_CRAFTING_CONFIRMATION:
                ReturnMaterial();
                potionCraftPuzzleLayout.CancelCraft();
            break;
        }
    }

    /// <summary>
    /// Saves a freely brewed potion's materials as a recipe. It needs the completed state, a
    /// non-key-item potion, no recipe in use, and craftCount + 1 of at least 5. Example: a
    /// craftCount of 4 gives 5 and proceeds, while 3 gives 4 and returns. With a vacant slot the
    /// recipe is saved at once; otherwise the overwrite list opens after 0.2 s with input disabled
    /// until then.
    /// </summary>
    private void PotionPuzzleSquareButtonPress(){
         PotionCraftEnum.PotionPuzzleState _state =  potionCraftPuzzleLayout.GetPuzzleState;
         if(_state != PotionCraftEnum.PotionPuzzleState.ON_CRAFTING_COMPLETE){
             return;
         }

         //Already key item or using recipe
         if(PotionDataManager.IS_KEY_ITEM(selectedPotionID) || potionCraftPuzzleLayout.usingRecipe){
             return;
         }


         PotionData _potionData = PotionDataManager.GET_POTION_DATA_2(selectedPotionID);
         if(_potionData.craftCount + 1 < 5){
             return;
         }

         //Add directly if there is still vacant list
         if(_potionData.haveVacantList){
             potionCraftPuzzleLayout.GetPotion();
             AddToRecipe();
        }
        //Show overwrite if no vacant list
        else{
            DisableControl();

            LeanTween.value(0f,1f, 0.2f).setOnComplete(()=>{
                ChangeLayout((int)PotionCraftUIState.POTION_RECIPE);
                ShowLayout((int)PotionCraftUIState.POTION_RECIPE);
            
                PotionData _potionData_ = PotionDataManager.GET_POTION_DATA_2(selectedPotionID);
                potionRecipe.OverwriteRecipe(_potionData_);

                EnableControl();
            });
        }

    }

    /// <summary>
    /// Every state change goes through here, so the base layout switch and potionCraftUIState can
    /// never disagree; the ID must be a PotionCraftUIState value.
    /// </summary>
    protected override void ChangeLayout(int _layoutID){
        base.ChangeLayout(_layoutID);

        potionCraftUIState = (PotionCraftUIState)(_layoutID);
    }
    
    private void AddToRecipe(){
        PotionData _potionData = PotionDataManager.GET_POTION_DATA_2(selectedPotionID);
        _potionData.AddRecipe(itemUsedList);
        itemUsedList.Clear();
    }


    private Vector3 flipPageRotation_1, flipPageRotation_2, flipPageRotation_3;
    private Vector3 flipPagePosition_1, flipPagePosition_2, flipPagePosition_3;
    PotionJournalInfo activePage, nextPage;
    /// <summary>
    /// Same keyframe steps as ShowFlippingPageContent, selected by the animation frame's event
    /// string instead of the frame number.
    /// </summary>
    private void SetFlippingPage(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum){
        journalPageRawImg.gameObject.SetActive(true);

        Transform _parent = journalPageRawImg.transform.parent;
        Color _color = StaticParameter.DEFAULT_COLOR;
        string _eventInfo = clip.GetFrame(frameNum).eventInfo;

        if(_eventInfo == "SHOW_PAGE_CONTENT_1"){
            _parent.transform.localPosition = flipPagePosition_1;

            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_1);
            nextPage.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
            _color.a = 0.5f;
        }
        else if(_eventInfo == "SHOW_PAGE_CONTENT_2"){
            _parent.transform.localPosition = flipPagePosition_2;

            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_2);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            _color.a = 0.7f;
        }
        else if(_eventInfo == "SHOW_PAGE_CONTENT_3"){
            _parent.transform.localPosition = flipPagePosition_3;

            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_3);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            _color.a = 1f;
        }
        else if(_eventInfo == "SHOW_PAGE_CONTENT_4"){
            journalPageRawImg.gameObject.SetActive(false);
            activePage.Set(lastActiveListID, false); //Update the front page provide info
        }

        journalPageRawImg.color = _color;
    }

    /// <summary>
    /// Runs on RTL frame events. Frames 2 to 4 step nextPage through the three position and
    /// rotation keyframes with alpha 0.5, 0.7 and 1, and frame 2 also scales it to 1.1. Frame 5
    /// hides the overlay and copies lastActiveListID to the front page. Any other frame only shows
    /// the overlay at the default colour.
    /// </summary>
    private void ShowFlippingPageContent(BaseAnimator arg0){
        journalPageRawImg.gameObject.SetActive(true);

        Transform _parent = journalPageRawImg.transform.parent;
        Color _color = StaticParameter.DEFAULT_COLOR;
        int _frameNum = arg0.CurrentFrame;

        var _eventInfo = _frameNum;


        if(_eventInfo == 2){
            _parent.transform.localPosition = flipPagePosition_1;

            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_1);
            nextPage.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
            _color.a = 0.5f;
        }
        else if(_eventInfo == 3){
            _parent.transform.localPosition = flipPagePosition_2;

            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_2);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            _color.a = 0.7f;
        }
        else if(_eventInfo == 4){
            _parent.transform.localPosition = flipPagePosition_3;

            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_3);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            _color.a = 1f;
        }
        else if(_eventInfo == 5){
            journalPageRawImg.gameObject.SetActive(false);
            activePage.Set(lastActiveListID, false); //Update the front page provide info
        }

        journalPageRawImg.color = _color;
    }
}

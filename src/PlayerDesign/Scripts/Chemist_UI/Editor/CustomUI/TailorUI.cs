/*
 * Runs the tailor screen, where the player recolours and restyles their character. Layouts are
 * addressed by CharacterCreationState ordinals: 0 is the part menu, 1 to 6 are the skin, hair
 * style, hair, eyes, cloth and cape pickers, and 7 is the not-enough-money notice. Hovering a
 * button previews it on characterCreationSprite, and selecting commits it to the current fields
 * and PlayerData, with locked colors costing 500 gold. The overridden ChangeLayout keeps
 * characterCreationState in step with the shown layout, and every button handler branches on that
 * state.
 */
using System;
using System.Collections.Generic;
using CharacterChemist.Animation;

using UnityEngine;
using UnityEngine.UI;
using CharacterCreation;
using AudioEnum;

public class TailorUI : ChemistCustomUI
{
    private const int TOTAL_HAIR_STYLE = 4;

    /// <summary>
    /// The order matters: each ordinal is used as a layout ID, and for the color pickers the
    /// ordinal plus one is the slot passed to ChangeColor.
    /// </summary>
    private enum CharacterCreationState
    {
        EDIT_APPEARANCES_LAYOUT,
        SKIN_COLOR_LAYOUT,
        HAIR_STYLE_LAYOUT,
        HAIR_COLOR_LAYOUT,
        EYES_COLOR_LAYOUT,
        CLOTH_COLOR_LAYOUT,
        CAPE_COLOR_LAYOUT,
        NOT_ENOUGH_MONEY
    }
    private CharacterCreationState characterCreationState;
    /// <summary>
    /// The picker to return to when the not-enough-money notice is closed.
    /// </summary>
    private CharacterCreationState lastLayoutState;
    private ColorButton lastActiveButton;

    /// <summary>
    /// Target of every color and hair preview; its ChangeColor slots match the color states'
    /// ordinals plus one.
    /// </summary>
    [SerializeField] private CharacterCreationSprite characterCreationSprite;

    private CharacterAnimationPlayer characterAnimation;
    private CharacterCreationGenderAndHair genderAndHairController;

    private ChemistButtonLayoutData editAppearancesLayout;
    private ColorLayout editSkinLayout;
    private ChemistButtonLayoutData editHairLayout;
    private ColorLayout editHairColorLayout;
    private ColorLayout editEyesLayout;
    private ColorLayout editClothLayout;
    private ColorLayout editCapeLayout;

    private ChemistButtonLayoutData notEnoughMoney;

    // current ID
    private int currentSkinID;
    private int currentHairID;
    private int currentEyesID;
    private int currentClothID;
    private int currentCapeID;
    private int currentHairStyleID;

    // total color
    private int totalSkinColor;
    private int totalHairColor;
    private int totalEyesColor;
    private int totalClothColor;
    private int totalCapeColor;
    private int totalHairStyle;

    //current color in RGB format
    private Color currentSkinColor;
    private Color currentHairColor;
    private Color currentEyesColor;
    private Color currentClothColor;
    private Color currentCapeColor;

    JournalListButton confirmButton;

    // sprite
    [SerializeField] private GameObject priceInfo;
    [SerializeField] private TMPro.TextMeshProUGUI priceTxt;

    // SFX
    private TailorManagerSetting TAILOR_SETTING;
    [SerializeField] protected SFXID changeAppearanceSFX;
    [SerializeField] protected SFXID shopSFX;
    [SerializeField] protected SFXID purchaseSFX;
    [SerializeField] protected SFXID notEnougMoneySFX;


    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        // Must be read before the Set calls below, which take their color lists and counts from
        // it.
        TAILOR_SETTING = ShopDataManager.TAILOR_MANAGER_SETTING;

        SetEditAppearancesLayout();

        SetSkinColorLayout();
        SetHairStyleLayout();
        SetHairColorLayout();
        SetEyesColorLayout();
        SetClothColorLayout();
        SetCapeColorLayout();

        // The animator and hair controller are fetched here, so InitChemistCustomUI must run
        // before Call and ChemistCustomUIUpdate, which both use them.
        characterAnimation = characterCreationSprite.GetComponent<CharacterAnimationPlayer>();
        characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
        genderAndHairController = characterCreationSprite.GetComponent<CharacterCreationGenderAndHair>();
    }
    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        // Reloads the saved look before the menu opens, so any preview left on the sprite from an
        // earlier visit is replaced.
        RefreshCharacterCreation();
        // ShowLayout and ChangeLayout with 0 open the part menu and set the state to
        // EDIT_APPEARANCES_LAYOUT.
        ShowLayout(0);
        ChangeLayout(0);
        HideLayout(7); // "not enough money" layout
        Chemist_SFX.PLAY_SFX_UI(shopSFX);
    }

    /// <summary>
    /// After base cleanup, calls InitCreationMC on the player; ResumeGame calls Remove first and
    /// then calls InitCreationMC again after writing PlayerData.
    /// </summary>
    protected override void Remove()
    {
        base.Remove();
        ((PlayerCharacter)World.GET_PLAYER).InitCreationMC();
    }

    private void RefreshCharacterCreation()
    {
        genderAndHairController.ChangeGender(PlayerData.GENDER, false);

        currentSkinColor = PlayerData.SKIN_COLOR;
        currentHairColor = PlayerData.HAIR_COLOR;
        currentEyesColor = PlayerData.EYES_COLOR;
        currentClothColor = PlayerData.CLOTH_COLOR;
        currentCapeColor = PlayerData.CAPE_COLOR;
        currentHairStyleID = PlayerData.HAIR_STYLE_ID;

        // GetButtonIDByColor also sets the selection frames in each grid; when no button's color
        // equals the saved color, the id is 0.
        currentSkinID = GetButtonIDByColor((int)CharacterCreationState.SKIN_COLOR_LAYOUT, currentSkinColor);
        currentHairID = GetButtonIDByColor((int)CharacterCreationState.HAIR_COLOR_LAYOUT, currentHairColor);
        currentEyesID = GetButtonIDByColor((int)CharacterCreationState.EYES_COLOR_LAYOUT, currentEyesColor);
        currentClothID = GetButtonIDByColor((int)CharacterCreationState.CLOTH_COLOR_LAYOUT, currentClothColor);
        currentCapeID = GetButtonIDByColor((int)CharacterCreationState.CAPE_COLOR_LAYOUT, currentCapeColor);

        // Slots 2 and 4 to 7 are the color layouts' ordinals plus one, the same slots that
        // SelectColor and ShowColor write; for example, skin is 1, so its slot is 2.
        characterCreationSprite.ChangeColor(2, currentSkinColor);
        characterCreationSprite.ChangeColor(4, currentHairColor);
        characterCreationSprite.ChangeColor(5, currentEyesColor);
        characterCreationSprite.ChangeColor(6, currentClothColor);
        characterCreationSprite.ChangeColor(7, currentCapeColor);
        genderAndHairController.ChangeHair(currentHairStyleID);

        // Lock flags are reread from PlayerData on each opening, so the grids match whatever
        // PlayerData records at that moment.
        RefreshSkinColorLayout();
        RefreshHairColorLayout();
        RefreshEyesColorLayout();
        RefreshClothColorLayout();
        RefreshCapeColorLayout();
    }

    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();
        characterAnimation.UPDATE();
    }

    public override void OnXButtonPress()
    {
        // Every editing state defers X to the base handler; only the notice intercepts it, to
        // close itself.
        switch (characterCreationState)
        {
            case CharacterCreationState.EDIT_APPEARANCES_LAYOUT:
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
            case CharacterCreationState.HAIR_STYLE_LAYOUT:
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
            case CharacterCreationState.EYES_COLOR_LAYOUT:
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                base.OnXButtonPress();
                break;
            case CharacterCreationState.NOT_ENOUGH_MONEY:
                HideLayout((int)CharacterCreationState.NOT_ENOUGH_MONEY);
                // Goes straight to the base ChangeLayout, bypassing this class's override. The
                // state is therefore restored by hand on the next line, and the picker's frames
                // and price box are left as they were.
                base.ChangeLayout((int)lastLayoutState);
                characterCreationState = lastLayoutState;
                break;
        }
    }

    public override void OnCircleButtonPress()
    {
        // No case handles NOT_ENOUGH_MONEY, so Circle is ignored while the notice is shown.
        switch (characterCreationState)
        {
            case CharacterCreationState.EDIT_APPEARANCES_LAYOUT:
                base.OnCircleButtonPress();
                break;

            ///////////////////////////////
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
            case CharacterCreationState.HAIR_STYLE_LAYOUT:
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
            case CharacterCreationState.EYES_COLOR_LAYOUT:
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                // Ends the hover on the button under the cursor before the picker is left.
                currentActiveButton.OnCursorLeave();
                currentActiveLayout.HideCursor();
                // Puts the committed colors back over any hover preview before returning to the
                // part menu.
                ResetColorSettings();
                ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
                break;
        }
    }

    public override void OnSquareButtonPress()
    {
        // From the menu this rerolls every part; inside a picker it rerolls only that picker's
        // part; the notice state is ignored.
        switch (characterCreationState)
        {
            case CharacterCreationState.EDIT_APPEARANCES_LAYOUT:
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
            case CharacterCreationState.HAIR_STYLE_LAYOUT:
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
            case CharacterCreationState.EYES_COLOR_LAYOUT:
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                RandomColorCombination();
                break;
        }
    }

    private void SetEditAppearancesLayout()
    {
        editAppearancesLayout = GetLayoutByID((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
        int _col = 0;
        for (int _row = 0; _row < editAppearancesLayout.row; _row++)
        {
            JournalListButton _appearanceButton = (JournalListButton)editAppearancesLayout.GetButtonByPosition(_col, _row);
            // Row 0 gets id 1, row 1 gets id 2 and so on, so each menu button's id is the layout
            // ID of the picker it opens; for example, the third row has id 3 and opens
            // HAIR_COLOR_LAYOUT.
            _appearanceButton.SetButtonID(_row + 1);
            _appearanceButton.AssignButtonListPosition();
            // Executing a menu button opens its picker for input, while hovering only shows that
            // picker beside the menu.
            _appearanceButton.OnButtonExecuted = EditCharacterPart;
            _appearanceButton.OnButtonHovered = ChangeEditCharacterLayout;
        }
    }

    private void EditCharacterPart(object s, EventArgs e)
    {
        int _id = ((ChemistCustomButton)s).id;
        ShowLayout(_id);
        // ChangeLayout sets the state from the id, and the shared color handlers later branch on
        // that state.
        ChangeLayout(_id);
        currentActiveLayout.ShowCursor();
    }

    private void ChangeEditCharacterLayout(object s, EventArgs e)
    {
        int _id = ((ChemistCustomButton)s).id;
        HideLayout(-1); // hide all
        // Keeps the menu visible and shows the hovered part's picker next to it.
        ShowLayout(0);
        ShowLayout(_id);
        // The hair thumbnails are redrawn on every hover, whichever part is hovered.
        RefreshHairSytle();
    }

    private void ConfirmCharacterCustomization(object s, EventArgs e)
    {
        ResumeGame();
    }

    private void SetSkinColorLayout()
    {
        editSkinLayout = (ColorLayout)GetLayoutByID((int)CharacterCreationState.SKIN_COLOR_LAYOUT);
        // The layout receives the full color list before any handlers are attached.
        editSkinLayout.InitColorLayout(TAILOR_SETTING.ALL_SKIN_COLOR);

        int _loopCnt = 0;
        totalSkinColor = TAILOR_SETTING.TOTAL_SKIN_COLOR_CNT;

        ColorButton _skinColorButton;
        for (int _row = 0; _row < editSkinLayout.row; _row++)
        {
            for (int _col = 0; _col < editSkinLayout.col; _col++)
            {
                _skinColorButton = (ColorButton)editSkinLayout.GetButtonByPosition(_col, _row);

                // Handlers go only to the first TOTAL_SKIN_COLOR_CNT cells in row-major order. For
                // example, a 4-by-3 grid with 10 colors leaves the last two cells of the bottom
                // row without handlers.
                if (_loopCnt < totalSkinColor)
                {
                    _skinColorButton.OnButtonExecuted = SelectColor;
                    _skinColorButton.OnButtonHovered = ShowColor;

                    _loopCnt++;
                }
            }
        }
    }

    private void RefreshSkinColorLayout()
    {
        // Copies PlayerData's skin lock flags onto the grid; the hair, eyes, cloth and cape
        // refreshes below do the same with their own flags.
        editSkinLayout.RefreshLockState(PlayerData.GetSkinColorLockState);
    }

    private void SetHairStyleLayout()
    {
        editHairLayout = GetLayoutByID((int)CharacterCreationState.HAIR_STYLE_LAYOUT);
        int _loopCnt = 0;

        // Numbering runs column by column, so in a single-row grid column x gets id x.
        // RefreshHairSytle, ResetColorFrame and the random pick all rely on that.
        for (int _col = 0; _col < editHairLayout.col; _col++)
        {
            for (int _row = 0; _row < editHairLayout.row; _row++)
            {
                ChemistCustomButton _button = editHairLayout.GetButtonByPosition(_col, _row);
                _button.SetButtonID(_loopCnt);

                _button.OnButtonExecuted = SelectHair;
                _button.OnButtonHovered = ShowHair;
              
                _loopCnt++;
            }
        }
    }

    private void SelectHair(object s, EventArgs e)
    {
        ChemistCustomButton _hairButton = (ChemistCustomButton)s;
        // Commits the style to PlayerData at once and returns to the menu; hair styles go through
        // no lock or gold check.
        PlayerData.HAIR_STYLE_ID = _hairButton.id;
        currentHairStyleID = _hairButton.id;

        currentActiveLayout.HideCursor();
        ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
    }

    private void ShowHair(object s, EventArgs e)
    {
        ChemistCustomButton _hairButton = (ChemistCustomButton)s;
        // Preview only: currentHairStyleID and PlayerData stay unchanged until SelectHair runs.
        genderAndHairController.ChangeHair(_hairButton.id);
    }

    private void RefreshHairSytle()
    {
        // Walks row 0 only, giving column x the sprite for style x.
        for (int _x = 0; _x < editHairLayout.col; _x++)
        {
            editHairLayout.GetButtonByPosition(_x, 0).GetComponent<CharacterCreationHairButton>().SetHairSprite(_x);
        }
    }

    // HAIR COLOR
    private void SetHairColorLayout()
    {
        editHairColorLayout = (ColorLayout)GetLayoutByID((int)CharacterCreationState.HAIR_COLOR_LAYOUT);
        editHairColorLayout.InitColorLayout(TAILOR_SETTING.ALL_HAIR_COLOR);

        int _loopCnt = 0;
        totalHairColor = TAILOR_SETTING.TOTAL_HAIR_COLOR_CNT;

        ColorButton _hairColorButton;
        for (int _row = 0; _row < editHairColorLayout.row; _row++)
        {
            for (int _col = 0; _col < editHairColorLayout.col; _col++)
            {
                _hairColorButton = (ColorButton)editHairColorLayout.GetButtonByPosition(_col, _row);

                // Uses the same row-major cutoff as the skin grid, with the hair color count; the
                // eyes, cloth and cape grids below follow the same pattern with their own counts.
                if (_loopCnt < totalHairColor)
                {
                    _hairColorButton.OnButtonExecuted = SelectColor;
                    _hairColorButton.OnButtonHovered = ShowColor;

                    _loopCnt++;
                }
            }
        }
    }

    private void RefreshHairColorLayout()
    {
        editHairColorLayout.RefreshLockState(PlayerData.GetHairColorLockState);
    }

    // EYES COLOR
    private void SetEyesColorLayout()
    {
        editEyesLayout = (ColorLayout)GetLayoutByID((int)CharacterCreationState.EYES_COLOR_LAYOUT);
        editEyesLayout.InitColorLayout(TAILOR_SETTING.ALL_EYES_COLOR);

        int _loopCnt = 0;
        totalEyesColor = TAILOR_SETTING.TOTAL_EYES_COLOR_CNT;

        ColorButton _eyesColorButton;
        for (int _row = 0; _row < editEyesLayout.row; _row++)
        {
            for (int _col = 0; _col < editEyesLayout.col; _col++)
            {
                _eyesColorButton = (ColorButton)editEyesLayout.GetButtonByPosition(_col, _row);

                if (_loopCnt < totalEyesColor)
                {
                    _eyesColorButton.OnButtonExecuted = SelectColor;
                    _eyesColorButton.OnButtonHovered = ShowColor;

                    _loopCnt++;
                }
            }
        }
    }

    private void RefreshEyesColorLayout()
    {
        editEyesLayout.RefreshLockState(PlayerData.GetEyesColorLockState);
    }

    // CLOTH COLOR
    private void SetClothColorLayout()
    {
        editClothLayout = (ColorLayout)GetLayoutByID((int)CharacterCreationState.CLOTH_COLOR_LAYOUT);
        editClothLayout.InitColorLayout(TAILOR_SETTING.ALL_CLOTH_COLOR);

        int _loopCnt = 0;
        totalClothColor = TAILOR_SETTING.TOTAL_CLOTH_COLOR_CNT;

        ColorButton _clothColorButton;
        for (int _row = 0; _row < editClothLayout.row; _row++)
        {
            for (int _col = 0; _col < editClothLayout.col; _col++)
            {
                _clothColorButton = (ColorButton)editClothLayout.GetButtonByPosition(_col, _row);

                if (_loopCnt < totalClothColor)
                {
                    _clothColorButton.OnButtonExecuted = SelectColor;
                    _clothColorButton.OnButtonHovered = ShowColor;

                    _loopCnt++;
                }
            }
        }
    }

    private void RefreshClothColorLayout()
    {
        editClothLayout.RefreshLockState(PlayerData.GetClothColorLockState);
    }

    // CAPE COLOR
    private void SetCapeColorLayout()
    {
        editCapeLayout = (ColorLayout)GetLayoutByID((int)CharacterCreationState.CAPE_COLOR_LAYOUT);
        editCapeLayout.InitColorLayout(TAILOR_SETTING.ALL_CAPE_COLOR);

        int _loopCnt = 0;
        totalCapeColor = TAILOR_SETTING.TOTAL_CAPE_COLOR_CNT;

        ColorButton _capeColorButton;
        for (int _row = 0; _row < editCapeLayout.row; _row++)
        {
            for (int _col = 0; _col < editCapeLayout.col; _col++)
            {
                _capeColorButton = (ColorButton)editCapeLayout.GetButtonByPosition(_col, _row);

                if (_loopCnt < totalCapeColor)
                {
                    _capeColorButton.OnButtonExecuted = SelectColor;
                    _capeColorButton.OnButtonHovered = ShowColor;

                    _loopCnt++;
                }
            }
        }
    }

    private void RefreshCapeColorLayout()
    {
        editCapeLayout.RefreshLockState(PlayerData.GetCapeColorLockState);
    }

    private void SelectColor(object s, EventArgs e)
    {
        ColorButton _colorButton = (ColorButton)s;

        // A locked color costs a flat 500 gold. With less gold, the picker is swapped for the
        // notice and nothing is applied or spent.
        if (_colorButton.isLocked)
        {
            if (PlayerData.GetGold < 500)
            {
                // Saved so that OnXButtonPress can return to this picker when the notice is
                // closed.
                lastLayoutState = characterCreationState;
                lastActiveButton = _colorButton;

                ShowLayout((int)CharacterCreationState.NOT_ENOUGH_MONEY);
                ChangeLayout((int)CharacterCreationState.NOT_ENOUGH_MONEY);
                Chemist_SFX.PLAY_SFX_UI(notEnougMoneySFX);

                return;
            }
            else
            {
                // With exactly 500 gold the purchase goes through and leaves 0.
                PlayerData.SpendGold(500);
                _colorButton.isLocked = false;

                Chemist_SFX.PLAY_SFX_UI(purchaseSFX);
            }
        }

        // Each branch writes the color to PlayerData, the current fields and the unlock record.
        // The unlock call runs on every selection, including colors that were already open.
        switch (characterCreationState)
        {
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
                PlayerData.SKIN_COLOR = _colorButton.colorID;
                currentSkinID = _colorButton.id;
                currentSkinColor = _colorButton.colorID;
                PlayerData.UNLOCK_SKIN_COLOR(_colorButton.id);
                break;
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
                PlayerData.HAIR_COLOR = _colorButton.colorID;
                currentHairID = _colorButton.id;
                currentHairColor = _colorButton.colorID;
                PlayerData.UNLOCK_HAIR_COLOR(_colorButton.id);
                break;
            case CharacterCreationState.EYES_COLOR_LAYOUT:
                PlayerData.EYES_COLOR = _colorButton.colorID;
                currentEyesID = _colorButton.id;
                currentEyesColor = _colorButton.colorID;
                PlayerData.UNLOCK_EYES_COLOR(_colorButton.id);
                break;
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
                PlayerData.CLOTH_COLOR = _colorButton.colorID;
                currentClothID = _colorButton.id;
                currentClothColor = _colorButton.colorID;
                PlayerData.UNLOCK_CLOTH_COLOR(_colorButton.id);
                break;
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                PlayerData.CAPE_COLOR = _colorButton.colorID;
                currentCapeID = _colorButton.id;
                currentCapeColor = _colorButton.colorID;
                PlayerData.UNLOCK_CAPE_COLOR(_colorButton.id);
                break;
        }

        // The slot is the state ordinal plus one; for example, CLOTH_COLOR_LAYOUT (5) writes slot
        // 6, which matches the fixed slot used in RefreshCharacterCreation.
        characterCreationSprite.ChangeColor((int)characterCreationState + 1, _colorButton.colorID);
        // First resets every frame from the current ids, which were just updated, and then marks
        // the clicked button.
        ResetColorFrame();
        _colorButton.setSelectedFrame = true;
    }

    private void ShowColor(object s, EventArgs e)
    {
        ColorButton _colorButton = (ColorButton)s;
        // Preview only: the current fields and PlayerData change only when SelectColor runs.
        characterCreationSprite.ChangeColor((int)characterCreationState + 1, _colorButton.colorID);

        // Red price text shows that the 500 gold cost can't be paid; the price box itself appears
        // only for locked colors.
        if (PlayerData.GetGold >= 500)
        {
            priceTxt.color = StaticParameter.DEFAULT_COLOR;
        }
        else
        {
            priceTxt.color = StaticParameter.RED_TEXT_COLOR;
        }
        priceInfo.SetActive(_colorButton.isLocked);
    }

    private void ResumeGame()
    {
        // Remove has already called InitCreationMC; the current values are then written to
        // PlayerData, and InitCreationMC is called again below.
        Remove();
        PlayerCharacter _playerCharacter = (PlayerCharacter)World.GET_PLAYER;

        PlayerData.HAIR_STYLE_ID = currentHairStyleID;

        PlayerData.SKIN_COLOR = currentSkinColor;
        PlayerData.HAIR_COLOR = currentHairColor;
        PlayerData.EYES_COLOR = currentEyesColor;
        PlayerData.CLOTH_COLOR = currentClothColor;
        PlayerData.CAPE_COLOR = currentCapeColor;

        _playerCharacter.InitCreationMC();
    }

    private void ResetColorSettings()
    {
        ColorButton _skinColorButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
        ColorButton _hairColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
        ColorButton _eyesColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
        ColorButton _clothColorButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
        ColorButton _capeColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);

        // Reapplies the committed colors to the sprite, which drops hover previews, and sets the
        // state back to the part menu.
        characterCreationSprite.ChangeColor(2, currentSkinColor);
        characterCreationSprite.ChangeColor(4, currentHairColor);
        characterCreationSprite.ChangeColor(5, currentEyesColor);
        characterCreationSprite.ChangeColor(6, currentClothColor);
        characterCreationSprite.ChangeColor(7, currentCapeColor);

        characterCreationState = CharacterCreationState.EDIT_APPEARANCES_LAYOUT;
    }

    protected override void ChangeLayout(int _layoutID)
    {
        // The state follows every layout change routed through this override, including those from
        // Call and the button handlers.
        characterCreationState = (CharacterCreationState)_layoutID;

        ColorButton _lastColorButton = null;

        // For the color pickers, the button of the committed color is looked up by the current id
        // and passed to SetLastButton on its layout.
        switch (characterCreationState)
        {
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
                _lastColorButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
                editSkinLayout.SetLastButton(_lastColorButton);
                break;
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
                _lastColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
                editHairColorLayout.SetLastButton(_lastColorButton);
                break;
            case CharacterCreationState.EYES_COLOR_LAYOUT:
                _lastColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
                editEyesLayout.SetLastButton(_lastColorButton);
                break;
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
                _lastColorButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
                editClothLayout.SetLastButton(_lastColorButton);
                break;
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                _lastColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);
                editCapeLayout.SetLastButton(_lastColorButton);
                break;
        }

        currentActiveButton = null;
        base.ChangeLayout(_layoutID);

        // Frames are reset after the base switch and the committed button is marked again, so a
        // picker opens with only its current color framed.
        ResetColorFrame();

        // -> selected frame
        if (_lastColorButton != null)
        {
            _lastColorButton.setSelectedFrame = true;
        }

        // The price box is hidden on each change made through this override, until a locked color
        // is hovered again.
        priceInfo.SetActive(false);
    }


    /// <summary>
    /// Rebuilds every selection frame from the current ids, across the five color grids and row 0
    /// of the hair grid.
    /// </summary>
    private void ResetColorFrame()
    {
        for (int _col = 0; _col < editSkinLayout.col; _col++)
        {
            for (int _row = 0; _row < editSkinLayout.row; _row++)
            {
                ColorButton _skinButton = (ColorButton)editSkinLayout.GetButtonByPosition(_col, _row);
                _skinButton.setSelectedFrame = (_skinButton.id == currentSkinID);
            }
        }

        for (int _col = 0; _col < editHairColorLayout.col; _col++)
        {
            for (int _row = 0; _row < editHairColorLayout.row; _row++)
            {
                ColorButton _hairColorButton = (ColorButton)editHairColorLayout.GetButtonByPosition(_col, _row);
                _hairColorButton.setSelectedFrame = (_hairColorButton.id == currentHairID);
            }
        }

        for (int _col = 0; _col < editEyesLayout.col; _col++)
        {
            for (int _row = 0; _row < editEyesLayout.row; _row++)
            {
                ColorButton _eyesColorButton = (ColorButton)editEyesLayout.GetButtonByPosition(_col, _row);
                _eyesColorButton.setSelectedFrame = (_eyesColorButton.id == currentEyesID);
            }
        }

        for (int _col = 0; _col < editClothLayout.col; _col++)
        {
            for (int _row = 0; _row < editClothLayout.row; _row++)
            {
                ColorButton _clothColorButton = (ColorButton)editClothLayout.GetButtonByPosition(_col, _row);
                _clothColorButton.setSelectedFrame = (_clothColorButton.id == currentClothID);
            }
        }

        for (int _col = 0; _col < editCapeLayout.col; _col++)
        {
            for (int _row = 0; _row < editCapeLayout.row; _row++)
            {
                ColorButton _capeColorButton = (ColorButton)editCapeLayout.GetButtonByPosition(_col, _row);
                _capeColorButton.setSelectedFrame = (_capeColorButton.id == currentCapeID);
            }
        }

        for (int _col = 0; _col < editHairLayout.col; _col++)
        {
            CharacterCreationHairButton _hairButton = (CharacterCreationHairButton)editHairLayout.GetButtonByPosition(_col, 0);
            // This is the same as checking the ids for equality: only the button of the current
            // style is framed.
            _hairButton.setSelectedFrame = !(_hairButton.id != currentHairStyleID);
        }
    }

    private void RandomColorCombination()
    {
        // Buttons for parts that aren't rerolled are looked up here, so their colors are still
        // reapplied and saved below.
        ColorButton _skinColorButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
        ColorButton _hairColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
        ColorButton _eyesColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
        ColorButton _clothColorButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
        ColorButton _capeColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);

        if ((characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT) || (characterCreationState == CharacterCreationState.SKIN_COLOR_LAYOUT))
        {
            // Random.Range with int arguments excludes its upper bound, so ids run from 0 to
            // totalSkinColor minus 1; the draw repeats until an unlocked button comes up.
            currentSkinID = UnityEngine.Random.Range(0, totalSkinColor);
            _skinColorButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
            while (_skinColorButton.isLocked)
            {
                currentSkinID = UnityEngine.Random.Range(0, totalSkinColor);
                _skinColorButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
            }
        }
        if ((characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT) || (characterCreationState == CharacterCreationState.HAIR_COLOR_LAYOUT))
        {
            currentHairID = UnityEngine.Random.Range(0, totalHairColor);
            _hairColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
            while (_hairColorButton.isLocked)
            {
                currentHairID = UnityEngine.Random.Range(0, totalHairColor);
                _hairColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
            }
        }
        if ((characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT) || (characterCreationState == CharacterCreationState.EYES_COLOR_LAYOUT))
        {
            currentEyesID = UnityEngine.Random.Range(0, totalEyesColor);
            _eyesColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
            while (_eyesColorButton.isLocked)
            {
                currentEyesID = UnityEngine.Random.Range(0, totalEyesColor);
                _eyesColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
            }
        }
        if ((characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT) || (characterCreationState == CharacterCreationState.CLOTH_COLOR_LAYOUT))
        {
            currentClothID = UnityEngine.Random.Range(0, totalClothColor);
            _clothColorButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
            while (_clothColorButton.isLocked)
            {
                currentClothID = UnityEngine.Random.Range(0, totalClothColor);
                _clothColorButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
            }
        }
        if ((characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT) || (characterCreationState == CharacterCreationState.CAPE_COLOR_LAYOUT))
        {
            currentCapeID = UnityEngine.Random.Range(0, totalCapeColor);
            _capeColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);
            while (_capeColorButton.isLocked)
            {
                currentCapeID = UnityEngine.Random.Range(0, totalCapeColor);
                _capeColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);
            }
        }

        // All five colors are reapplied to the sprite and saved to PlayerData, whether they were
        // rerolled or not.
        currentSkinColor = _skinColorButton.colorID;
        currentHairColor = _hairColorButton.colorID;
        currentEyesColor = _eyesColorButton.colorID;
        currentClothColor = _clothColorButton.colorID;
        currentCapeColor = _capeColorButton.colorID;
        characterCreationSprite.ChangeColor(2, currentSkinColor);
        characterCreationSprite.ChangeColor(4, currentHairColor);
        characterCreationSprite.ChangeColor(5, currentEyesColor);
        characterCreationSprite.ChangeColor(6, currentClothColor);
        characterCreationSprite.ChangeColor(7, currentCapeColor);
        PlayerData.SKIN_COLOR = currentSkinColor;
        PlayerData.HAIR_COLOR = currentHairColor;
        PlayerData.EYES_COLOR = currentEyesColor;
        PlayerData.CLOTH_COLOR = currentClothColor;
        PlayerData.CAPE_COLOR = currentCapeColor;

        // HAIR
        if ((characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT) || (characterCreationState == CharacterCreationState.HAIR_STYLE_LAYOUT))
        {
            // Styles run from 0 to 3, and no lock check applies to them.
            currentHairStyleID = UnityEngine.Random.Range(0, TOTAL_HAIR_STYLE);
        }
        PlayerData.HAIR_STYLE_ID = currentHairStyleID;

        // ResetColorFrame then moves the frames to the new ids.
        genderAndHairController.ChangeHair(currentHairStyleID);
        ResetColorFrame();
    }

    /// <summary>
    /// Scans the grid column by column and clears frames as it goes. It frames a button whose color
    /// equals _color and returns that button's id, or 0 when none matches.
    /// </summary>
    public int GetButtonIDByColor(int _layoutID, Color _color)
    {
        ChemistButtonLayoutData _layout = GetLayoutByID(_layoutID);

        ColorButton _button;
        int _senselessId = 0; 

        for (int _x = 0; _x < _layout.col; _x++)
        {
            for (int _y = 0; _y < _layout.row; _y++)
            {
                _button = (ColorButton)_layout.GetButtonByPosition(_x, _y);
                _button.setSelectedFrame = false;

                if (_button.colorID == _color)
                {
                    _button.setSelectedFrame = true;
                    _senselessId = _button.id;
                    break;
                }
            }
        }
        return _senselessId;
    }
}

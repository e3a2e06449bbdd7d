/*
 * Runs a character creation screen. A main menu opens sub-layouts for gender, hair style, skin,
 * hair, eye, cloth and cape colors, and a name keyboard. Choices are previewed on a character
 * sprite and committed to PlayerData. Each layout is addressed by the int value of
 * CharacterCreationState, which is also the part index passed to
 * characterCreationSprite.ChangeColor, so ChangeLayout, ShowLayout and the menu button IDs all
 * depend on the enum order. Hovering a button previews a choice; executing it stores the ID and
 * color in the current* fields and PlayerData; cancelling repaints the sprite from those fields
 * through ResetColorSettings. InitChemistCustomUI must run before Call, because both Call and the
 * handlers use the layouts and components that InitChemistCustomUI caches.
 */
using System;
using System.Collections.Generic;
using CharacterChemist.Animation;
using CharacterCreation;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterCreationUI : ChemistCustomUI
{
    /// <summary>
    /// Upper bound for random hair styles: UnityEngine.Random.Range with int arguments excludes the
    /// maximum, so 4 yields styles 0 to 3. The bound does not depend on the size of the hair
    /// layout.
    /// </summary>
    const int TOTAL_HAIR_STYLE = 4;

    /// <summary>
    /// Current layout, and also the part being edited. SelectColor and ShowColor read it to decide
    /// which part a shared color button affects.
    /// </summary>
    CharacterCreationState characterCreationState;

    [SerializeField] CharacterCreationSprite characterCreationSprite;
    CharacterAnimationPlayer characterAnimation;
    CharacterCreationGenderAndHair genderAndHairController;

    ChemistButtonLayoutData genderLayout;
    ChemistButtonLayoutData editAppearancesLayout;
    ChemistButtonLayoutData editSkinLayout;
    ChemistButtonLayoutData editHairLayout;
    ChemistButtonLayoutData editHairColorLayout;
    ChemistButtonLayoutData editEyesLayout;
    ChemistButtonLayoutData editClothLayout;
    ChemistButtonLayoutData editCapeLayout;
    ChemistButtonLayoutData confirmLayout;
    ChemistButtonLayoutData nameWarningLayout;

    /// <summary>
    /// 0 is male and 1 is female, matching the gender button IDs. ResetColorSettings treats any
    /// value above 0 as female.
    /// </summary>
    int currentGenderID;
    int currentSkinID;
    /// <summary>
    /// Committed palette indexes. They also equal the color button IDs, because each color layout
    /// gives its buttons IDs equal to their palette index.
    /// </summary>
    int currentHairID;
    int currentEyesID;
    int currentClothID;
    int currentCapeID;
    int currentHairStyleID;

    /// <summary>
    /// Palette entry counts, taken when the color layouts are built. They serve as the exclusive
    /// upper bound in RandomColorCombination, so every random ID matches a visible button.
    /// </summary>
    int totalSkinColor;
    int totalHairColor;
    int totalEyesColor;
    int totalClothColor;
    int totalCapeColor;
    int totalHairStyle;

    /// <summary>
    /// Colors of the committed choices. ResetColorSettings repaints the sprite from these fields to
    /// undo hover previews, so preview code must never write to them.
    /// </summary>
    Color currentSkinColor;
    Color currentHairColor;
    Color currentEyesColor;
    Color currentClothColor;
    Color currentCapeColor;

    VKeyboardLayout vKeyboardLayout;
    JournalListButton confirmButton;

    /// <summary>
    /// Raised by StartGame once the loading screen started in GoToGame calls back.
    /// </summary>
    public EventHandler PlayGame;

    #region overides

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        // The layouts are cached first, so the edit menu, color grids and keyboard exist before
        // the default name is applied to vKeyboardLayout below.
        SetEditAppearancesLayout();
        SetGenderLayout();
        SetSkinColorLayout();
        SetHairStyleLayout();
        SetHairColorLayout();
        SetEyesColorLayout();
        SetClothColorLayout();
        SetCapeColorLayout();
        SetVKeyboardLayout();

        // The animation player is updated every frame in ChemistCustomUIUpdate. The gender and
        // hair controller applies gender and hair previews and restores them.
        characterAnimation = characterCreationSprite.GetComponent<CharacterAnimationPlayer>();
        characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);

        genderAndHairController = characterCreationSprite.GetComponent<CharacterCreationGenderAndHair>();

        vKeyboardLayout.SetDefaultName("Logan");
        // PlayerData starts with the same name the keyboard shows, so confirming without editing
        // the name still stores a name.
        PlayerData.characterName = "Logan";

    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        // Resets every choice to ID 0 and male before the menu appears, so each Call starts a
        // fresh character.
        RefreshCharacterCreation();

        // The edit menu is shown and then made current. ChangeLayout also redraws every selection
        // frame from the values that were just reset.
        ShowLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
        ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);

        vKeyboardLayout.SetDefaultName("Logan");
        PlayerData.characterName = "Logan";

        HideLayout((int)CharacterCreationState.CONFIRMATION);
    }

    void RefreshCharacterCreation()
    {
        // Only the sprite is switched to male here; PlayerData.GENDER is not written.
        // currentGenderID returns to 0 so that later restores pick male again.
        genderAndHairController.ChangeGender(CharacterIDEnum.CharacterGender.MALE, false);
        currentGenderID = 0;
        currentHairStyleID = 0;

        currentHairID = 0;
        currentEyesID = 0;
        currentSkinID = 0;
        currentClothID = 0;
        currentCapeID = 0;

        // Looks up the button with ID 0 in each palette to read its color. This relies on every
        // palette having at least one entry, because buttons without a palette entry carry ID
        // -100.
        ColorButton skinButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
        ColorButton hairColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
        ColorButton eyesColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
        ColorButton clothColornButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
        ColorButton capeColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);
        currentSkinColor = skinButton.colorID;
        currentHairColor = hairColorButton.colorID;
        currentEyesColor = eyesColorButton.colorID;
        currentClothColor = clothColornButton.colorID;
        currentCapeColor = capeColorButton.colorID;

        characterCreationSprite.ChangeColor((int)CharacterCreationState.SKIN_COLOR_LAYOUT, currentSkinColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.HAIR_COLOR_LAYOUT, currentHairColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.EYES_COLOR_LAYOUT, currentEyesColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.CLOTH_COLOR_LAYOUT, currentClothColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.CAPE_COLOR_LAYOUT, currentCapeColor);

        PlayerData.SKIN_COLOR = currentSkinColor;
        PlayerData.HAIR_COLOR = currentHairColor;
        PlayerData.EYES_COLOR = currentEyesColor;
        PlayerData.CLOTH_COLOR = currentClothColor;
        PlayerData.CAPE_COLOR = currentCapeColor;

        // Repaints the sprite from the reset values and sets the state back to the edit menu.
        ResetColorSettings();
    }

    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();

        // Advances the character animation once per UI update, after the base update.
        characterAnimation.UPDATE();
    }

    public override void OnXButtonPress()
    {
        // X defers to the base class on every editing layout. It starts the game from the
        // confirmation layout, and on the name warning it returns to the keyboard.
        switch (characterCreationState)
        {
            case CharacterCreationState.EDIT_APPEARANCES_LAYOUT:
            case CharacterCreationState.GENDER_LAYOUT:
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
            case CharacterCreationState.HAIR_STYLE_LAYOUT:
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
            case CharacterCreationState.EYES_COLOR_LAYOUT:
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
            case CharacterCreationState.EDIT_NAME_LAYOUT:
                base.OnXButtonPress();
                break;
            case CharacterCreationState.CONFIRMATION:
                GoToGame();
                break;
            case CharacterCreationState.NAME_WARNING:
                // Hides the warning and makes the keyboard current again, so the player can
                // correct the name.
                HideLayout((int)CharacterCreationState.NAME_WARNING);
                ChangeLayout((int)CharacterCreationState.EDIT_NAME_LAYOUT);
                break;
        }
    }

    public override void OnCircleButtonPress()
    {
        switch (characterCreationState)
        {
            case CharacterCreationState.EDIT_APPEARANCES_LAYOUT:
                base.OnCircleButtonPress();
                break;
            case CharacterCreationState.GENDER_LAYOUT:
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
            case CharacterCreationState.HAIR_STYLE_LAYOUT:
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
            case CharacterCreationState.EYES_COLOR_LAYOUT:
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
            case CharacterCreationState.EDIT_NAME_LAYOUT:
                currentActiveButton.OnCursorLeave();
                currentActiveLayout.HideCursor();
                // ResetColorSettings runs before ChangeLayout so the sprite shows the committed
                // colors, gender and hair again. ChangeLayout then redraws the frames from the
                // same committed IDs.
                ResetColorSettings();
                ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
                // Turns off the keyboard's typing cursor and calls CancelName on the keyboard, so
                // leaving the name layout with Circle also cancels name editing.
                vKeyboardLayout.typingCursor = false;
                vKeyboardLayout.CancelName();
                break;
            case CharacterCreationState.CONFIRMATION:
                ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
                HideLayout((int)CharacterCreationState.CONFIRMATION);
                break;
        }
    }

    public override void OnSquareButtonPress()
    {
        // Square randomizes the appearance on the edit menu and in every appearance sub-layout,
        // and deletes a character on the name layout. It does nothing on the confirmation and
        // warning layouts.
        switch (characterCreationState)
        {
            case CharacterCreationState.EDIT_APPEARANCES_LAYOUT:
            case CharacterCreationState.GENDER_LAYOUT:
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
            case CharacterCreationState.HAIR_STYLE_LAYOUT:
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
            case CharacterCreationState.EYES_COLOR_LAYOUT:
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                RandomColorCombination();
                break;
            case CharacterCreationState.EDIT_NAME_LAYOUT:
                vKeyboardLayout.Backspace();
                break;
        }
    }

    public override void ChangeUIPage(int _pageDir)
    {

    }
    #endregion

    #region layouts

    #region Edit Appearances

    void SetEditAppearancesLayout()
    {
        // The last row holds the confirm button. Every row above it opens a sub-layout.
        editAppearancesLayout = GetLayoutByID((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);

        for (int i = 0; i < editAppearancesLayout.row - 1; i++)
        {
            JournalListButton btn = (JournalListButton)editAppearancesLayout.GetButtonByPosition(0, i);
            // Button i gets ID i + 1, which is the enum value of the layout it opens. For example,
            // i = 0 gives 1 (GENDER_LAYOUT) and i = 7 gives 8 (EDIT_NAME_LAYOUT), so the column
            // must list the parts in enum order.
            btn.SetButtonID(i + 1);
            btn.AssignButtonListPosition();
            btn.OnButtonExecuted = new EventHandler(EditCharacterPart);
            btn.OnButtonHovered = new EventHandler(ChangeEditCharacterLayout);
        }

        // The confirm button keeps no layout ID and has no hover handler, so hovering it leaves
        // the last previewed sub-layout visible.
        confirmButton = (JournalListButton)editAppearancesLayout.GetButtonByPosition(0, editAppearancesLayout.row - 1);
        confirmButton.AssignButtonListPosition();
        confirmButton.OnButtonExecuted = new EventHandler(ConfirmCharacterCustomization);
    }

    void EditCharacterPart(object s, EventArgs e)
    {
        // The button ID is a CharacterCreationState value, so the same number picks the layout to
        // show and to make current.
        int _nextID = ((ChemistCustomButton)s).id;
        ShowLayout(_nextID);
        ChangeLayout(_nextID);
        currentActiveLayout.ShowCursor();
    }

    void ChangeEditCharacterLayout(object s, EventArgs e)
    {
        int _nextID = ((ChemistCustomButton)s).id;

        // On hover, the hovered part's sub-layout is shown next to the edit menu as a preview,
        // without moving input to it. HideLayout is called with -1 first, and then the menu and
        // the hovered sub-layout are shown.
        HideLayout(-1);
        ShowLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
        ShowLayout(_nextID);

        // Reassigns each hair button its sprite by column index. This keeps the hair thumbnails
        // current whenever the preview changes.
        RefreshHairSytle();
    }

    void ConfirmCharacterCustomization(object s, EventArgs e)
    {
        // An empty name blocks confirmation. Otherwise the typed name is stored and the
        // confirmation layout takes input.
        if (vKeyboardLayout.GetName.Length > 0)
        {
            ShowLayout((int)CharacterCreationState.CONFIRMATION);
            ChangeLayout((int)CharacterCreationState.CONFIRMATION);
            PlayerData.characterName = vKeyboardLayout.GetName;
        }
    }
    #endregion

    #region Gender

    void SetGenderLayout()
    {
        genderLayout = GetLayoutByID((int)CharacterCreationState.GENDER_LAYOUT);

        // Gender buttons sit in row 0. The column index becomes the ID: column 0 is male and
        // column 1 is female.
        for (int i = 0; i < genderLayout.col; i++)
        {
            ChemistCustomButton btn = genderLayout.GetButtonByPosition(i, 0);

            btn.SetButtonID(i);
            btn.OnButtonExecuted = new EventHandler(SelectGender);
            btn.OnButtonHovered = new EventHandler(ShowGender);
        }
    }
    void SelectGender(object s, EventArgs e)
    {
        ChemistCustomButton btn = (ChemistCustomButton)s;

        // Only IDs 0 and 1 change PlayerData.GENDER. Any other ID still updates currentGenderID.
        switch (btn.id)
        {
            case 0: PlayerData.GENDER = CharacterIDEnum.CharacterGender.MALE; break;
            case 1: PlayerData.GENDER = CharacterIDEnum.CharacterGender.FEMALE; break;
        }

        currentGenderID = btn.id;

        currentActiveLayout.HideCursor();
        ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
    }

    /// <summary>
    /// Hover preview only. It changes the sprite's gender without committing it, and
    /// ResetColorSettings undoes it on cancel.
    /// </summary>
    void ShowGender(object s, EventArgs e)
    {
        switch (((ChemistCustomButton)s).id)
        {
            case 0:
                genderAndHairController.ChangeGender(CharacterIDEnum.CharacterGender.MALE, false);
                break;
            case 1:
                genderAndHairController.ChangeGender(CharacterIDEnum.CharacterGender.FEMALE, false);
                break;
        }
    }
    #endregion

    #region Color
    void SetSkinColorLayout()
    {
        editSkinLayout = GetLayoutByID((int)CharacterCreationState.SKIN_COLOR_LAYOUT);

        // Buttons are filled row by row, left to right. Each button gets the next palette entry,
        // and its ID equals that entry's index. For example, with 3 columns and 7 colors, row 0
        // gets IDs 0 to 2, row 1 gets 3 to 5, and row 2 gets 6 followed by two hidden buttons.
        List<ColorElement> colorArray = editSkinLayout.GetComponent<ColorPalleteBank>().defaultColorPallete.colorPalleteArray;
        int colorID = 0;
        totalSkinColor = colorArray.Count;

        for (int j = 0; j < editSkinLayout.row; j++)
        {
            for (int k = 0; k < editSkinLayout.col; k++)
            {
                ColorButton btn = (ColorButton)editSkinLayout.GetButtonByPosition(k, j);
                if (colorID < totalSkinColor)
                {
                    Color color = colorArray[colorID].color;

                    btn.SetColor(color);
                    btn.OnButtonExecuted = new EventHandler(SelectColor);
                    btn.OnButtonHovered = new EventHandler(ShowColor);
                    btn.buttonActive = true;
                    btn.SetButtonID(colorID);
                    colorID++;
                }

                else
                {
                    // Spare buttons get ID -100, so they never match a palette index in
                    // GetButtonByID or ResetColorFrame. They are also deactivated and hidden.
                    btn.SetButtonID(-100);
                    btn.buttonActive = false;
                    btn.gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion

    #region Hair

    void SetHairStyleLayout()
    {
        editHairLayout = GetLayoutByID((int)CharacterCreationState.HAIR_STYLE_LAYOUT);
        int buttonId = 0;
        // Unlike the color grids, IDs run down each column first. With a single row, the ID equals
        // the column index j, which is what RefreshHairSytle and ResetColorFrame expect when they
        // visit only row 0.
        for (int j = 0; j < editHairLayout.col; j++)
        {
            for (int k = 0; k < editHairLayout.row; k++)
            {
                ChemistCustomButton btn = editHairLayout.GetButtonByPosition(j, k);
                btn.SetButtonID(buttonId);
                btn.OnButtonExecuted = new EventHandler(SelectHair);
                btn.OnButtonHovered = new EventHandler(ShowHair);

                buttonId++;
            }
        }
    }
    void SelectHair(object s, EventArgs e)
    {
        ChemistCustomButton btn = (ChemistCustomButton)s;

        // Commits the style to PlayerData and to currentHairStyleID, which ResetColorSettings
        // later restores.
        PlayerData.HAIR_STYLE_ID = btn.id;
        currentHairStyleID = btn.id;

        currentActiveLayout.HideCursor();
        ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
    }

    void ShowHair(object s, EventArgs e)
    {
        ChemistCustomButton btn = (ChemistCustomButton)s;
        // Hover preview only. ResetColorSettings replaces it with currentHairStyleID on cancel.
        genderAndHairController.ChangeHair(btn.id);
    }

    void RefreshHairSytle()
    {
        for (int j = 0; j < editHairLayout.col; j++)
        {
            // Only row 0 is visited. Each hair button is told to show the sprite for its column's
            // style.
            editHairLayout.GetButtonByPosition(j, 0).GetComponent<CharacterCreationHairButton>().SetHairSprite(j);
        }
    }

    #endregion

    void SetHairColorLayout()
    {
        editHairColorLayout = GetLayoutByID((int)CharacterCreationState.HAIR_COLOR_LAYOUT);
        ColorButton btn;

        // Same row-by-row fill as the skin grid: button IDs equal hair palette indexes, and spare
        // buttons get -100 and are hidden.
        List<ColorElement> colorArray = editHairColorLayout.GetComponent<ColorPalleteBank>().defaultColorPallete.colorPalleteArray;
        int colorID = 0;
        totalHairColor = colorArray.Count;

        for (int j = 0; j < editHairColorLayout.row; j++)
        {
            for (int k = 0; k < editHairColorLayout.col; k++)
            {
                btn = (ColorButton)editHairColorLayout.GetButtonByPosition(k, j);
                if (colorID < totalHairColor)
                {
                    Color color = colorArray[colorID].color;

                    btn.SetColor(color);
                    btn.OnButtonExecuted = new EventHandler(SelectColor);
                    btn.OnButtonHovered = new EventHandler(ShowColor);
                    btn.buttonActive = true;
                    btn.SetButtonID(colorID);
                    colorID++;
                }

                else
                {
                    btn.SetButtonID(-100);
                    btn.buttonActive = false;
                    btn.gameObject.SetActive(false);
                }
            }
        }
    }

    void SetEyesColorLayout()
    {
        editEyesLayout = GetLayoutByID((int)CharacterCreationState.EYES_COLOR_LAYOUT);
        ColorButton btn;

        // Same row-by-row fill for eye colors. totalEyesColor bounds the random eye pick.
        List<ColorElement> colorArray = editEyesLayout.GetComponent<ColorPalleteBank>().defaultColorPallete.colorPalleteArray;
        int colorID = 0;
        totalEyesColor = colorArray.Count;

        for (int j = 0; j < editEyesLayout.row; j++)
        {
            for (int k = 0; k < editEyesLayout.col; k++)
            {
                btn = (ColorButton)editEyesLayout.GetButtonByPosition(k, j);
                if (colorID < totalEyesColor)
                {
                    Color color = colorArray[colorID].color;

                    btn.SetColor(color);
                    btn.OnButtonExecuted = new EventHandler(SelectColor);
                    btn.OnButtonHovered = new EventHandler(ShowColor);
                    btn.buttonActive = true;
                    btn.SetButtonID(colorID);
                    colorID++;
                }

                else
                {
                    btn.SetButtonID(-100);
                    btn.buttonActive = false;
                    btn.gameObject.SetActive(false);
                }
            }
        }
    }

    void SetClothColorLayout()
    {
        editClothLayout = GetLayoutByID((int)CharacterCreationState.CLOTH_COLOR_LAYOUT);
        ColorButton btn;

        // Same row-by-row fill for cloth colors. totalClothColor bounds the random cloth pick.
        List<ColorElement> colorArray = editClothLayout.GetComponent<ColorPalleteBank>().defaultColorPallete.colorPalleteArray;
        int colorID = 0;
        totalClothColor = colorArray.Count;

        for (int j = 0; j < editClothLayout.row; j++)
        {
            for (int k = 0; k < editClothLayout.col; k++)
            {
                btn = (ColorButton)editClothLayout.GetButtonByPosition(k, j);
                if (colorID < totalClothColor)
                {
                    Color color = colorArray[colorID].color;

                    btn.SetColor(color);
                    btn.OnButtonExecuted = new EventHandler(SelectColor);
                    btn.OnButtonHovered = new EventHandler(ShowColor);
                    btn.buttonActive = true;
                    btn.SetButtonID(colorID);
                    colorID++;
                }

                else
                {
                    btn.SetButtonID(-100);
                    btn.buttonActive = false;
                    btn.gameObject.SetActive(false);
                }
            }
        }
    }

    void SetCapeColorLayout()
    {
        editCapeLayout = GetLayoutByID((int)CharacterCreationState.CAPE_COLOR_LAYOUT);
        ColorButton btn;

        // Same row-by-row fill for cape colors. totalCapeColor bounds the random cape pick.
        List<ColorElement> colorArray = editCapeLayout.GetComponent<ColorPalleteBank>().defaultColorPallete.colorPalleteArray;
        int colorID = 0;
        totalCapeColor = colorArray.Count;

        for (int j = 0; j < editCapeLayout.row; j++)
        {
            for (int k = 0; k < editCapeLayout.col; k++)
            {
                btn = (ColorButton)editCapeLayout.GetButtonByPosition(k, j);
                if (colorID < totalCapeColor)
                {
                    Color color = colorArray[colorID].color;

                    btn.SetColor(color);
                    btn.OnButtonExecuted = new EventHandler(SelectColor);
                    btn.OnButtonHovered = new EventHandler(ShowColor);
                    btn.buttonActive = true;
                    btn.SetButtonID(colorID);
                    colorID++;
                }

                else
                {
                    btn.SetButtonID(-100);
                    btn.buttonActive = false;
                    btn.gameObject.SetActive(false);
                }
            }
        }
    }

    void SelectColor(object s, EventArgs e)
    {
        ColorButton btn = (ColorButton)s;

        // All five color grids share this handler. The current state tells which part the button
        // belongs to, and the button's ID and color are committed to PlayerData and the current*
        // fields.
        switch (characterCreationState)
        {
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
                PlayerData.SKIN_COLOR = btn.colorID;
                currentSkinID = btn.id;
                currentSkinColor = btn.colorID;
                break;
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
                PlayerData.HAIR_COLOR = btn.colorID;
                currentHairID = btn.id;
                currentHairColor = btn.colorID;
                break;
            case CharacterCreationState.EYES_COLOR_LAYOUT:
                PlayerData.EYES_COLOR = btn.colorID;
                currentEyesID = btn.id;
                currentEyesColor = btn.colorID;
                break;
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
                PlayerData.CLOTH_COLOR = btn.colorID;
                currentClothID = btn.id;
                currentClothColor = btn.colorID;
                break;
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                PlayerData.CAPE_COLOR = btn.colorID;
                currentCapeID = btn.id;
                currentCapeColor = btn.colorID;
                break;
        }

        // The state's int value is also the sprite's part index, so the chosen color is painted on
        // the matching part.
        characterCreationSprite.ChangeColor((int)characterCreationState, btn.colorID);

        currentActiveLayout.HideCursor();
        ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
        // ResetColorFrame clears the frames in every grid except the ones for the committed IDs.
        // The chosen button is then marked explicitly.
        ResetColorFrame();
        btn.setSelectedFrame = true;
    }

    void ShowColor(object s, EventArgs e)
    {
        // Preview only. Nothing is stored, so cancelling with Circle repaints the part from the
        // committed color.
        ColorButton btn = (ColorButton)s;
        characterCreationSprite.ChangeColor((int)characterCreationState, btn.colorID);
    }

    #region vkeyboard

    void SetVKeyboardLayout()
    {
        // The name layout must be a VKeyboardLayout; the cast fails otherwise. It starts hidden
        // and is shown only through the edit menu.
        vKeyboardLayout = (VKeyboardLayout)GetLayoutByID((int)CharacterCreationState.EDIT_NAME_LAYOUT);
        vKeyboardLayout.EditNameComplete = new EventHandler(EditNameComplete);
        vKeyboardLayout.EditNameWarning = new EventHandler(EditNameWarning);
        vKeyboardLayout.Hide();
    }

    void EditNameComplete(object s, EventArgs e)
    {
        // Stores the finished name and returns input to the edit menu.
        PlayerData.characterName = vKeyboardLayout.GetName;
        vKeyboardLayout.HideCursor();
        ChangeLayout((int)CharacterCreationState.EDIT_APPEARANCES_LAYOUT);
    }

    void EditNameWarning(object s, EventArgs e)
    {
        // Shows the warning on top of the keyboard and gives it input. X on the warning returns to
        // EDIT_NAME_LAYOUT.
        ShowLayout((int)CharacterCreationState.NAME_WARNING);
        ChangeLayout((int)CharacterCreationState.NAME_WARNING);
    }


    #endregion

    void SetConfimationLayout()
    {
        confirmLayout = GetLayoutByID((int)CharacterCreationState.CONFIRMATION);
        confirmLayout.Hide();

        nameWarningLayout = GetLayoutByID((int)CharacterCreationState.NAME_WARNING);
        nameWarningLayout.Hide();
    }

    void GoToGame()
    {
        // Removes this UI first and then starts the loading screen. StartGame runs as the loading
        // screen's callback.
        Remove();
        UIManager.TRANSITION.MainMenuLoadingScreen(StartGame);
    }

    void StartGame()
    {
        // Raises PlayGame only when a handler is attached.
        if (PlayGame != null)
        {
            PlayGame(this, System.EventArgs.Empty);
        }
    }

    void LoadPermitComplete(Scene arg0, LoadSceneMode arg1)
    {
        // Unsubscribes itself from SceneManager.sceneLoaded, so it runs once for each time it is
        // subscribed.
        SceneManager.sceneLoaded -= LoadPermitComplete;
    }
    #endregion

    #region characterCreation

    void ResetColorSettings()
    {
        ColorButton skinButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
        ColorButton hairColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
        ColorButton eyesColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
        ColorButton clothColornButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
        ColorButton capeColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);

        // Repaints every part from the committed colors, which removes any preview from ShowColor
        // or RandomColorCombination hovers.
        characterCreationSprite.ChangeColor((int)CharacterCreationState.SKIN_COLOR_LAYOUT, currentSkinColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.HAIR_COLOR_LAYOUT, currentHairColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.EYES_COLOR_LAYOUT, currentEyesColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.CLOTH_COLOR_LAYOUT, currentClothColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.CAPE_COLOR_LAYOUT, currentCapeColor);

        CharacterIDEnum.CharacterGender _gender = CharacterIDEnum.CharacterGender.MALE;
        // Any currentGenderID above 0 counts as female. For example, 0 restores male and 1
        // restores female.
        if (currentGenderID > 0) _gender = CharacterIDEnum.CharacterGender.FEMALE;

        genderAndHairController.ChangeGender(_gender, false);
        genderAndHairController.ChangeHair(currentHairStyleID);
        // The state is set directly without calling ChangeLayout. Callers that need the edit menu
        // to take input still call ChangeLayout, as OnCircleButtonPress and Call do.
        characterCreationState = CharacterCreationState.EDIT_APPEARANCES_LAYOUT;
    }
    protected override void ChangeLayout(int _layoutID)
    {
        // The state is stored first, so base.ChangeLayout and the handlers that follow see the new
        // layout.
        characterCreationState = (CharacterCreationState)_layoutID;
        ColorButton lastEditedButton = null;

        switch (characterCreationState)
        {
            case CharacterCreationState.GENDER_LAYOUT:
                // Each sub-layout is handed its committed button through SetLastButton. For color
                // grids that button is kept so its frame can be restored afterwards.
                genderLayout.SetLastButton(genderLayout.GetButtonByID(currentGenderID));
                break;
            case CharacterCreationState.SKIN_COLOR_LAYOUT:
                lastEditedButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
                editSkinLayout.SetLastButton(lastEditedButton);
                break;
            case CharacterCreationState.HAIR_STYLE_LAYOUT:
                editHairLayout.SetLastButton(editHairLayout.GetButtonByID(currentHairStyleID));
                break;
            case CharacterCreationState.HAIR_COLOR_LAYOUT:
                lastEditedButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
                editHairColorLayout.SetLastButton(lastEditedButton);
                break;
            case CharacterCreationState.EYES_COLOR_LAYOUT:
                lastEditedButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
                editEyesLayout.SetLastButton(lastEditedButton);
                break;
            case CharacterCreationState.CLOTH_COLOR_LAYOUT:
                lastEditedButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
                editClothLayout.SetLastButton(lastEditedButton);
                break;
            case CharacterCreationState.CAPE_COLOR_LAYOUT:
                lastEditedButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);
                editCapeLayout.SetLastButton(lastEditedButton);
                break;
            case CharacterCreationState.EDIT_NAME_LAYOUT:
                // Entering the name layout turns on the keyboard's typing cursor. Circle turns it
                // off again.
                vKeyboardLayout.typingCursor = true;
                break;
        }

        // Clears the active button before the base switch, so no button from the previous layout
        // stays current.
        currentActiveButton = null;
        base.ChangeLayout(_layoutID);
        // Frames are redrawn after the base switch, and then the committed color button is marked
        // again.
        ResetColorFrame();

        if (lastEditedButton != null) lastEditedButton.setSelectedFrame = true;
    }

    /// <summary>
    /// Redraws selection frames in every grid from the committed state. Color buttons are framed
    /// when their ID equals the committed index; spare buttons with ID -100 never match.
    /// </summary>
    void ResetColorFrame()
    {
        for (int j = 0; j < editSkinLayout.col; j++)
        {
            for (int k = 0; k < editSkinLayout.row; k++)
            {
                ColorButton btn = (ColorButton)editSkinLayout.GetButtonByPosition(j, k);
                btn.setSelectedFrame = (btn.id == currentSkinID);
            }
        }

        for (int j = 0; j < editHairColorLayout.col; j++)
        {
            for (int k = 0; k < editHairColorLayout.row; k++)
            {
                ColorButton btn = (ColorButton)editHairColorLayout.GetButtonByPosition(j, k);
                btn.setSelectedFrame = (btn.id == currentHairID);
            }
        }

        for (int j = 0; j < editEyesLayout.col; j++)
        {
            for (int k = 0; k < editEyesLayout.row; k++)
            {
                ColorButton btn = (ColorButton)editEyesLayout.GetButtonByPosition(j, k);
                btn.setSelectedFrame = (btn.id == currentEyesID);
            }
        }

        for (int j = 0; j < editClothLayout.col; j++)
        {
            for (int k = 0; k < editClothLayout.row; k++)
            {
                ColorButton btn = (ColorButton)editClothLayout.GetButtonByPosition(j, k);
                btn.setSelectedFrame = (btn.id == currentClothID);
            }
        }

        for (int j = 0; j < editCapeLayout.col; j++)
        {
            for (int k = 0; k < editCapeLayout.row; k++)
            {
                ColorButton btn = (ColorButton)editCapeLayout.GetButtonByPosition(j, k);
                btn.setSelectedFrame = (btn.id == currentCapeID);
            }
        }

        // Gender frames follow PlayerData.GENDER, not currentGenderID: column 0 is framed for male
        // and column 1 for female.
        for (int j = 0; j < genderLayout.col; j++)
        {
            CharacterCreationGenderButton btn = (CharacterCreationGenderButton)genderLayout.GetButtonByPosition(j, 0);
            btn.setSelectedFrame = false;

            if (j == 0 && PlayerData.GENDER == CharacterIDEnum.CharacterGender.MALE) btn.setSelectedFrame = true;
            if (j == 1 && PlayerData.GENDER == CharacterIDEnum.CharacterGender.FEMALE) btn.setSelectedFrame = true;
        }
        // Only row 0 of the hair grid is checked, where a button's ID is its column index.
        for (int j = 0; j < editHairLayout.col; j++)
        {
            CharacterCreationHairButton btn = (CharacterCreationHairButton)editHairLayout.GetButtonByPosition(j, 0);
            btn.setSelectedFrame = (btn.id == currentHairStyleID);
        }
    }

    void RandomColorCombination()
    {
        // On the edit menu every part is randomized; inside a sub-layout only that part is. For
        // example, with 5 skin colors, Range(0, 5) yields 0 to 4, all valid button IDs.
        if (characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT
        || characterCreationState == CharacterCreationState.SKIN_COLOR_LAYOUT)
        {
            currentSkinID = UnityEngine.Random.Range(0, totalSkinColor);
        }

        if (characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT
        || characterCreationState == CharacterCreationState.HAIR_COLOR_LAYOUT)
        {
            currentHairID = UnityEngine.Random.Range(0, totalHairColor);
        }

        if (characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT
        || characterCreationState == CharacterCreationState.EYES_COLOR_LAYOUT)
        {
            currentEyesID = UnityEngine.Random.Range(0, totalEyesColor);
        }

        if (characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT
        || characterCreationState == CharacterCreationState.CLOTH_COLOR_LAYOUT)
        {
            currentClothID = UnityEngine.Random.Range(0, totalClothColor);
        }

        if (characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT
        || characterCreationState == CharacterCreationState.CAPE_COLOR_LAYOUT)
        {
            currentCapeID = UnityEngine.Random.Range(0, totalCapeColor);
        }

        // Colors are read back from the buttons whose IDs were drawn. All five parts are repainted
        // and committed, including any that were not randomized.
        ColorButton skinButton = (ColorButton)editSkinLayout.GetButtonByID(currentSkinID);
        ColorButton hairColorButton = (ColorButton)editHairColorLayout.GetButtonByID(currentHairID);
        ColorButton eyesColorButton = (ColorButton)editEyesLayout.GetButtonByID(currentEyesID);
        ColorButton clothColornButton = (ColorButton)editClothLayout.GetButtonByID(currentClothID);
        ColorButton capeColorButton = (ColorButton)editCapeLayout.GetButtonByID(currentCapeID);
        currentSkinColor = skinButton.colorID;
        currentHairColor = hairColorButton.colorID;
        currentEyesColor = eyesColorButton.colorID;
        currentClothColor = clothColornButton.colorID;
        currentCapeColor = capeColorButton.colorID;

        characterCreationSprite.ChangeColor((int)CharacterCreationState.SKIN_COLOR_LAYOUT, currentSkinColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.HAIR_COLOR_LAYOUT, currentHairColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.EYES_COLOR_LAYOUT, currentEyesColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.CLOTH_COLOR_LAYOUT, currentClothColor);
        characterCreationSprite.ChangeColor((int)CharacterCreationState.CAPE_COLOR_LAYOUT, currentCapeColor);

        PlayerData.SKIN_COLOR = currentSkinColor;
        PlayerData.HAIR_COLOR = currentHairColor;
        PlayerData.EYES_COLOR = currentEyesColor;
        PlayerData.CLOTH_COLOR = currentClothColor;
        PlayerData.CAPE_COLOR = currentCapeColor;

        // The hair style is randomized only on the edit menu or the hair style layout. Gender is
        // never randomized.
        if (characterCreationState == CharacterCreationState.EDIT_APPEARANCES_LAYOUT
        || characterCreationState == CharacterCreationState.HAIR_STYLE_LAYOUT)
        {
            currentHairStyleID = UnityEngine.Random.Range(0, TOTAL_HAIR_STYLE);
        }
        
        // The style is committed and applied even when it was not randomized. ResetColorFrame then
        // moves every frame to the new choices.
        PlayerData.HAIR_STYLE_ID = currentHairStyleID;
        genderAndHairController.ChangeHair(currentHairStyleID);
        ResetColorFrame();
    }
    #endregion

    /// <summary>
    /// Order matters. Each value is a layout ID, menu button i opens value i + 1, and the color
    /// values double as sprite part indexes in ChangeColor.
    /// </summary>
    enum CharacterCreationState
    {
        EDIT_APPEARANCES_LAYOUT,
        GENDER_LAYOUT,
        SKIN_COLOR_LAYOUT,
        HAIR_STYLE_LAYOUT,
        HAIR_COLOR_LAYOUT,
        EYES_COLOR_LAYOUT,
        CLOTH_COLOR_LAYOUT,
        CAPE_COLOR_LAYOUT,
        EDIT_NAME_LAYOUT,
        CONFIRMATION,
        NAME_WARNING
    }
}

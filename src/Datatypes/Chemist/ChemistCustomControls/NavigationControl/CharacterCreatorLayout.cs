/*
 * Drives a character-creation menu laid out as one column of buttons in the grid base layout.
 * Setup binds the column's cells to gender, hair style, hair, eye, skin, outfit, cloak and name
 * buttons, and puts the serialized confirm button in the last cell. While a color button is
 * hovered, each navigation call adds its horizontal step to that category's palette index and
 * recolors the hair or body CharacterCreator before the base class moves the cursor. Pressing the
 * name or confirm button raises an event for outside listeners and then disables this layout.
 */
using UnityEngine;
using CharacterCreation;
using System;

public class CharacterCreatorLayout : ChemistGridUILayout
{
    [SerializeField] CharacterCreator hair;
    [SerializeField] CharacterCreator body;
    PlayerCharacter character;

    [SerializeField] ChemistCustomButton confirmButton;
    [SerializeField] KeyboardSystem virtualKeyboard;

    /// <summary>
    /// Each category keeps three parallel palettes, one per swap slot, and a single ID indexes all
    /// three. Only the first array's length sets the wrap-around, so the second and third arrays
    /// must be at least as long as the first.
    /// </summary>
    [SerializeField] Color[] hair1Color;
    [SerializeField] Color[] hair2Color;
    [SerializeField] Color[] hair3Color;
    int hairColorID = 0;

    [SerializeField] Color[] eye1Color;
    [SerializeField] Color[] eye2Color;
    [SerializeField] Color[] eye3Color;
    int eyeColorID = 0;

    [SerializeField] Color[] skin1Color;
    [SerializeField] Color[] skin2Color;
    [SerializeField] Color[] skin3Color;
    int skinColorID = 0;

    [SerializeField] Color[] robe1Color;
    [SerializeField] Color[] robe2Color;
    [SerializeField] Color[] robe3Color;
    int robeColorID = 0;

    [SerializeField] Color[] cloth1Color;
    [SerializeField] Color[] cloth2Color;
    [SerializeField] Color[] cloth3Color;
    int clothColorID = 0;

    /// <summary>
    /// Raised by the name button and the confirm button respectively, just before the layout
    /// disables itself.
    /// </summary>
    public EventHandler EditCharacterName;
    public EventHandler ConfirmEdit;

    CharacterCreationButton genderButton;
    CharacterCreationButton nameButton;
    CharacterCreationButton hairStyleButton;
    CharacterCreationButton hairColorButton;
    CharacterCreationButton eyesColorButton;
    CharacterCreationButton skinColorButton;
    CharacterCreationButton clothColorButton;
    CharacterCreationButton robeColorButton;

    /// <summary>
    /// Must run after the base setup so GetButtonByPosition can return the grid's buttons; cells
    /// (0, 0) to (0, 7) are cast to CharacterCreationButton, so the grid must produce that type
    /// there.
    /// </summary>
    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();

        // Cells are addressed as (x, y), so all of these buttons sit in column 0, rows 0 to 7.
        genderButton = (CharacterCreationButton)GetButtonByPosition(0, 0);
        genderButton.SetButtonIcon("UI_Icon_CreationGender");
        genderButton.ButtonInDevelopment();

        hairStyleButton = (CharacterCreationButton)GetButtonByPosition(0, 1);
        hairStyleButton.SetButtonIcon("UI_Icon_CreationHairStyle");
        hairStyleButton.ButtonInDevelopment();

        hairColorButton = (CharacterCreationButton)GetButtonByPosition(0, 2);
        hairColorButton.SetButtonIcon("UI_Icon_CreationHairColor");

        eyesColorButton = (CharacterCreationButton)GetButtonByPosition(0, 3);
        eyesColorButton.SetButtonIcon("UI_Icon_CreationEyeColor");

        skinColorButton = (CharacterCreationButton)GetButtonByPosition(0, 4);
        skinColorButton.SetButtonIcon("UI_Icon_CreationSkinColor");

        clothColorButton = (CharacterCreationButton)GetButtonByPosition(0, 5);
        clothColorButton.SetButtonIcon("UI_Icon_CreationOutfitColor");

        robeColorButton = (CharacterCreationButton)GetButtonByPosition(0, 6);
        robeColorButton.SetButtonIcon("UI_Icon_CreationCloakColor");

        nameButton = (CharacterCreationButton)GetButtonByPosition(0, 7);
        nameButton.OnButtonExecuted += OnNameButtonPress;
        nameButton.SetButtonIcon("UI_Icon_CreationNameA", true);
        nameButton.DisableArrow();

        // Cell (0, 8) starts as a grid-made button; it is moved off screen and destroyed, and its
        // array slot is given to confirmButton so grid navigation reaches confirm there instead.
        var dummyButton = (CharacterCreationButton)GetButtonByPosition(0, 8);
        dummyButton.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        Destroy(dummyButton);
        
        chemistButtonAr[0, 8] = confirmButton;
        confirmButton.OnButtonExecuted += OnConfirmButtonPress;
    }

    public override void ResetLayout()
    {
        base.ResetLayout();

        // The player is looked up only on the first reset and kept for later resets.
        if (character == null)
        {
            character = (PlayerCharacter)World.GET_PLAYER;
        }
    }

    /// <summary>
    /// Color changes happen here, before the base class resolves the move, so a horizontal press on
    /// a hovered color button both recolors and is passed on. A zero step still reapplies the
    /// current colors. Each block checks its own hover state, so more than one block may run in a
    /// single call.
    /// </summary>
    public override ChemistCustomButton GetButtonOnNavigate(int _x, int _y)
    {
        var genderID = genderButton.GetButtonHoverState;
        var hairStyleID = hairStyleButton.GetButtonHoverState;

        if (hairColorButton.GetButtonHoverState)
        {
            // A step past either end snaps to the opposite end: with four hair colors, ID 3 plus 1
            // gives 4 and becomes 0, and ID 0 minus 1 gives -1 and becomes 3.
            hairColorID += _x;
            if (hairColorID > this.hair1Color.Length - 1)
            {
                hairColorID = 0;
            }
            else if (hairColorID < 0)
            {
                hairColorID = this.hair1Color.Length - 1;
            }
            hair.SwapColor(CharacterCreator.SwapIndex.Hair_1, hair1Color[hairColorID]);
            hair.SwapColor(CharacterCreator.SwapIndex.Hair_2, hair2Color[hairColorID]);
            hair.SwapColor(CharacterCreator.SwapIndex.Hair_3, hair3Color[hairColorID]);

            // The label is one-based, so ID 0 shows "Type 1".
            hairColorButton.SetButtonContentText("Type " + (hairColorID + 1));
            hairColorButton.OnPropsChange(_x);

            Debug.Log("HAIR : "+hair);
            Debug.Log("CHANGE HAIR COLOR");
        }

        if (eyesColorButton.GetButtonHoverState)
        {
            eyeColorID += _x;
            if (eyeColorID > this.eye1Color.Length - 1)
            {
                eyeColorID = 0;
            }
            else if (eyeColorID < 0)
            {
                eyeColorID = this.eye1Color.Length - 1;
            }

            body.SwapColor(CharacterCreator.SwapIndex.Eye_1, eye1Color[eyeColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Eye_2, eye2Color[eyeColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Eye_3, eye3Color[eyeColorID]);

            eyesColorButton.SetButtonContentText("Type " + (eyeColorID + 1));
            eyesColorButton.OnPropsChange(_x);
        }

        if (skinColorButton.GetButtonHoverState)
        {
            skinColorID += _x;
            if (skinColorID > this.skin1Color.Length - 1)
            {
                skinColorID = 0;
            }
            else if (skinColorID < 0)
            {
                skinColorID = this.skin1Color.Length - 1;
            }

            body.SwapColor(CharacterCreator.SwapIndex.Skin_1, skin1Color[skinColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Skin_2, skin2Color[skinColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Skin_3, skin3Color[skinColorID]);
            // A skin change also writes the first skin color into the hair creator's Hair_4 slot,
            // so it affects both creators.
            hair.SwapColor(CharacterCreator.SwapIndex.Hair_4, skin1Color[skinColorID]);

            skinColorButton.SetButtonContentText("Type " + (skinColorID + 1));
            skinColorButton.OnPropsChange(_x);
        }

        if (clothColorButton.GetButtonHoverState)
        {
            clothColorID += _x;
            if (clothColorID > this.cloth1Color.Length - 1)
            {
                clothColorID = 0;
            }
            else if (clothColorID < 0)
            {
                clothColorID = this.cloth1Color.Length - 1;
            }

            body.SwapColor(CharacterCreator.SwapIndex.Cloth_1, cloth1Color[clothColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Cloth_2, cloth2Color[clothColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Cloth_3, cloth3Color[clothColorID]);

            clothColorButton.SetButtonContentText("Type " + (clothColorID + 1));
            clothColorButton.OnPropsChange(_x);
        }

        if (robeColorButton.GetButtonHoverState)
        {
            robeColorID += _x;
            if (robeColorID > this.robe1Color.Length - 1)
            {
                robeColorID = 0;
            }
            else if (robeColorID < 0)
            {
                robeColorID = this.robe1Color.Length - 1;
            }

            body.SwapColor(CharacterCreator.SwapIndex.Robe_1, robe1Color[robeColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Robe_2, robe2Color[robeColorID]);
            body.SwapColor(CharacterCreator.SwapIndex.Robe_3, robe3Color[robeColorID]);

            robeColorButton.SetButtonContentText("Type " + (robeColorID + 1));
            robeColorButton.OnPropsChange(_x);
        }

        return base.GetButtonOnNavigate(_x, _y);
    }

    /// <summary>
    /// Only updates the name button's label; the stored player character is not touched here.
    /// </summary>
    public void SetCharacterName(string _name)
    {
        nameButton.SetButtonContentText(_name);
    }

    void OnNameButtonPress(object sender, EventArgs e)
    {
        // Listeners run before DisableLayout, while this layout is still enabled.
        EditCharacterName?.Invoke(this, EventArgs.Empty);
        DisableLayout();
    }

    void OnConfirmButtonPress(object sender, EventArgs e)
    {
        ConfirmEdit?.Invoke(this, EventArgs.Empty);
        DisableLayout();
    }
}

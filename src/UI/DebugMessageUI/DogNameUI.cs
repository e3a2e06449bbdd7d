/*
 * Name-entry screen with three layouts: 0 the virtual keyboard, 1 a confirmation, and 2 a warning.
 * The ChangeLayout override casts the layout id into the state enum, so layout ids must match the
 * enum order. Keyboard callbacks move on to confirmation, after storing the typed name in
 * PlayerData.dogName, or to the warning. The face-button handlers then act according to the
 * current state.
 */
using UnityEngine;

public class DogNameUI : ChemistCustomUI
{
    /// <summary>
    /// The values are cast from layout ids 0, 1 and 2 in ChangeLayout, so their order must stay in
    /// step with the layouts.
    /// </summary>
    private enum DogNameUIState
    {
        EDIT_NAME,
        CONFIRMATION,
        NAME_WARNING
    }

    private DogNameUIState dogNameUIState;

    private VKeyboardLayout vKeyboardLayout;

    private ChemistButtonLayoutData confirmLayout;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetVKeyboardLayout();
        SetConfimationLayout();
        // The default name is set at init and again on every Call, so each opening starts from it.
        vKeyboardLayout.SetDefaultName("Noxe");
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        HideLayout(-1);
        ShowLayout(0);
        ChangeLayout(0);
        vKeyboardLayout.SetDefaultName("Noxe");
    }

    private void SetVKeyboardLayout()
    {
        vKeyboardLayout = (VKeyboardLayout)GetLayoutByID(0);

        vKeyboardLayout.EditNameComplete = EditNameComplete;

        vKeyboardLayout.EditNameWarning = EditNameWarning;
    }

    private void EditNameComplete(object s, System.EventArgs e)
    {
        // The name is saved before confirmation. Going back from confirmation with circle does not
        // restore the earlier dogName.
        PlayerData.dogName = vKeyboardLayout.GetName;
        vKeyboardLayout.typingCursor = false;

        ChangeLayout(1);
        ShowLayout(1);
    }

    private void EditNameWarning(object s, System.EventArgs e)
    {
        ShowLayout(2);
        ChangeLayout(2);
    }

    private void SetConfimationLayout()
    {
        confirmLayout = GetLayoutByID(1);
        confirmLayout.Hide();
    }

    /// <summary>
    /// In edit state X defers to the base handler. In confirmation it calls the base circle
    /// handler. In the warning state it hides the warning and returns to editing.
    /// </summary>
    public override void OnXButtonPress()
    {
        switch (dogNameUIState)
        {
            case DogNameUIState.EDIT_NAME:
                base.OnXButtonPress();
                break;
            case DogNameUIState.CONFIRMATION:
                base.OnCircleButtonPress();
                break;
            case DogNameUIState.NAME_WARNING:
                HideLayout(2);
                ChangeLayout(0);

                break;
        }
    }

    /// <summary>
    /// Circle does nothing while editing or while the warning is shown. In confirmation it returns
    /// to the keyboard.
    /// </summary>
    public override void OnCircleButtonPress()
    {
        switch (dogNameUIState)
        {
            case DogNameUIState.EDIT_NAME:
                
                break;
            case DogNameUIState.CONFIRMATION:
                HideLayout(1);
                ShowLayout(0);
                ChangeLayout(0);
                break;
        }
    }

    /// <summary>
    /// Square deletes one character, and only while editing.
    /// </summary>
    public override void OnSquareButtonPress()
    {
        switch (dogNameUIState)
        {
            case DogNameUIState.EDIT_NAME:
                vKeyboardLayout.Backspace();
                break;
        }
    }

    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);
        dogNameUIState = (DogNameUIState)_id;
    }
}

/*
 * Runs the settings menu as a small state machine whose state is the ID of the layout on show: the
 * settings list, controller bindings, keyboard bindings and two confirmation dialogs. Init fetches
 * the layouts by ID and wires their button callbacks, and each Call refreshes all three pages and
 * selects the first setting. Navigate, OnXButtonPress and OnCircleButtonPress each switch on the
 * current state, which only ChangeLayout and the keyboard confirmation branches assign, so
 * ShowLayout alone does not change how input is handled. The binding edit handlers disable input,
 * and the completion handler re-enables it after refreshing both binding pages.
 */
using UnityEngine;
using Cinemachine;
using System.Collections.Generic;
using TMPro;
using Pathfinding;
using GlobalEnum;

using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;
using I2.Loc;
public class SettingsUI : ChemistCustomUI
{
    /// <summary>
    /// Member order must match the layout IDs, because ChangeLayout casts the ID straight to this
    /// enum: 0 settings list, 1 controller, 2 keyboard, 3 quit confirmation, 4 the keyboard
    /// confirmation that OnCircleButtonPress shows.
    /// </summary>
    private enum SettingsState
    {
        SETTINGS,
        CONTROLLER,
        KEYBOARD,
        QUIT_CONFIRMATION,
        KEYBOARD_SETTING_CONFIRMATION,
    }

    private SettingsState settingsState;

    #region Layout & Button Reference
    private ChemistButtonLayoutData settingsLayout;
    private ChemistButtonLayoutData defaultConfirmLayout;
    private ChemistButtonLayoutData keyboardConfirmationLayout;
    [SerializeField]
    private ChemistButtonLayoutData layoutLuna;

    private ControllerSettingLayout controllerSettingLayout;
    private KeyboardControlLayout keyboardSettingLayout;
    /// <summary>
    /// Row that horizontal input adjusts; the hover callback sets it and each Call resets it to the
    /// top row.
    /// </summary>
    private SettingButton currentSettingsButton;
    #endregion

    private int defaultWidth;
    private int defaultHeight;
    private FullScreenMode defaultMode;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetSettingsLayout();
        SetControllerLayout();
        SetKeyboardLayout();

        defaultConfirmLayout = GetLayoutByID(3);


        // Screen size and mode captured at setup become the values SetSettingsDefault restores.
        defaultWidth = Screen.currentResolution.width;
        defaultHeight = Screen.currentResolution.height;
        defaultMode = Screen.fullScreenMode;


        SettingsManager.REFRESH_AUDIO();
        // Language changes redraw every label on all three pages through OnLanguageChange.
        LocalizationManager.OnLocalizeEvent += OnLanguageChange;
    }

    private void OnLanguageChange() {
        RefreshSettingsLanguage();
        RefreshControllerLayout();
        RefreshKeyboardLayout();
    }


    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        RefreshSettings();
        RefreshControllerLayout();
        RefreshKeyboardLayout();

        // Default Selected
        currentSettingsButton = (SettingButton)settingsLayout.GetButtonByPosition(0, 0);
    }

    #region Settings Layout & Button
    private void SetSettingsLayout()
    {
        settingsLayout = GetLayoutByID(0);
        // Setting buttons sit in column 0, one per row, and each reports hover to
        // SelectSettingsButton so Navigate knows which setting to change.
        for (int n = 0; n < settingsLayout.row; n++)
        {
            ((SettingButton)settingsLayout.GetButtonByPosition(0, n)).OnButtonHovered = SelectSettingsButton;
        }
    }
    #endregion

    #region Controller Layout & Button
    private void SetControllerLayout()
    {
        controllerSettingLayout = (ControllerSettingLayout)GetLayoutByID(1);
        for (int x = 0; x < controllerSettingLayout.col; x++)
        {
            for (int y = 0; y < controllerSettingLayout.row; y++)
            {
                ControllerInfoButton controllerInfoButton = (ControllerInfoButton)controllerSettingLayout.GetButtonByPosition(x, y);
            }
        }
    }

    private void RefreshControllerLayout() {
        controllerSettingLayout.RefreshLayout();
        Debug.Log("CONTROL REFRESH!");
    }

    private void SetControllerButton(object s, EventArgs e)
    {
        ControllerInfoButton controllerInfoButton = (ControllerInfoButton)s;
        InControl.PlayerAction playerAction = controllerInfoButton.GetPlayerAction;
        DisableControl();
        controllerInfoButton.ShowHintInfo();

        // Removing before adding keeps a single handler attached even when the same action is
        // rebound again.
        playerAction.OnBindingsChanged -= RefreshControllerLayout;
        playerAction.OnBindingsChanged += RefreshControllerLayout;
        playerAction.ListenForBinding();
    }

    private void OnBindingComplete(object s, EventArgs e)
    {
        // The 0.2 s tween is only a timer; the layouts refresh and input returns once it
        // completes.
        LeanTween.value(0.0f, 1.0f, 0.2f).setOnComplete(() =>
        {
            controllerSettingLayout.RefreshLayout();
            keyboardSettingLayout.RefreshLayout();
            EnableControl();
        });

    }
    #endregion

    #region Keyboard Layout & Button
    private void SetKeyboardLayout()
    {
        keyboardSettingLayout = (KeyboardControlLayout)GetLayoutByID(2);
        for (int x = 0; x < keyboardSettingLayout.col; x++)
        {
            for (int y = 0; y < keyboardSettingLayout.row; y++)
            {
                keyboardSettingLayout.GetButtonByPosition(x, y).OnButtonExecuted = ChangeKeyboardControl;
            }
        }
    }

    private void RefreshKeyboardLayout()
    {
        keyboardSettingLayout.RefreshLayout();
    }

    private void SetKeyboardButton(object s, EventArgs e)
    {
        ControllerInfoButton controllerInfoButton = (ControllerInfoButton)s;
        InControl.PlayerAction playerAction = controllerInfoButton.GetPlayerAction;
        DisableControl();
        controllerInfoButton.ShowHintInfo();

        playerAction.OnBindingsChanged -= RefreshKeyboardLayout;
        playerAction.OnBindingsChanged += RefreshKeyboardLayout;
        // Waits for a new input that replaces the action's second binding, index 1, so that
        // binding must exist.
        playerAction.ListenForBindingReplacing(playerAction.Bindings[1]);
    }

    private void ChangeKeyboardControl(object s, EventArgs e) {
        keyboardSettingLayout.ChangeKeyboardControl();
    }
    #endregion

    #region Refresh
    private void RefreshSettings() {
        // Each row rebuilds its label, reloads its stored value and drops its highlight, then the
        // cursor returns to the first row.
        for (int n = 0; n < settingsLayout.row; n++)
        {
            SettingButton settingButton = (SettingButton)settingsLayout.GetButtonByPosition(0, n);
            settingButton.RefreshButton();
            settingButton.LoadSettings();
            settingButton.OnCursorLeave();
        }
        settingsLayout.SetLayoutColumnAndRow(0, 0);
    }

    private void RefreshSettingsLanguage() {
        for (int n = 0; n < settingsLayout.row; n++) {
            SettingButton settingButton = (SettingButton)settingsLayout.GetButtonByPosition(0, n);
            settingButton.RefreshButton();
        }
    }
    #endregion



    #region Settings Button Logic
    private void SelectSettingsButton(object s, EventArgs e)
    {
        currentSettingsButton = (SettingButton)s;
    }

    private void ApplyTemporaryScreenSettings(object s, EventArgs e)
    {
    }

    private void ApplySettings(object s, EventArgs e) {
        base.OnCircleButtonPress();
    }

    private void SetSettingsDefault()
    {
        Chemist_SFX.SET_DEFAULT_VOLUME();
        // Restores default volumes and the resolution and mode recorded in InitChemistCustomUI.
        Screen.SetResolution(defaultWidth, defaultHeight, defaultMode);
    }
    #endregion

    public void SelectSettingLayout(int _temp)
    {
        // Hides every layout (-1) before showing the requested one, then updates the state through
        // ChangeLayout.
        HideLayout(-1);
        ShowLayout(_temp);
        ChangeLayout(_temp);
    }

    public override void Navigate(int _x, int _y)
    {
        switch (settingsState)
        {
            case SettingsState.SETTINGS:
                base.Navigate(_x, _y);
                // Only a nonzero horizontal step reaches the current setting's SetSettings, passed
                // as is; vertical steps only move the cursor.
                if (_x != 0)
                {
                    currentSettingsButton.SetSettings(_x);
                }
                break;
            // Navigation is ignored on the other pages and dialogs here.
            default:
                break;
        }
    }

    public override void OnXButtonPress()
    {
        switch (settingsState)
        {
            case SettingsState.SETTINGS:
            case SettingsState.CONTROLLER:
                base.OnXButtonPress();
                break;
            // On the keyboard page X switches the keyboard scheme instead of running the default
            // press.
            case SettingsState.KEYBOARD:
                keyboardSettingLayout.ChangeKeyboardControl();
                break;
            case SettingsState.KEYBOARD_SETTING_CONFIRMATION:
                // X confirms the scheme change: it hides the dialog and runs the base circle
                // handler.
                HideLayout(4);
                base.OnCircleButtonPress();
                break;
            case SettingsState.QUIT_CONFIRMATION:
                FungsiJagat.BACK_TO_TITLE();
                break;

        }
    }


    protected override void Remove()
    {
        base.Remove();
    }


    public override void OnCircleButtonPress()
    {
        switch (settingsState) {
            case SettingsState.SETTINGS:
            case SettingsState.CONTROLLER:
            case SettingsState.QUIT_CONFIRMATION:
                base.OnCircleButtonPress();
                break;
            case SettingsState.KEYBOARD:
                // Leaving the keyboard page with a scheme other than the active one asks for
                // confirmation first; leaving with the same scheme goes straight to the base
                // handler.
                if (keyboardSettingLayout.GetSelectedKeyboardID != ControllerManager.GET_CURRENT_SETTINGS_TYPE)
                {
                    ShowLayout(4);
                    settingsState = SettingsState.KEYBOARD_SETTING_CONFIRMATION;
                }
                else
                {
                    base.OnCircleButtonPress();
                }
                break;
            case SettingsState.KEYBOARD_SETTING_CONFIRMATION:
                // Circle cancels the dialog and returns to the keyboard page.
                HideLayout(4);
                settingsState = SettingsState.KEYBOARD;
                break;
        }
    }

    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);

        settingsState = (SettingsState)_id;
        // Entering the controller or keyboard page applies that device's bindings through
        // ControllerManager.
        switch (settingsState) {
            case SettingsState.CONTROLLER:
                ControllerManager.SET_CONTROLLER_BINDING();
                break;
            case SettingsState.KEYBOARD:
                ControllerManager.SET_KEYBOARD_BINDING();
                break;
        }
    }
}

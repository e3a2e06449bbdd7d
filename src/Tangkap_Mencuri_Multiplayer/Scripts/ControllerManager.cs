/*
 * Central static hub for InControl input: INIT builds one ControllerActions set and two rebinding
 * option sets, one for gamepads and one for keyboards. Their callbacks swap a conflicting binding
 * back onto the action that lost it. INIT also fills sprite-name tables for each device style,
 * sets repeat and threshold values, and loads keyboard layouts from Resources and saved settings.
 * Registered IControllable objects are turned on and off by SWITCH_CONTROL so only those of the
 * chosen control type run, and the type being left is kept for RETURN_TO_PREVIOUS_CONTROL. Nearly
 * every member dereferences controller, so INIT must run first; GET_CONTROLLER runs it lazily. The
 * remapping fields at the end are shared between the binding-found and binding-ended callbacks of
 * one listen session.
 */
using InControl;
using System.Collections.Generic;
using System;
using UnityEngine;

public static class ControllerManager
{
    /// <summary>
    /// Every IControllable handed to ASSIGN_CONTROLLER, in registration order; nothing checks for
    /// duplicates, so one registered twice is disabled and enabled twice per switch.
    /// </summary>
    private static List<IControllable> CONTROLLER_LIST = new List<IControllable>();
    /// <summary>
    /// The control type that was active before the latest switch; it starts at GAME and
    /// RESET_CONTROLLER puts it back to GAME.
    /// </summary>
    private static ControllerEnum.ControlType PREVIOUS_CONTROL = ControllerEnum.ControlType.GAME;

    const string ANALOG_ALL_DIRECTION = "ANALOG_ALL_DIRECTION";
    const string ANALOG_VECTICAL = "ANALOG_VERTICAL";
    const string ANALOG_HORIZONTAL = "ANALOG_HORIZONTAL";
    /// <summary>
    /// Used as a synthetic dictionary key rather than a binding name; each per-device sprite table
    /// maps it to a directional-pad or direction icon.
    /// </summary>
    const string QUEST_NAVIGATION = "QUEST_NAVIGATION";

    /// <summary>
    /// Set by ASSIGN_CONTROLLER when a UI-type controllable registers; the two-argument
    /// SWITCH_CONTROL and BACK_TO_PREVIOUS_MENU dereference it, so a UI controller must be assigned
    /// before either is called.
    /// </summary>
    static UIController UI_CONTROLLER;

    /// <summary>
    /// The single action set, created once in INIT; while it is null INIT has not run, and INIT
    /// uses that to skip a second initialisation.
    /// </summary>
    static ControllerActions controller { get; set; }

    /// <summary>
    /// Holds the enum's default value until the first SWITCH_CONTROL, which is compared against to
    /// skip redundant switches.
    /// </summary>
    private static ControllerEnum.ControlType LAST_ACTIVE_CONTROL_TYPE;

    // Controller Binding Setting
    private static BindingListenOptions CONTROLLER_BINDING_OPTION;  // controller binding setting

    // Keyboard Binding Setting
    private static BindingListenOptions KEYBOARD_BINDING_OPTION;    // keyboard binding setting

    // Controller Sprite Dict
    static Dictionary<string, string> controllerSpriteDict;
    /// <summary>
    /// Each sprite table maps a binding name (an InputControlType name such as "Action1", or a key
    /// display name such as "Up Arrow") to a sprite name; GET_CONTROLLER_SPRITE chooses the table.
    /// </summary>
    static Dictionary<string, string> keyboardSpriteDict;
    static Dictionary<string, string> xboxSpriteDict;
    static Dictionary<string, string> switchSpriteDict;
    static Dictionary<string, string> PS4SpriteDict;
    static Dictionary<string, string> PS5SpriteDict;

    /// <summary>
    /// Starts as GAME_PAD and changes only through DeviceChange; it decides whether sprite lookups
    /// use a gamepad table or the keyboard table.
    /// </summary>
    static ControllerEnum.ControllerDevice currentActiveDevice = ControllerEnum.ControllerDevice.GAME_PAD;

    private static bool _controlActive;

    /// <summary>
    /// Runs once: creates the action set, configures both listen option sets, builds sprite tables,
    /// tunes action timing, then loads keyboard presets and applies saved keyboard settings. The
    /// presets must be loaded before LOAD_KEYBOARD_CONTROL, which can read them.
    /// </summary>
    public static void INIT()
    {
        // A second call returns here, so bindings changed at runtime are not reset by calling INIT
        // again.
        if (controller != null)
            return;

        // The action set is built from joystick bindings; keyboard keys are set later by
        // LOAD_KEYBOARD_CONTROL replacing each action's first binding.
        controller = ControllerActions.CreateWithJoystickBindings();
        // While a rebind is being listened for, actions report no input, so the key pressed to
        // rebind does not also fire its old action.
        controller.PreventInputWhileListeningForBinding = true;

        // INIT Controller Binding Setting
        CONTROLLER_BINDING_OPTION = new BindingListenOptions();
        CONTROLLER_BINDING_OPTION.IncludeKeys = false;                   // exclude keys
        CONTROLLER_BINDING_OPTION.IncludeMouseButtons = false;           // exclude mouse buttons
        CONTROLLER_BINDING_OPTION.IncludeMouseScrollWheel = false;           // exclude mouse scroll wheel
        CONTROLLER_BINDING_OPTION.AllowDuplicateBindingsPerSet = true;   // allow duplicate bindings on the same action set
        CONTROLLER_BINDING_OPTION.UnsetDuplicateBindingsOnSet = true;  // unbind a found, duplicate binding instead of stopping
        CONTROLLER_BINDING_OPTION.MaxAllowedBindings = 4;                // limit the max allowed bindings each player can have to 4
        // Gamepad candidate filter: returning false rejects the candidate and InControl keeps
        // listening, returning true accepts it.
        CONTROLLER_BINDING_OPTION.OnBindingFound = (action, binding) =>
        {
            // Handle targetted binding check
            if (binding == new DeviceBindingSource(InputControlType.DPadUp)
            || binding == new DeviceBindingSource(InputControlType.DPadDown)
            || binding == new DeviceBindingSource(InputControlType.DPadLeft)
            || binding == new DeviceBindingSource(InputControlType.DPadRight)

            || binding == new DeviceBindingSource(InputControlType.LeftStickUp)
            || binding == new DeviceBindingSource(InputControlType.LeftStickDown)
            || binding == new DeviceBindingSource(InputControlType.LeftStickLeft)
            || binding == new DeviceBindingSource(InputControlType.LeftStickRight)

            || binding == new DeviceBindingSource(InputControlType.RightStickUp)
            || binding == new DeviceBindingSource(InputControlType.RightStickDown)
            || binding == new DeviceBindingSource(InputControlType.RightStickLeft)
            || binding == new DeviceBindingSource(InputControlType.RightStickRight)
            || binding == new DeviceBindingSource(InputControlType.LeftStickButton)
            || binding == new DeviceBindingSource(InputControlType.RightStickButton)
            )
            {
                // Directional-pad directions, stick directions and both stick buttons are refused
                // so they stay on their navigation and movement actions.
                return false;
            }

            // Handle change
            targetBind = action.Bindings[0];    // save binding before change
            // Before the rebound action takes the new control, every action in the set that
            // already holds it loses it; its first binding is kept in targetBind beforehand. If
            // several actions held it, only the last one found is remembered in targetAction.
            foreach (PlayerAction p in controller.Actions)
            {
                if (p.HasBinding(binding))
                {
                    p.RemoveBinding(binding);
                    targetAction = p;
                }
            }

            // Replaces only the first binding, so the action must already have at least one
            // binding or the index throws.
            action.ReplaceBinding(action.Bindings[0], binding); // set only 1 binding

            // Accepting the candidate lets the session finish, which leads to OnBindingEnded and
            // the swap back below.
            return true;
        };

        // Finishes the swap: the action that lost the control gets the rebound action's old
        // binding at index 0. Example: Confirm on Action1 and Cancel on Action2; rebinding Confirm
        // to Action2 saves Action1, strips Action2 from Cancel, gives Confirm Action2, and here
        // inserts Action1 into Cancel.
        CONTROLLER_BINDING_OPTION.OnBindingEnded = action =>
        {
            // Null when no other action held the chosen control, in which case nothing is given
            // back.
            if (targetAction != null)
            {
                targetAction.InsertBindingAt(0, targetBind);
            }

            // Cleared so the next session cannot reuse this session's swap target.
            targetAction = null;

            // Listeners receive the boolean true as sender and empty args, so they cannot tell
            // which action changed.
            if (OnBindingComplete != null)
            {
                OnBindingComplete(true, EventArgs.Empty);
            }
        };

        // INIT Keyboard Binding Setting
        KEYBOARD_BINDING_OPTION = new BindingListenOptions();
        KEYBOARD_BINDING_OPTION.IncludeControllers = false;                   // exclude controllers
        KEYBOARD_BINDING_OPTION.IncludeKeys = true;           // include keys
        KEYBOARD_BINDING_OPTION.IncludeMouseButtons = false;           // exclude mouse buttons
        KEYBOARD_BINDING_OPTION.AllowDuplicateBindingsPerSet = true;   // allow duplicate bindings on the same action set
        KEYBOARD_BINDING_OPTION.UnsetDuplicateBindingsOnSet = true;  // unbind a found, duplicate binding instead of stopping
        KEYBOARD_BINDING_OPTION.MaxAllowedBindings = 4;                // limit the max allowed bindings each player can have to 4
        // Keyboard candidate filter, checked in order: Escape cancels the session, Return is
        // refused, the current movement keys are refused, and anything else is swapped within the
        // rebound action's category.
        KEYBOARD_BINDING_OPTION.OnBindingFound = (action, binding) =>
        {
            // Both lists are built fresh on each call, so Contains compares against the actions
            // the set holds right now.
            List<PlayerAction> actionList = GET_INGAME_KEYBOARD_CONFIG_LIST;
            List<PlayerAction> UIActionlist = GET_UI_KEYBOARD_CONFIG_LIST;
            List<PlayerAction> bindingActionlist;

            // Defaults to the in-game list; an action in neither list, such as ACTION_2_BUTTON,
            // has its duplicates searched among the in-game actions.
            bindingActionlist = actionList;

            // Back
            if (binding == new KeyBindingSource(Key.Escape))
            {
                // Escape ends listening here and raises OnBindingCancel, so it can never itself
                // become a binding.
                action.StopListeningForBinding();
                if (OnBindingCancel != null)
                {
                    OnBindingCancel(true, EventArgs.Empty);
                }
                return false;
            }

            // Reserved key
            if (binding == new KeyBindingSource(Key.Return))
            {
                // Return is kept out of remapping; the refusal raises OnBindingFail and listening
                // goes on because false is returned.
                Debug.Log("CANT BIND THIS KEY");
                if (OnBindingFail != null)
                {
                    OnBindingFail(true, EventArgs.Empty);
                }
                return false;
            }

            // The keys reserved for movement follow keyboardMovementType: 0 means WASD, any other
            // value means the arrow keys, the same split SET_KEYBOARD_MOVEMENT uses.
            List<Key> mov_list = new List<Key>();

            if (keyboardMovementType == 0)
            {
                mov_list.Add(Key.W);
                mov_list.Add(Key.A);
                mov_list.Add(Key.S);
                mov_list.Add(Key.D);
            }
            else
            {
                mov_list.Add(Key.UpArrow);
                mov_list.Add(Key.LeftArrow);
                mov_list.Add(Key.DownArrow);
                mov_list.Add(Key.RightArrow);
            }

            // Any match with a movement key is refused with OnBindingFail, so an action can never
            // share a key with movement.
            for (int i = 0; i < mov_list.Count; i++)
            {
                if (binding == new KeyBindingSource(mov_list[i]))
                {
                    if (OnBindingFail != null)
                    {
                        OnBindingFail(true, EventArgs.Empty);
                    }
                    return false;
                }
            }

            // Check If Need To Switch Action In Different Category (Game And UI)
            if (actionList.Contains(action)) { bindingActionlist = actionList; }
            // The UI check runs second, so an action found in both lists would be treated as a UI
            // action.
            if (UIActionlist.Contains(action)) { bindingActionlist = UIActionlist; }

            // Fetch Target Action That Found The duplicate Binds
            targetBind = action.Bindings[0];    // save binding before change

            // Unlike the gamepad callback, the replacement happens before the duplicate scan,
            // which is why the scan must skip the rebound action itself.
            action.ReplaceBinding(action.Bindings[0], binding);

            // Reset so a target from an earlier session is not applied if no duplicate is found
            // now.
            targetAction = null;

            // Only the action's own category is searched, so a key may be shared between an
            // in-game action and a UI action. Example: rebinding Confirm to the key on PETAK
            // leaves PETAK with that key too.
            foreach (PlayerAction p in bindingActionlist)
            {
                if (p.HasBinding(binding))
                {
                    // if binding is duplicated and not the same action as current binder
                    if (p != action)
                    {
                        targetAction = p;
                        p.RemoveBinding(binding);
                        // Stops at the first other holder, so only one action loses the key and
                        // receives the old binding in OnBindingEnded.
                        break;
                    }
                }
            }

            return true;
        };

        // Same swap-back as the gamepad options: the displaced action receives the rebound
        // action's previous key at index 0.
        KEYBOARD_BINDING_OPTION.OnBindingEnded = action =>
        {
            if (targetAction != null)
            {
                targetAction.InsertBindingAt(0, targetBind);
            }

            targetAction = null;

            if (OnBindingComplete != null)
            {
                OnBindingComplete(true, EventArgs.Empty);
            }
        };

        // Keyboard rebinding is the default after INIT; SET_CONTROLLER_BINDING and
        // SET_KEYBOARD_BINDING swap the options before a listen.
        controller.ListenOptions = KEYBOARD_BINDING_OPTION;

        // INIT CONTROLLER SPRITE DICT
        SetKeyboardIconSprite();
        // These per-style tables are the ones GET_CONTROLLER_SPRITE consults.
        SetXboxControllerIconSprite();
        SetSwitchControllerIconSprite();
        SetPS4ControllerIconSprite();
        SetPS5ControllerIconSprite();

        // Mixes Xbox gamepad names and keyboard key names in one table; Dictionary.Add throws on a
        // repeated key, so every key added here must differ.
        controllerSpriteDict = new Dictionary<string, string>();

        controllerSpriteDict.Add(InputControlType.Action1.ToString(), "UI_Control_Xbox_A");
        controllerSpriteDict.Add(InputControlType.Action2.ToString(), "UI_Control_Xbox_B");
        controllerSpriteDict.Add(InputControlType.Action3.ToString(), "UI_Control_Xbox_X");
        controllerSpriteDict.Add(InputControlType.Action4.ToString(), "UI_Control_Xbox_Y");

        controllerSpriteDict.Add(InputControlType.LeftBumper.ToString(), "UI_Control_Xbox_LB");
        controllerSpriteDict.Add(InputControlType.LeftTrigger.ToString(), "UI_Control_Xbox_LT");
        controllerSpriteDict.Add(InputControlType.RightBumper.ToString(), "UI_Control_Xbox_RB");
        controllerSpriteDict.Add(InputControlType.RightTrigger.ToString(), "UI_Control_Xbox_RT");
        controllerSpriteDict.Add(InputControlType.RightStickButton.ToString(), "UI_Control_Xbox_R3");

        controllerSpriteDict.Add(InputControlType.Start.ToString(), "UI_Control_Xbox_Start");
        controllerSpriteDict.Add(InputControlType.Select.ToString(), "UI_Control_Xbox_Select");

        // Menu/View and the command buttons share the Start/Select sprites, so a pad that reports
        // either naming shows the same icon.
        controllerSpriteDict.Add(InputControlType.Menu.ToString(), "UI_Control_Xbox_Start");
        controllerSpriteDict.Add(InputControlType.View.ToString(), "UI_Control_Xbox_Select");

        controllerSpriteDict.Add(InputControlType.RightCommand.ToString(), "UI_Control_Xbox_Start");
        controllerSpriteDict.Add(InputControlType.LeftCommand.ToString(), "UI_Control_Xbox_Select");

        // Keyboard Key

        controllerSpriteDict.Add("Up Arrow", "UI_Control_Keyboard_Up");
        // Keyboard keys use the spaced display names of key bindings, the form
        // GET_CURRENT_KEYBOARD_KEY strips spaces from before parsing.
        controllerSpriteDict.Add("Down Arrow", "UI_Control_Keyboard_Down");
        controllerSpriteDict.Add("Left Arrow", "UI_Control_Keyboard_Left");
        controllerSpriteDict.Add("Right Arrow", "UI_Control_Keyboard_Right");

        controllerSpriteDict.Add("A", "UI_Control_Keyboard_A");
        controllerSpriteDict.Add("B", "UI_Control_Keyboard_B");
        controllerSpriteDict.Add("C", "UI_Control_Keyboard_C");
        controllerSpriteDict.Add("D", "UI_Control_Keyboard_D");
        controllerSpriteDict.Add("E", "UI_Control_Keyboard_E");
        controllerSpriteDict.Add("F", "UI_Control_Keyboard_F");
        controllerSpriteDict.Add("G", "UI_Control_Keyboard_G");
        controllerSpriteDict.Add("H", "UI_Control_Keyboard_H");
        controllerSpriteDict.Add("I", "UI_Control_Keyboard_I");
        controllerSpriteDict.Add("J", "UI_Control_Keyboard_J");
        controllerSpriteDict.Add("K", "UI_Control_Keyboard_K");
        controllerSpriteDict.Add("L", "UI_Control_Keyboard_L");
        controllerSpriteDict.Add("M", "UI_Control_Keyboard_M");
        controllerSpriteDict.Add("N", "UI_Control_Keyboard_N");
        controllerSpriteDict.Add("O", "UI_Control_Keyboard_O");
        controllerSpriteDict.Add("P", "UI_Control_Keyboard_P");
        controllerSpriteDict.Add("Q", "UI_Control_Keyboard_Q");
        controllerSpriteDict.Add("R", "UI_Control_Keyboard_R");
        controllerSpriteDict.Add("S", "UI_Control_Keyboard_S");
        controllerSpriteDict.Add("T", "UI_Control_Keyboard_T");
        controllerSpriteDict.Add("U", "UI_Control_Keyboard_U");
        controllerSpriteDict.Add("V", "UI_Control_Keyboard_V");
        controllerSpriteDict.Add("W", "UI_Control_Keyboard_W");
        controllerSpriteDict.Add("X", "UI_Control_Keyboard_X");
        controllerSpriteDict.Add("Y", "UI_Control_Keyboard_Y");
        controllerSpriteDict.Add("Z", "UI_Control_Keyboard_Z");

        controllerSpriteDict.Add("Left Shift", "UI_Control_Keyboard_Shift_L");
        controllerSpriteDict.Add("Right Shift", "UI_Control_Keyboard_Shift_R");
        controllerSpriteDict.Add("Left Alt", "UI_Control_Keyboard_Alt_L");
        controllerSpriteDict.Add("Right Alt", "UI_Control_Keyboard_Alt_R");
        controllerSpriteDict.Add("Tab", "UI_Control_Keyboard_Tab");
        controllerSpriteDict.Add("Space", "UI_Control_Keyboard_Space");
        controllerSpriteDict.Add("Escape", "UI_Control_Keyboard_ESC");

        #region INIT Action Setting
        // IN GAME
        controller.Left.FirstRepeatDelay = 0.3f;
        // After 0.3 s held, the action repeats every 0.1 s: held for 1 s it repeats at 0.3, 0.4 …
        // 1.0 s, eight times. With StateThreshold 0.5 it counts as pressed only when its value is
        // above 0.5, so a slight stick tilt does not move.
        controller.Left.RepeatDelay = 0.1f;
        controller.Left.Sensitivity = 0.5f;
        controller.Left.StateThreshold = 0.5f;

        controller.Right.FirstRepeatDelay = 0.3f;
        controller.Right.RepeatDelay = 0.1f;
        controller.Right.Sensitivity = 0.5f;
        controller.Right.StateThreshold = 0.5f;

        controller.Up.FirstRepeatDelay = 0.3f;
        controller.Up.RepeatDelay = 0.1f;
        controller.Up.Sensitivity = 0.5f;
        controller.Up.StateThreshold = 0.5f;

        controller.Down.FirstRepeatDelay = 0.3f;
        controller.Down.RepeatDelay = 0.1f;
        controller.Down.Sensitivity = 0.5f;
        controller.Down.StateThreshold = 0.5f;

        // UI
        controller.SHORTCUT_LEFT.FirstRepeatDelay = 0.3f;
        // Shortcut actions only get repeat timing; their sensitivity and threshold stay at the
        // library defaults.
        controller.SHORTCUT_LEFT.RepeatDelay = 0.1f;

        controller.SHORTCUT_RIGHT.FirstRepeatDelay = 0.3f;
        controller.SHORTCUT_RIGHT.RepeatDelay = 0.1f;

        controller.SHORTCUT_UP.FirstRepeatDelay = 0.3f;
        controller.SHORTCUT_UP.RepeatDelay = 0.1f;

        controller.SHORTCUT_DOWN.FirstRepeatDelay = 0.3f;
        controller.SHORTCUT_DOWN.RepeatDelay = 0.1f;

        controller.BINDING_UP.FirstRepeatDelay = 0.3f;
        // The binding-menu directions use the same timing and threshold as movement so menu
        // navigation feels the same.
        controller.BINDING_UP.RepeatDelay = 0.1f;
        controller.BINDING_UP.Sensitivity = 0.5f;
        controller.BINDING_UP.StateThreshold = 0.5f;

        controller.BINDING_LEFT.FirstRepeatDelay = 0.3f;
        controller.BINDING_LEFT.RepeatDelay = 0.1f;
        controller.BINDING_LEFT.Sensitivity = 0.5f;
        controller.BINDING_LEFT.StateThreshold = 0.5f;

        controller.BINDING_DOWN.FirstRepeatDelay = 0.3f;
        controller.BINDING_DOWN.RepeatDelay = 0.1f;
        controller.BINDING_DOWN.Sensitivity = 0.5f;
        controller.BINDING_DOWN.StateThreshold = 0.5f;

        controller.BINDING_RIGHT.FirstRepeatDelay = 0.3f;
        controller.BINDING_RIGHT.RepeatDelay = 0.1f;
        controller.BINDING_RIGHT.Sensitivity = 0.5f;
        controller.BINDING_RIGHT.StateThreshold = 0.5f;
        #endregion

        // Resources.Load returns null when no asset exists at the path, so these assets must sit
        // under a Resources folder at these names before keyboard presets are read.
        KEYBOARD_SETTING_1 = (KeybindingSO)Resources.Load("KeyboardSettingSO/KEYBOARD_SETTING_1");
        KEYBOARD_SETTING_2 = (KeybindingSO)Resources.Load("KeyboardSettingSO/KEYBOARD_SETTING_2");
        // Applies the saved movement type and keys; with no saved keys it falls back to preset 1,
        // which needs the asset loaded just above.
        LOAD_KEYBOARD_CONTROL(SettingsManager.GET_SETTING_DATA.KEYBOARD_SETTING_TYPE, SettingsManager.GET_SETTING_DATA.KEYBOARD_MOVEMENT_TYPE, SettingsManager.GET_SETTING_DATA.KEYBOARD_KEYS);
        CONTROL_ACTIVE = true;
    }

    /// <summary>
    /// Builds the table used for every sprite lookup while the active device is not GAME_PAD.
    /// </summary>
    private static void SetKeyboardIconSprite()
    {
        keyboardSpriteDict = new Dictionary<string, string>();

        // Keyboard Key

        keyboardSpriteDict.Add("Up Arrow", "UI_Control_Keyboard_Up");
        keyboardSpriteDict.Add("Down Arrow", "UI_Control_Keyboard_Down");
        keyboardSpriteDict.Add("Left Arrow", "UI_Control_Keyboard_Left");
        keyboardSpriteDict.Add("Right Arrow", "UI_Control_Keyboard_Right");

        keyboardSpriteDict.Add("A", "UI_Control_Keyboard_A");
        keyboardSpriteDict.Add("B", "UI_Control_Keyboard_B");
        keyboardSpriteDict.Add("C", "UI_Control_Keyboard_C");
        keyboardSpriteDict.Add("D", "UI_Control_Keyboard_D");
        keyboardSpriteDict.Add("E", "UI_Control_Keyboard_E");
        keyboardSpriteDict.Add("F", "UI_Control_Keyboard_F");
        keyboardSpriteDict.Add("G", "UI_Control_Keyboard_G");
        keyboardSpriteDict.Add("H", "UI_Control_Keyboard_H");
        keyboardSpriteDict.Add("I", "UI_Control_Keyboard_I");
        keyboardSpriteDict.Add("J", "UI_Control_Keyboard_J");
        keyboardSpriteDict.Add("K", "UI_Control_Keyboard_K");
        keyboardSpriteDict.Add("L", "UI_Control_Keyboard_L");
        keyboardSpriteDict.Add("M", "UI_Control_Keyboard_M");
        keyboardSpriteDict.Add("N", "UI_Control_Keyboard_N");
        keyboardSpriteDict.Add("O", "UI_Control_Keyboard_O");
        keyboardSpriteDict.Add("P", "UI_Control_Keyboard_P");
        keyboardSpriteDict.Add("Q", "UI_Control_Keyboard_Q");
        keyboardSpriteDict.Add("R", "UI_Control_Keyboard_R");
        keyboardSpriteDict.Add("S", "UI_Control_Keyboard_S");
        keyboardSpriteDict.Add("T", "UI_Control_Keyboard_T");
        keyboardSpriteDict.Add("U", "UI_Control_Keyboard_U");
        keyboardSpriteDict.Add("V", "UI_Control_Keyboard_V");
        keyboardSpriteDict.Add("W", "UI_Control_Keyboard_W");
        keyboardSpriteDict.Add("X", "UI_Control_Keyboard_X");
        keyboardSpriteDict.Add("Y", "UI_Control_Keyboard_Y");
        keyboardSpriteDict.Add("Z", "UI_Control_Keyboard_Z");

        keyboardSpriteDict.Add("Left Shift", "UI_Control_Keyboard_Shift_L");
        keyboardSpriteDict.Add("Right Shift", "UI_Control_Keyboard_Shift_R");
        keyboardSpriteDict.Add("Left Alt", "UI_Control_Keyboard_Alt_L");
        keyboardSpriteDict.Add("Right Alt", "UI_Control_Keyboard_Alt_R");
        keyboardSpriteDict.Add("Tab", "UI_Control_Keyboard_Tab");
        keyboardSpriteDict.Add("Space", "UI_Control_Keyboard_Space");

        // Enter, Return and Escape all resolve to the same sprite name.
        keyboardSpriteDict.Add("Enter", "UI_Control_Keyboard_ESC");
        keyboardSpriteDict.Add("Return", "UI_Control_Keyboard_ESC");
        keyboardSpriteDict.Add("Escape", "UI_Control_Keyboard_ESC");

        // Lets legend lookups show a direction icon for navigation prompts while the keyboard is
        // active.
        keyboardSpriteDict.Add(QUEST_NAVIGATION, "UI_Control_Keyboard_Direction");
    }

    /// <summary>
    /// The Xbox table is also the fallback for every device style other than PlayStation 4,
    /// PlayStation 5 and Nintendo Switch.
    /// </summary>
    private static void SetXboxControllerIconSprite()
    {
        xboxSpriteDict = new Dictionary<string, string>();

        // Controller Key
        xboxSpriteDict.Add(InputControlType.Action1.ToString(), "UI_Control_Xbox_A");
        xboxSpriteDict.Add(InputControlType.Action2.ToString(), "UI_Control_Xbox_B");
        xboxSpriteDict.Add(InputControlType.Action3.ToString(), "UI_Control_Xbox_X");
        xboxSpriteDict.Add(InputControlType.Action4.ToString(), "UI_Control_Xbox_Y");

        xboxSpriteDict.Add(InputControlType.LeftBumper.ToString(), "UI_Control_Xbox_LB");
        xboxSpriteDict.Add(InputControlType.LeftTrigger.ToString(), "UI_Control_Xbox_LT");
        xboxSpriteDict.Add(InputControlType.RightBumper.ToString(), "UI_Control_Xbox_RB");
        xboxSpriteDict.Add(InputControlType.RightTrigger.ToString(), "UI_Control_Xbox_RT");
        xboxSpriteDict.Add(InputControlType.RightStickButton.ToString(), "UI_Control_Xbox_R3");

        xboxSpriteDict.Add(InputControlType.Start.ToString(), "UI_Control_Xbox_Start");
        xboxSpriteDict.Add(InputControlType.Select.ToString(), "UI_Control_Xbox_Select");

        xboxSpriteDict.Add(InputControlType.Menu.ToString(), "UI_Control_Xbox_Start");
        xboxSpriteDict.Add(InputControlType.View.ToString(), "UI_Control_Xbox_Select");

        xboxSpriteDict.Add(InputControlType.RightCommand.ToString(), "UI_Control_Xbox_Start");
        xboxSpriteDict.Add(InputControlType.LeftCommand.ToString(), "UI_Control_Xbox_Select");

        xboxSpriteDict.Add(QUEST_NAVIGATION, "UI_Control_Xbox_DPAD_LR");
    }

    private static void SetSwitchControllerIconSprite()
    {
        switchSpriteDict = new Dictionary<string, string>();

        // Controller Key
        switchSpriteDict.Add(InputControlType.Action1.ToString(), "UI_CONTROL_SWITCH_B");
        switchSpriteDict.Add(InputControlType.Action2.ToString(), "UI_CONTROL_SWITCH_A");
        switchSpriteDict.Add(InputControlType.Action3.ToString(), "UI_CONTROL_SWITCH_Y");
        switchSpriteDict.Add(InputControlType.Action4.ToString(), "UI_CONTROL_SWITCH_X");

        switchSpriteDict.Add(InputControlType.LeftBumper.ToString(), "UI_CONTROL_SWITCH_L");
        switchSpriteDict.Add(InputControlType.LeftTrigger.ToString(), "UI_CONTROL_SWITCH_ZL");
        switchSpriteDict.Add(InputControlType.RightBumper.ToString(), "UI_CONTROL_SWITCH_R");
        switchSpriteDict.Add(InputControlType.RightTrigger.ToString(), "UI_CONTROL_SWITCH_ZR");
        switchSpriteDict.Add(InputControlType.RightStickButton.ToString(), "UI_CONTROL_SWITCH_R_PUSH_ANALOG");

        switchSpriteDict.Add(InputControlType.Start.ToString(), "UI_CONTROL_SWITCH_PLUS_BIG");
        switchSpriteDict.Add(InputControlType.Select.ToString(), "UI_CONTROL_SWITCH_MINUS_BIG");

        switchSpriteDict.Add(InputControlType.Menu.ToString(), "UI_CONTROL_SWITCH_PLUS_BIG");
        switchSpriteDict.Add(InputControlType.View.ToString(), "UI_CONTROL_SWITCH_MINUS_BIG");

        switchSpriteDict.Add(InputControlType.RightCommand.ToString(), "UI_CONTROL_SWITCH_PLUS_BIG");
        switchSpriteDict.Add(InputControlType.LeftCommand.ToString(), "UI_CONTROL_SWITCH_MINUS_BIG");

        switchSpriteDict.Add(QUEST_NAVIGATION, "UI_CONTROL_SWITCH_DPAD_LR");
    }

    private static void SetPS4ControllerIconSprite()
    {
        PS4SpriteDict = new Dictionary<string, string>();

        // Controller Key
        PS4SpriteDict.Add(InputControlType.Action1.ToString(), "UI_Control_PS4_Cross");
        PS4SpriteDict.Add(InputControlType.Action2.ToString(), "UI_Control_PS4_Circle");
        PS4SpriteDict.Add(InputControlType.Action3.ToString(), "UI_Control_PS4_Square");
        PS4SpriteDict.Add(InputControlType.Action4.ToString(), "UI_Control_PS4_Triangle");

        PS4SpriteDict.Add(InputControlType.LeftBumper.ToString(), "UI_Control_PS4_L1");
        PS4SpriteDict.Add(InputControlType.LeftTrigger.ToString(), "UI_Control_PS4_L2");
        PS4SpriteDict.Add(InputControlType.RightBumper.ToString(), "UI_Control_PS4_R1");
        PS4SpriteDict.Add(InputControlType.RightTrigger.ToString(), "UI_Control_PS4_R2");
        PS4SpriteDict.Add(InputControlType.RightStickButton.ToString(), "UI_Control_PS4_Analog_R_Push");

        PS4SpriteDict.Add(InputControlType.Start.ToString(), "UI_Control_PS4_Option");
        PS4SpriteDict.Add(InputControlType.Select.ToString(), "UI_Control_PS4_Share");

        PS4SpriteDict.Add(InputControlType.Menu.ToString(), "UI_Control_PS4_Option");
        PS4SpriteDict.Add(InputControlType.View.ToString(), "UI_Control_PS4_Share");

        PS4SpriteDict.Add(InputControlType.RightCommand.ToString(), "UI_Control_PS4_Option");
        PS4SpriteDict.Add(InputControlType.LeftCommand.ToString(), "UI_Control_PS4_Share");

        PS4SpriteDict.Add(QUEST_NAVIGATION, "UI_Control_PS4_Dpad_LR");
    }

    private static void SetPS5ControllerIconSprite()
    {
        PS5SpriteDict = new Dictionary<string, string>();

        // Controller Key
        PS5SpriteDict.Add(InputControlType.Action1.ToString(), "UI_Control_PS5_Cross");
        PS5SpriteDict.Add(InputControlType.Action2.ToString(), "UI_Control_PS5_Circle");
        PS5SpriteDict.Add(InputControlType.Action3.ToString(), "UI_Control_PS5_Square");
        PS5SpriteDict.Add(InputControlType.Action4.ToString(), "UI_Control_PS5_Triangle");

        PS5SpriteDict.Add(InputControlType.LeftBumper.ToString(), "UI_Control_PS5_L1");
        PS5SpriteDict.Add(InputControlType.LeftTrigger.ToString(), "UI_Control_PS5_L2");
        PS5SpriteDict.Add(InputControlType.RightBumper.ToString(), "UI_Control_PS5_R1");
        PS5SpriteDict.Add(InputControlType.RightTrigger.ToString(), "UI_Control_PS5_R2");
        PS5SpriteDict.Add(InputControlType.RightStickButton.ToString(), "UI_Control_PS5_Analog_R_Push");

        PS5SpriteDict.Add(InputControlType.Start.ToString(), "UI_Control_PS5_Option");
        PS5SpriteDict.Add(InputControlType.Select.ToString(), "UI_Control_PS5_Share");

        PS5SpriteDict.Add(InputControlType.Menu.ToString(), "UI_Control_PS5_Option");
        PS5SpriteDict.Add(InputControlType.View.ToString(), "UI_Control_PS5_Share");

        PS5SpriteDict.Add(InputControlType.RightCommand.ToString(), "UI_Control_PS5_Option");
        PS5SpriteDict.Add(InputControlType.LeftCommand.ToString(), "UI_Control_PS5_Share");

        PS5SpriteDict.Add(QUEST_NAVIGATION, "UI_Control_PS5_Dpad_LR");
    }

    /// <summary>
    /// Call before starting a gamepad rebind; the options stay in place until SET_KEYBOARD_BINDING
    /// swaps them back.
    /// </summary>
    public static void SET_CONTROLLER_BINDING()
    {
        controller.ListenOptions = CONTROLLER_BINDING_OPTION;
    }

    public static void SET_KEYBOARD_BINDING()
    {
        controller.ListenOptions = KEYBOARD_BINDING_OPTION;
    }

    /// <summary>
    /// Reports LAST_ACTIVE_CONTROL_TYPE, which only the two SWITCH_CONTROL overloads change.
    /// </summary>
    public static ControllerEnum.ControlType CURRENT_ACTIVE_CONTROL
    {
        get { return LAST_ACTIVE_CONTROL_TYPE; }
    }

    /// <summary>
    /// Resolves a binding name to a sprite name for the active device. Example: "Action1" with a
    /// GAME_PAD and PlayStation 4 style gives "UI_Control_PS4_Cross"; "Up Arrow" on keyboard gives
    /// "UI_Control_Keyboard_Up"; a name missing from the chosen table gives "BLANK".
    /// </summary>
    public static string GET_CONTROLLER_SPRITE(string _bindID)
    {
        // Every path below assigns imgName, so this starting value is never returned.
        string imgName = "UI_Control_Xbox_Y";
        if (currentActiveDevice == ControllerEnum.ControllerDevice.GAME_PAD)
        {
            // LastDeviceStyle is the style of the device that most recently gave input to this
            // action set.
            switch (controller.LastDeviceStyle)
            {
                // Catches Xbox styles and every style without a case of its own.
                default:
                    if (!xboxSpriteDict.TryGetValue(_bindID, out imgName))
                        imgName = "BLANK";
                    break;

                case InputDeviceStyle.PlayStation4:
                    if (!PS4SpriteDict.TryGetValue(_bindID, out imgName))
                        imgName = "BLANK";
                    break;

                case InputDeviceStyle.PlayStation5:
                    if (!PS5SpriteDict.TryGetValue(_bindID, out imgName))
                        imgName = "BLANK";
                    break;

                case InputDeviceStyle.NintendoSwitch:
                    if (!switchSpriteDict.TryGetValue(_bindID, out imgName))
                        imgName = "BLANK";
                    break;
            }
        }
        else
        {
            if (!keyboardSpriteDict.TryGetValue(_bindID, out imgName))
                imgName = "BLANK";
        }

        return imgName;
    }

    /// <summary>
    /// Turns a UI legend into a sprite name: some legends return fixed names, others pick an action
    /// whose binding is then looked up through GET_CONTROLLER_SPRITE.
    /// </summary>
    public static string GET_CONTROLLER_SPRITE_BY_LEGEND_ID(ControllerEnum.LegendID _legendID)
    {
        string imgName = "BLANK_FRAME";

        // Before INIT there is no action set, so every legend shows the blank frame.
        if (controller == null)
            return imgName;

        PlayerAction targetControl = null;

        switch (_legendID)
        {
            case ControllerEnum.LegendID.SILANG:
                targetControl = controller.SILANG;
                break;
            case ControllerEnum.LegendID.BULAT:
                targetControl = controller.BULAT;
                break;
            case ControllerEnum.LegendID.PETAK:
                targetControl = controller.PETAK;
                break;
            case ControllerEnum.LegendID.SEGITIGA:
                targetControl = controller.SEGITIGA;
                break;
            case ControllerEnum.LegendID.BUTTON_START:
                targetControl = controller.START_BUTTON;
                break;
            case ControllerEnum.LegendID.BUTTON_SELECT:
                targetControl = controller.SELECT_BUTTON;
                break;
            case ControllerEnum.LegendID.L1:
                targetControl = controller.L1_BUTTON;
                break;
            case ControllerEnum.LegendID.L2:
                targetControl = controller.L2_BUTTON;
                break;
            case ControllerEnum.LegendID.R1:
                targetControl = controller.R1_BUTTON;
                break;
            case ControllerEnum.LegendID.R2:
                targetControl = controller.R2_BUTTON;
                break;
            case ControllerEnum.LegendID.R3:
                targetControl = controller.R3_BUTTON;
                break;
            case ControllerEnum.LegendID.CHANGE_PAGE:
            case ControllerEnum.LegendID.MOVE:
            case ControllerEnum.LegendID.SET_QTY:
            case ControllerEnum.LegendID.CHANGE_SETTING:
                // Navigation-style prompts use the synthetic key, which each device table maps to
                // a direction icon.
                return GET_CONTROLLER_SPRITE((QUEST_NAVIGATION));
            case ControllerEnum.LegendID.UP:
                // These legends return the same sprite whatever device is active.
                return "UI_Control_Keyboard_Up";
            case ControllerEnum.LegendID.DOWN:
                return "UI_Control_Keyboard_Down";
            case ControllerEnum.LegendID.LEFT:
                return "UI_Control_Keyboard_Left";
            case ControllerEnum.LegendID.RIGHT:
                return "UI_Control_Keyboard_Right";
            case ControllerEnum.LegendID.ARROW_UP:
                return "UI_ICON_ARROW_UP";
            case ControllerEnum.LegendID.ARROW_DOWN:
                return "UI_ICON_ARROW_DOWN";
            case ControllerEnum.LegendID.ARROW_LEFT:
                return "UI_ICON_ARROW_LEFT";
            case ControllerEnum.LegendID.ARROW_RIGHT:
                return "UI_ICON_ARROW_RIGHT";
            case ControllerEnum.LegendID.SELECT:
            case ControllerEnum.LegendID.PLACE:
            case ControllerEnum.LegendID.BUY:
            case ControllerEnum.LegendID.UPGRADE:
            case ControllerEnum.LegendID.COOK:
            case ControllerEnum.LegendID.CONFIRM:
            case ControllerEnum.LegendID.EAT:
            case ControllerEnum.LegendID.READ:
            case ControllerEnum.LegendID.PLAYER_INTERACTION:
            case ControllerEnum.LegendID.YES:
            case ControllerEnum.LegendID.OK:
            case ControllerEnum.LegendID.PIN_QUEST:
            case ControllerEnum.LegendID.TELEPORT:
            case ControllerEnum.LegendID.FEED:
            case ControllerEnum.LegendID.PULL:
            case ControllerEnum.LegendID.THROW:
            case ControllerEnum.LegendID.ROLL:
            case ControllerEnum.LegendID.REPAIR:
            case ControllerEnum.LegendID.PLAY:
                // Many prompts share CONFIRM_BUTTON, so rebinding it changes all of their icons
                // together.
                targetControl = controller.CONFIRM_BUTTON;
                break;
            case ControllerEnum.LegendID.BACK:
            case ControllerEnum.LegendID.CANCEL:
            case ControllerEnum.LegendID.NO:
                targetControl = controller.CANCEL_BUTTON;
                break;
            case ControllerEnum.LegendID.DELETE:
            case ControllerEnum.LegendID.RANDOM:
            case ControllerEnum.LegendID.RECIPE:
            case ControllerEnum.LegendID.EDIT:
                targetControl = controller.ACTION_1_BUTTON;
                break;
            case ControllerEnum.LegendID.QUEST_NAVIGATION:
                string dpadStr;
                // On a gamepad the fixed directional icon is used; on keyboard the icon comes from
                // the name of QUEST_NAVIGATION's first binding, which must exist.
                if (currentActiveDevice == ControllerEnum.ControllerDevice.GAME_PAD)
                {
                    dpadStr = GET_CONTROLLER_SPRITE(QUEST_NAVIGATION);
                }
                else
                {
                    targetControl = controller.QUEST_NAVIGATION;
                    dpadStr = GET_CONTROLLER_SPRITE(targetControl.UnfilteredBindings[0].Name);
                }
                return dpadStr;
            case ControllerEnum.LegendID.ENTER_BUTTON:
                return "UI_Control_Keyboard_Enter";
            case ControllerEnum.LegendID.ESC_BUTTON:
                return "UI_Control_Keyboard_ESC";
        }

        // Legends with no case above leave targetControl null and get the blank frame.
        if (targetControl == null)
            return imgName;

        if (currentActiveDevice == ControllerEnum.ControllerDevice.GAME_PAD)
        {
            // The gamepad icon comes from the second unfiltered binding, so the action needs at
            // least two bindings with the second a DeviceBindingSource, or the index or cast
            // throws. Its control name, such as "Action1", is the table key.
            imgName = GET_CONTROLLER_SPRITE(((DeviceBindingSource)targetControl.UnfilteredBindings[1]).Control.ToString());
        }
        else
        {
            // The keyboard path also needs two bindings, although it only reads the first.
            if (targetControl.UnfilteredBindings.Count < 2)
                return imgName;

            // The first unfiltered binding's display name, such as "Space", is the keyboard table
            // key.
            if (targetControl.UnfilteredBindings[0] != null)
                imgName = GET_CONTROLLER_SPRITE(targetControl.UnfilteredBindings[0].Name);
            else
                imgName = "UI_Control_Keyboard_Z";
        }

        return imgName;
    }

    /// <summary>
    /// Builds sprite names straight from a preset's Key enum names: type 0 reads preset 1, any
    /// other value preset 2. Example: Key.Q gives "UI_Control_Keyboard_Q" and Key.UpArrow is
    /// renamed to "UI_Control_Keyboard_Up".
    /// </summary>
    public static List<string> GET_KEYBOARD_SPRITE(int _type = 0)
    {
        // Both presets are read here, so INIT must have loaded them.
        List<Key> keyList = KEYBOARD_SETTING_1.GET_SETTING_KEY;
        List<string> returnStr = new List<string>();
        string keyStr = "";

        if (_type == 0) { keyList = KEYBOARD_SETTING_1.GET_SETTING_KEY; } else { keyList = KEYBOARD_SETTING_2.GET_SETTING_KEY; }

        for (int k = 0; k < keyList.Count; k++)
        {
            keyStr = "UI_Control_Keyboard_" + keyList[k].ToString();

            if (keyStr == "UI_Control_Keyboard_UpArrow") { keyStr = "UI_Control_Keyboard_Up"; }
            if (keyStr == "UI_Control_Keyboard_DownArrow") { keyStr = "UI_Control_Keyboard_Down"; }
            if (keyStr == "UI_Control_Keyboard_LeftArrow") { keyStr = "UI_Control_Keyboard_Left"; }
            if (keyStr == "UI_Control_Keyboard_RightArrow") { keyStr = "UI_Control_Keyboard_Right"; }
            if (keyStr == "UI_Control_Keyboard_Escape") { keyStr = "UI_Control_Keyboard_ESC"; }

            returnStr.Add(keyStr);
        }

        return returnStr;
    }

    /// <summary>
    /// Disables every registered controllable, records the type being left, then enables only those
    /// of the new type. Example: GAME to UI sets PREVIOUS_CONTROL to GAME and LAST to UI; a later
    /// RETURN_TO_PREVIOUS_CONTROL switches back, leaving PREVIOUS_CONTROL as UI.
    /// </summary>
    public static void SWITCH_CONTROL(ControllerEnum.ControlType _controlType)
    {
        // Switching to the type already active does nothing, so enable and disable hooks are not
        // called again.
        if (LAST_ACTIVE_CONTROL_TYPE == _controlType)
            return;

        int count = CONTROLLER_LIST.Count;
        for (int i = 0; i < count; i++)
        {
            CONTROLLER_LIST[i].DisableController();
        }

        // The outcome is that PREVIOUS_CONTROL always ends equal to the type being left.
        if (PREVIOUS_CONTROL != LAST_ACTIVE_CONTROL_TYPE)
        {
            PREVIOUS_CONTROL = LAST_ACTIVE_CONTROL_TYPE;
        }

        LAST_ACTIVE_CONTROL_TYPE = _controlType;

        for (int i = 0; i < count; i++)
        {
            if (CONTROLLER_LIST[i].GetControllerType == _controlType)
            {
                CONTROLLER_LIST[i].EnableController();
            }
        }

        // The HUD's lower-left element is shown only under GAME control and only when a HUD
        // exists.
        if (UIManager.GAME_HUD != null)
            UIManager.GAME_HUD.GetLeftBot.SetActive(_controlType == ControllerEnum.ControlType.GAME);
    }

    // UIController send here whenever changing UI
    public static void SWITCH_CONTROL(ControllerEnum.ControlType _controlType, IControllableUI _UI)
    {
        // Unlike the one-argument overload, this one has no same-type early return, so moving from
        // one UI screen to another still disables and re-enables all controllables and hands the
        // new screen to UI_CONTROLLER.
        int count = CONTROLLER_LIST.Count;
        for (int i = 0; i < count; i++)
        {
            CONTROLLER_LIST[i].DisableController();
        }

        for (int i = 0; i < count; i++)
        {
            if (CONTROLLER_LIST[i].GetControllerType == _controlType)
            {
                CONTROLLER_LIST[i].EnableController();
            }
        }

        // Runs after the UI controllables are enabled, so the UI controller is active when it
        // receives the new screen.
        UI_CONTROLLER.SetControllableUI(_UI);

        if (PREVIOUS_CONTROL != LAST_ACTIVE_CONTROL_TYPE)
        {
            PREVIOUS_CONTROL = LAST_ACTIVE_CONTROL_TYPE;
        }

        LAST_ACTIVE_CONTROL_TYPE = _controlType;

        if (UIManager.GAME_HUD != null)
            UIManager.GAME_HUD.GetLeftBot.SetActive(_controlType == ControllerEnum.ControlType.GAME);
    }

    /// <summary>
    /// Registers a controllable for switching; a UI-type one must be a UIController or the cast
    /// throws, and the last one registered becomes UI_CONTROLLER.
    /// </summary>
    public static void ASSIGN_CONTROLLER(IControllable _controller)
    {
        CONTROLLER_LIST.Add(_controller);
        if (_controller.GetControllerType == ControllerEnum.ControlType.UI)
        {
            UI_CONTROLLER = (UIController)_controller;
        }
    }

    /// <summary>
    /// Re-enables the controllables of the current type without disabling others or changing
    /// PREVIOUS_CONTROL or LAST_ACTIVE_CONTROL_TYPE.
    /// </summary>
    public static void RETURN_TO_LAST_CONTROL()
    {
        for (int i = 0; i < CONTROLLER_LIST.Count; i++)
        {
            if (CONTROLLER_LIST[i].GetControllerType == LAST_ACTIVE_CONTROL_TYPE)
            {
                CONTROLLER_LIST[i].EnableController();
            }
        }
    }

    // THERES A CASE WHERE IF THE UI IS NOT BEING INIT, THIS WILL POINT TO GAME
    public static void RETURN_TO_PREVIOUS_CONTROL()
    {
        // A remembered UI type with no open UI is turned into GAME. If GAME is already active, the
        // following SWITCH_CONTROL returns at once and nothing changes.
        if (PREVIOUS_CONTROL == ControllerEnum.ControlType.UI && UIManager.ACTIVE_UI_COUNT <= 0)
        {
            PREVIOUS_CONTROL = ControllerEnum.ControlType.GAME;
        }

        SWITCH_CONTROL(PREVIOUS_CONTROL);
    }

    // RESET TO GAME WHENVER MAIN MENU
    public static void RESET_CONTROLLER()
    {
        // Only the remembered previous type is reset; LAST_ACTIVE_CONTROL_TYPE and the enabled
        // controllables are left as they are.
        PREVIOUS_CONTROL = ControllerEnum.ControlType.GAME;
    }

    /// <summary>
    /// Passes straight to UI_CONTROLLER, which must already be assigned.
    /// </summary>
    public static void BACK_TO_PREVIOUS_MENU(IControllableUI _targetUI)
    {
        UI_CONTROLLER.BackToPreviousUI(_targetUI);
    }

    public static bool HAS_CONTROLLER
    {
        get
        {
            // Returns true unconditionally, whatever devices are connected.
            return true;
        }

    }

    /// <summary>
    /// Plain flag with no side effects when set; INIT turns it on as its last step.
    /// </summary>
    public static bool CONTROL_ACTIVE
    {
        get
        {
            return _controlActive;
        }

        set
        {
            _controlActive = value;
        }

    }

    /// <summary>
    /// Plain flag; setting it has no effect inside this class.
    /// </summary>
    static bool _disableControlByEvent = false;
    public static bool DISABLE_CONTROL_BY_EVENT
    {
        get
        {
            return _disableControlByEvent;
        }

        set
        {
            _disableControlByEvent = value;
        }
    }

    // EVENT HANDLER
    public static EventHandler OnDeviceChange;

    public static ControllerEnum.ControllerDevice GET_CURRENT_ACTIVE_DEVICE
    {
        get
        {
            return currentActiveDevice;
        }
    }
    /// <summary>
    /// All three binding events are raised with the boolean true as sender and EventArgs.Empty.
    /// </summary>
    public static EventHandler OnBindingComplete;
    public static EventHandler OnBindingCancel;
    public static EventHandler OnBindingFail;

    /// <summary>
    /// Lets callers get the action set without calling INIT first.
    /// </summary>
    public static ControllerActions GET_CONTROLLER
    {
        get
        {
            if (controller == null)
                INIT();

            return controller;
        }
    }

    /// <summary>
    /// Stores the device and raises OnDeviceChange with the device as sender, even when it has not
    /// changed.
    /// </summary>
    public static void DeviceChange(ControllerEnum.ControllerDevice _device)
    {
        currentActiveDevice = _device;

        if (OnDeviceChange != null)
        {
            OnDeviceChange(_device, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns a new list on each call; it adds ACTION_2_BUTTON, which the in-game and UI lists
    /// leave out.
    /// </summary>
    public static List<PlayerAction> GET_KEYBOARD_CONFIG_LIST
    {
        get
        {
            List<PlayerAction> list = new List<PlayerAction>();

            list.Add(controller.PETAK);
            list.Add(controller.SILANG);
            list.Add(controller.SEGITIGA);
            list.Add(controller.START_BUTTON);
            list.Add(controller.L1_BUTTON);
            list.Add(controller.R1_BUTTON);
            list.Add(controller.SELECT_BUTTON);
            list.Add(controller.R2_BUTTON);
            list.Add(controller.R3_BUTTON);

            list.Add(controller.QUEST_NAVIGATION);
            list.Add(controller.CONFIRM_BUTTON);
            list.Add(controller.CANCEL_BUTTON);
            list.Add(controller.ACTION_1_BUTTON);
            list.Add(controller.ACTION_2_BUTTON);
            list.Add(controller.CHANGE_PAGE_LEFT);
            list.Add(controller.CHANGE_PAGE_RIGHT);

            return list;
        }
    }

    /// <summary>
    /// Used by the keyboard binding filter only to find an action's category, so its order does not
    /// matter there.
    /// </summary>
    public static List<PlayerAction> GET_INGAME_KEYBOARD_CONFIG_LIST
    {
        get
        {
            List<PlayerAction> list = new List<PlayerAction>();

            list.Add(controller.PETAK);
            list.Add(controller.SILANG);
            list.Add(controller.SEGITIGA);
            list.Add(controller.START_BUTTON);
            list.Add(controller.SELECT_BUTTON);
            list.Add(controller.R2_BUTTON);
            list.Add(controller.L1_BUTTON);
            list.Add(controller.R1_BUTTON);
            list.Add(controller.R3_BUTTON);

            list.Add(controller.QUEST_NAVIGATION);

            return list;
        }
    }

    /// <summary>
    /// The UI category for keyboard rebinding: a key chosen for one of these can only displace
    /// another action in this list.
    /// </summary>
    public static List<PlayerAction> GET_UI_KEYBOARD_CONFIG_LIST
    {
        get
        {
            List<PlayerAction> list = new List<PlayerAction>();

            list.Add(controller.CONFIRM_BUTTON);
            list.Add(controller.CANCEL_BUTTON);
            list.Add(controller.ACTION_1_BUTTON);
            list.Add(controller.CHANGE_PAGE_LEFT);
            list.Add(controller.CHANGE_PAGE_RIGHT);

            return list;
        }
    }

    /// <summary>
    /// The order here is the layout the keyboard helpers depend on: indices 0 to 3 are Up, Down,
    /// Left, Right and indices 4 to 18 are the 15 remappable actions, 19 entries in all. Presets
    /// are read by the same index and saved key lists start at index 4.
    /// </summary>
    public static List<PlayerAction> GET_ALL_KEYBOARD_ACTION
    {
        get
        {
            List<PlayerAction> list = new List<PlayerAction>();

            list.Add(controller.Up);
            list.Add(controller.Down);
            list.Add(controller.Left);
            list.Add(controller.Right);
            list.Add(controller.PETAK);
            list.Add(controller.SILANG);
            list.Add(controller.SEGITIGA);
            list.Add(controller.START_BUTTON);
            list.Add(controller.SELECT_BUTTON);
            list.Add(controller.R2_BUTTON);
            list.Add(controller.L1_BUTTON);
            list.Add(controller.R1_BUTTON);
            list.Add(controller.R3_BUTTON);

            list.Add(controller.QUEST_NAVIGATION);
            list.Add(controller.CONFIRM_BUTTON);
            list.Add(controller.CANCEL_BUTTON);
            list.Add(controller.ACTION_1_BUTTON);
            list.Add(controller.CHANGE_PAGE_LEFT);
            list.Add(controller.CHANGE_PAGE_RIGHT);

            return list;
        }
    }

    /// <summary>
    /// Loaded in INIT from Resources; both SET_KEYBOARD_CONTROL_TYPE and GET_KEYBOARD_SPRITE read
    /// them.
    /// </summary>
    static KeybindingSO KEYBOARD_SETTING_1;
    static KeybindingSO KEYBOARD_SETTING_2;

    /// <summary>
    /// 0 means preset 1, 2 means custom keys, any other value means preset 2; keyboardMovementType
    /// is 0 for WASD and anything else for arrows.
    /// </summary>
    public static int keyboardSettingsType;
    public static int keyboardMovementType;

    /// <summary>
    /// Puts movement on WASD (type 0) or the arrows (other types), then moves any action that held
    /// one of the new movement keys to the matching key of the other set. Example: type 1 puts Down
    /// on the down arrow, and an action that held the down arrow gets S.
    /// </summary>
    public static void SET_KEYBOARD_MOVEMENT(int _type = 0)
    {
        List<PlayerAction> moveAction = new List<PlayerAction>();
        moveAction.Add(controller.Up);
        moveAction.Add(controller.Down);
        moveAction.Add(controller.Left);
        moveAction.Add(controller.Right);

        List<Key> moveKeys = new List<Key>();
        List<Key> arrowKeys = new List<Key>();

        // The W, S, A, D order matches the Up, Down, Left, Right order of moveAction and of the
        // arrow list, so index k pairs the same direction in both sets.
        if (_type == 0)
        {
            moveKeys.Add(Key.W);
            moveKeys.Add(Key.S);
            moveKeys.Add(Key.A);
            moveKeys.Add(Key.D);

            arrowKeys.Add(Key.UpArrow);
            arrowKeys.Add(Key.DownArrow);
            arrowKeys.Add(Key.LeftArrow);
            arrowKeys.Add(Key.RightArrow);
        }
        else
        {
            moveKeys.Add(Key.UpArrow);
            moveKeys.Add(Key.DownArrow);
            moveKeys.Add(Key.LeftArrow);
            moveKeys.Add(Key.RightArrow);

            arrowKeys.Add(Key.W);
            arrowKeys.Add(Key.S);
            arrowKeys.Add(Key.A);
            arrowKeys.Add(Key.D);
        }

        // Set Move Action
        for (int i = 0; i < moveAction.Count; i++)
        {
            PlayerAction action = moveAction[i];

            KeyBindingSource bind = new KeyBindingSource(moveKeys[i]);

            // Only the first binding of each movement action is replaced, so each must already
            // have one.
            action.ReplaceBinding(action.Bindings[0], bind);
        }

        // Reset Action Binding For Existing Moveset
        List<PlayerAction> allAction = GET_ALL_KEYBOARD_ACTION;

        // Starts at 4 to skip the movement actions just rebound.
        for (int i = 4; i < allAction.Count; i++)
        {
            PlayerAction action = allAction[i];

            for (int k = 0; k < moveKeys.Count; k++)
            {
                KeyBindingSource keyBind = new KeyBindingSource(moveKeys[k]);
                KeyBindingSource arrowBind = new KeyBindingSource(arrowKeys[k]);

                if (action.HasBinding(keyBind))
                {
                    action.ReplaceBinding(keyBind, arrowBind);
                    // Stops after one swap, so an action that held two movement keys keeps the
                    // second.
                    break;
                }
            }
        }

        // Raised with KEYBOARD as sender so listeners redraw keyboard prompts; currentActiveDevice
        // itself is not changed.
        if (OnDeviceChange != null)
        {
            OnDeviceChange(ControllerEnum.ControllerDevice.KEYBOARD, EventArgs.Empty);
        }

        // Stored last; the keyboard binding filter reads it to decide which keys are reserved for
        // movement.
        keyboardMovementType = _type;
    }

    /// <summary>
    /// Stores the type first, so even type 2 is recorded, then leaves bindings alone for type 2.
    /// Otherwise it applies preset 1 (type 0) or preset 2 to all 19 actions by index, movement
    /// included, which overrides the movement layout.
    /// </summary>
    public static void SET_KEYBOARD_CONTROL_TYPE(int _type = 0)
    {
        keyboardSettingsType = _type;

        if (_type == 2)// CUSTOM INDEX
            return;

        List<PlayerAction> allActionList = GET_ALL_KEYBOARD_ACTION;
        List<Key> actionKeys = KEYBOARD_SETTING_1.GET_SETTING_KEY;

        if (_type == 0) { actionKeys = KEYBOARD_SETTING_1.GET_SETTING_KEY; } else { actionKeys = KEYBOARD_SETTING_2.GET_SETTING_KEY; }

        for (int i = 0; i < allActionList.Count; i++)
        {
            PlayerAction action = allActionList[i];
            // The preset list must hold at least 19 keys, one per entry of
            // GET_ALL_KEYBOARD_ACTION, or this index throws.
            KeyBindingSource targetKey = new KeyBindingSource(actionKeys[i]);

            action.ReplaceBinding(action.Bindings[0], targetKey);
        }

        if (OnDeviceChange != null)
        {
            OnDeviceChange(ControllerEnum.ControllerDevice.KEYBOARD, EventArgs.Empty);
        }
    }

    public static int GET_CURRENT_SETTINGS_TYPE
    {
        get
        {
            return keyboardSettingsType;
        }
    }

    public static int GET_CURRENT_MOVEMENT_TYPE
    {
        get
        {
            return keyboardMovementType;
        }
    }

    /// <summary>
    /// Reads the 15 remappable actions' current first keys by removing spaces from the binding name
    /// and parsing it as a Key, ignoring case. "Up Arrow" becomes Key.UpArrow; a name that does not
    /// parse is stored as Key.X. The 15 entries are in the layout LOAD_KEYBOARD_CONTROL expects.
    /// </summary>
    public static List<Key> GET_CURRENT_KEYBOARD_KEY
    {
        get
        {
            List<Key> returnVal = new List<Key>();

            List<PlayerAction> list = GET_ALL_KEYBOARD_ACTION;
            Key key;
            for (int i = 4; i < list.Count; i++)
            {
                if (Enum.TryParse(list[i].Bindings[0].Name.Replace(" ", ""), true/*ignore case*/, out key))
                {
                    returnVal.Add(key);
                }
                else
                {
                    returnVal.Add(Key.X);
                }
            }

            return returnVal;
        }
    }

    /// <summary>
    /// Restores saved settings: applies movement first, then either preset 1 when no keys were
    /// saved or the saved keys in order. In the empty case SET_KEYBOARD_CONTROL_TYPE(0) sets
    /// keyboardSettingsType to 0 and rebinds movement too, and OnDeviceChange may be raised up to
    /// three times.
    /// </summary>
    public static void LOAD_KEYBOARD_CONTROL(int _settingsType, int _movementType, List<Key> _list)
    {
        keyboardSettingsType = _settingsType;
        keyboardMovementType = _movementType;

        SET_KEYBOARD_MOVEMENT(_movementType);

        if (_list == null || _list.Count == 0)
        {
            SET_KEYBOARD_CONTROL_TYPE(0);
        }
        else
        {
            List<PlayerAction> allActionList = GET_ALL_KEYBOARD_ACTION;
            // keyIndex is i minus 4: PETAK at index 4 takes _list[0] and CHANGE_PAGE_RIGHT at
            // index 18 takes _list[14], so a saved list needs at least 15 keys.
            int keyIndex = 0;

            for (int i = 4; i < allActionList.Count; i++)
            {
                PlayerAction action = allActionList[i];
                KeyBindingSource targetKey = new KeyBindingSource(_list[keyIndex]);

                keyIndex++;
                action.ReplaceBinding(action.Bindings[0], targetKey);
            }
        }

        if (OnDeviceChange != null)
        {
            OnDeviceChange(ControllerEnum.ControllerDevice.KEYBOARD, EventArgs.Empty);
        }
    }

    #region Remapping
    /// <summary>
    /// The action that lost its binding during the current listen; set by OnBindingFound and
    /// consumed then cleared by OnBindingEnded.
    /// </summary>
    public static PlayerAction targetAction;
    /// <summary>
    /// The rebound action's first binding, saved before it is replaced, so OnBindingEnded can give
    /// it to targetAction.
    /// </summary>
    public static BindingSource targetBind;
    public static BindingSource bindingToReplace;
    #endregion
}

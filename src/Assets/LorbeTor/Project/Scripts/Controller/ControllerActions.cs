/*
 * Declares the named input actions of one InControl action set, and CreateWithJoystickBindings
 * gives them default keyboard and gamepad bindings. The constructor must run first: it creates
 * every action by name and builds the Rotate two-axis action from the four direction actions. The
 * factory then adds bindings to those instances. Several keyboard keys and gamepad controls are
 * bound to more than one action, so a single press can set WasPressed on several actions at once.
 * The remaining helpers wrap InputManager "any input" queries and binding removal or reset.
 */
using PixelComrades;
using UnityEngine;
using InControl;

public class ControllerActions : PlayerActionSet
{
    /// <summary>
    /// Face-button actions. The factory binds SILANG to Action1/X, BULAT to Action2/Z, PETAK to
    /// Action3/C and SEGITIGA to Action4/V.
    /// </summary>
    public PlayerAction PETAK;
    public PlayerAction SILANG;
    public PlayerAction BULAT;
    public PlayerAction SEGITIGA;

    /// <summary>
    /// Left-stick and arrow-key directions. They also feed Rotate, so changing their bindings
    /// changes that axis as well.
    /// </summary>
    public PlayerAction Left;
    public PlayerAction Right;
    public PlayerAction Up;
    public PlayerAction Down;

    /// <summary>
    /// The factory binds these only to the D-pad directions, with no keyboard key.
    /// </summary>
    public PlayerAction SHORTCUT_LEFT;
    public PlayerAction SHORTCUT_RIGHT;
    public PlayerAction SHORTCUT_UP;
    public PlayerAction SHORTCUT_DOWN;

    /// <summary>
    /// Created in the constructor, but CreateWithJoystickBindings adds no default binding to any of
    /// them.
    /// </summary>
    public PlayerAction RIGHT_ANALOG_LEFT;
    public PlayerAction RIGHT_ANALOG_RIGHT;
    public PlayerAction RIGHT_ANALOG_UP;
    public PlayerAction RIGHT_ANALOG_DOWN;

    /// <summary>
    /// Shoulder keys overlap other actions. A and D also drive CHANGE_PAGE_LEFT/RIGHT and
    /// BINDING_LEFT/RIGHT, and W also drives BINDING_UP.
    /// </summary>
    public PlayerAction L1_BUTTON;
    public PlayerAction L2_BUTTON;
    public PlayerAction R1_BUTTON;
    public PlayerAction R2_BUTTON;
    public PlayerAction L3_BUTTON;
    public PlayerAction R3_BUTTON;
    public PlayerAction SELECT_BUTTON;
    public PlayerAction START_BUTTON;
    public PlayerAction ESC_BUTTON;
    public PlayerAction ENTER_BUTTON;

    /// <summary>
    /// Menu actions. CONFIRM and CANCEL reuse X/Action1 and Z/Action2, the same bindings as SILANG
    /// and BULAT, so a confirm or cancel press also fires those face actions.
    /// </summary>
    public PlayerAction CONFIRM_BUTTON;
    public PlayerAction CANCEL_BUTTON;
    public PlayerAction ACTION_1_BUTTON;
    public PlayerAction ACTION_2_BUTTON;
    public PlayerAction CHANGE_PAGE_RIGHT;
    public PlayerAction CHANGE_PAGE_LEFT;
    public PlayerAction QUEST_NAVIGATION;

    /// <summary>
    /// Actions used while rebinding. They are separate objects from Up/Down/Left/Right, so removing
    /// bindings from those actions leaves these untouched.
    /// </summary>
    public PlayerAction BINDING_UP;
    public PlayerAction BINDING_LEFT;
    public PlayerAction BINDING_DOWN;
    public PlayerAction BINDING_RIGHT;
    public PlayerAction BINDING_CONFIRM;
    public PlayerAction BINDING_CANCEL;


    /// <summary>
    /// Two-axis action derived from Left (negative X), Right (positive X), Down (negative Y) and Up
    /// (positive Y). Its value follows those four actions, not bindings of its own.
    /// </summary>
    public PlayerTwoAxisAction Rotate;
    public ControllerEnum.ControlType controlType;

    /// <summary>
    /// Registers each action in this set under its name string. No bindings are added here, so an
    /// instance made with plain new responds to nothing until bindings are added.
    /// </summary>
    public ControllerActions()
    {
        PETAK = CreatePlayerAction("PETAK");
        SILANG = CreatePlayerAction("SILANG");
        BULAT = CreatePlayerAction("BULAT");
        SEGITIGA = CreatePlayerAction("SEGITIGA");

        L1_BUTTON = CreatePlayerAction("L1_BUTTON");
        L2_BUTTON = CreatePlayerAction("L2_BUTTON");
        R1_BUTTON = CreatePlayerAction("R1_BUTTON");
        R2_BUTTON = CreatePlayerAction("R2_BUTTON");
        R3_BUTTON = CreatePlayerAction("R3_BUTTON");
        SELECT_BUTTON = CreatePlayerAction("SELECT_BUTTON");
        START_BUTTON = CreatePlayerAction("START_BUTTON");
        ESC_BUTTON = CreatePlayerAction("ESC_BUTTON");
        ENTER_BUTTON = CreatePlayerAction("ENTER_BUTTON");

        Left = CreatePlayerAction("Left");
        Right = CreatePlayerAction("Right");
        Up = CreatePlayerAction("Up");
        Down = CreatePlayerAction("Down");

        RIGHT_ANALOG_LEFT = CreatePlayerAction("RIGHT_ANALOG_LEFT");
        RIGHT_ANALOG_RIGHT = CreatePlayerAction("RIGHT_ANALOG_RIGHT");
        RIGHT_ANALOG_UP = CreatePlayerAction("RIGHT_ANALOG_UP");
        RIGHT_ANALOG_DOWN = CreatePlayerAction("RIGHT_ANALOG_DOWN");

        SHORTCUT_LEFT = CreatePlayerAction("SHORTCUT_LEFT");
        SHORTCUT_RIGHT = CreatePlayerAction("SHORTCUT_RIGHT");
        SHORTCUT_UP = CreatePlayerAction("SHORTCUT_UP");
        SHORTCUT_DOWN = CreatePlayerAction("SHORTCUT_DOWN");

        CONFIRM_BUTTON = CreatePlayerAction("CONFIRM_BUTTON");
        CANCEL_BUTTON = CreatePlayerAction("CANCEL_BUTTON");
        ACTION_1_BUTTON = CreatePlayerAction("ACTION_1_BUTTON");
        ACTION_2_BUTTON = CreatePlayerAction("ACTION_2_BUTTON");
        CHANGE_PAGE_LEFT = CreatePlayerAction("CHANGE_PAGE_LEFT");
        CHANGE_PAGE_RIGHT = CreatePlayerAction("CHANGE_PAGE_RIGHT");
        QUEST_NAVIGATION = CreatePlayerAction("QUEST_NAVIGATION");

        BINDING_UP = CreatePlayerAction("BINDING_UP");
        BINDING_LEFT = CreatePlayerAction("BINDING_LEFT");
        BINDING_DOWN = CreatePlayerAction("BINDING_DOWN");
        BINDING_RIGHT = CreatePlayerAction("BINDING_RIGHT");
        BINDING_CONFIRM = CreatePlayerAction("BINDING_CONFIRM");
        BINDING_CANCEL = CreatePlayerAction("BINDING_CANCEL");

        // Must come after the four direction actions are created, because it takes them as inputs.
        // Placed earlier, it would receive null references.
        Rotate = CreateTwoAxisPlayerAction(Left, Right, Down, Up);
        // Subscribes to the set's last-input-type event. Other listeners, such as UIController,
        // attach their own handlers to the same event on the shared instance.
        OnLastInputTypeChanged += CheckDeviceType;
    }


    /// <summary>
    /// Returns a new set with default bindings. Each call builds a separate instance, so bindings
    /// added here belong only to the returned object.
    /// </summary>
    public static ControllerActions CreateWithJoystickBindings()
    {
        ControllerActions controller = new ControllerActions();

        // Keyboard defaults for the face actions. Z, X, C and V are reused later by CANCEL,
        // CONFIRM, ACTION_1 and ACTION_2.
        controller.BULAT.AddDefaultBinding(Key.Z);
        controller.SILANG.AddDefaultBinding(Key.X);
        controller.PETAK.AddDefaultBinding(Key.C);
        controller.SEGITIGA.AddDefaultBinding(Key.V);

        controller.L1_BUTTON.AddDefaultBinding(Key.A);
        controller.L2_BUTTON.AddDefaultBinding(Key.I);
        controller.R1_BUTTON.AddDefaultBinding(Key.D);
        controller.R2_BUTTON.AddDefaultBinding(Key.W);

        // Gamepad face buttons use the same Action1–Action4 mapping as CONFIRM, CANCEL, ACTION_1
        // and ACTION_2 below.
        controller.SEGITIGA.AddDefaultBinding(InputControlType.Action4);
        controller.PETAK.AddDefaultBinding(InputControlType.Action3);
        controller.SILANG.AddDefaultBinding(InputControlType.Action1);
        controller.BULAT.AddDefaultBinding(InputControlType.Action2);

        controller.L1_BUTTON.AddDefaultBinding(InputControlType.LeftBumper);
        controller.L2_BUTTON.AddDefaultBinding(InputControlType.LeftTrigger);
        controller.R1_BUTTON.AddDefaultBinding(InputControlType.RightBumper);
        controller.R2_BUTTON.AddDefaultBinding(InputControlType.RightTrigger);
        // R3 gets both Tab and the right-stick click, so either device can trigger it.
        controller.R3_BUTTON.AddDefaultBinding(Key.Tab);
        controller.R3_BUTTON.AddDefaultBinding(InputControlType.RightStickButton);

        controller.Up.AddDefaultBinding(Key.UpArrow);
        controller.Down.AddDefaultBinding(Key.DownArrow);
        controller.Left.AddDefaultBinding(Key.LeftArrow);
        controller.Right.AddDefaultBinding(Key.RightArrow);

        controller.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        controller.Down.AddDefaultBinding(InputControlType.LeftStickDown);
        controller.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        controller.Right.AddDefaultBinding(InputControlType.LeftStickRight);

        // START takes P on the keyboard and Command on a gamepad. SELECT takes M and Select.
        controller.START_BUTTON.AddDefaultBinding(Key.P);
        controller.SELECT_BUTTON.AddDefaultBinding(Key.M);

        controller.START_BUTTON.AddDefaultBinding(InputControlType.Command);
        controller.SELECT_BUTTON.AddDefaultBinding(InputControlType.Select);

        // ESC and ENTER have only keyboard bindings. UIController pairs them with CANCEL and
        // CONFIRM, so gamepad users reach the same callbacks through those actions.
        controller.ESC_BUTTON.AddDefaultBinding(Key.Escape);
        controller.ENTER_BUTTON.AddDefaultBinding(Key.Return);

        controller.SHORTCUT_UP.AddDefaultBinding(InputControlType.DPadUp);
        controller.SHORTCUT_DOWN.AddDefaultBinding(InputControlType.DPadDown);
        controller.SHORTCUT_LEFT.AddDefaultBinding(InputControlType.DPadLeft);
        controller.SHORTCUT_RIGHT.AddDefaultBinding(InputControlType.DPadRight);

        controller.CONFIRM_BUTTON.AddDefaultBinding(Key.X);
        controller.CANCEL_BUTTON.AddDefaultBinding(Key.Z);
        controller.ACTION_1_BUTTON.AddDefaultBinding(Key.C);
        controller.ACTION_2_BUTTON.AddDefaultBinding(Key.V);
        // CHANGE_PAGE_LEFT and CHANGE_PAGE_RIGHT share A and D with L1 and R1, and on a gamepad
        // they share the bumpers with L1 and R1.
        controller.CHANGE_PAGE_LEFT.AddDefaultBinding(Key.A);
        controller.CHANGE_PAGE_RIGHT.AddDefaultBinding(Key.D);

        controller.CONFIRM_BUTTON.AddDefaultBinding(InputControlType.Action1);
        controller.CANCEL_BUTTON.AddDefaultBinding(InputControlType.Action2);
        controller.ACTION_1_BUTTON.AddDefaultBinding(InputControlType.Action3);
        controller.ACTION_2_BUTTON.AddDefaultBinding(InputControlType.Action4);
        controller.CHANGE_PAGE_LEFT.AddDefaultBinding(InputControlType.LeftBumper);
        controller.CHANGE_PAGE_RIGHT.AddDefaultBinding(InputControlType.RightBumper);

        // QUEST_NAVIGATION has only a Shift binding and no gamepad control.
        controller.QUEST_NAVIGATION.AddDefaultBinding(Key.Shift);

        // Binding-screen directions accept three sources: the left stick, WASD and the arrow keys.
        controller.BINDING_UP.AddDefaultBinding(InputControlType.LeftStickUp);
        controller.BINDING_LEFT.AddDefaultBinding(InputControlType.LeftStickLeft);
        controller.BINDING_DOWN.AddDefaultBinding(InputControlType.LeftStickDown);
        controller.BINDING_RIGHT.AddDefaultBinding(InputControlType.LeftStickRight);

        controller.BINDING_UP.AddDefaultBinding(Key.W);
        controller.BINDING_LEFT.AddDefaultBinding(Key.A);
        controller.BINDING_DOWN.AddDefaultBinding(Key.S);
        controller.BINDING_RIGHT.AddDefaultBinding(Key.D);

        controller.BINDING_UP.AddDefaultBinding(Key.UpArrow);
        controller.BINDING_LEFT.AddDefaultBinding(Key.LeftArrow);
        controller.BINDING_DOWN.AddDefaultBinding(Key.DownArrow);
        controller.BINDING_RIGHT.AddDefaultBinding(Key.RightArrow);

        controller.BINDING_CONFIRM.AddDefaultBinding(InputControlType.Action1);
        controller.BINDING_CANCEL.AddDefaultBinding(InputControlType.Action2);

        // BINDING_CONFIRM and BINDING_CANCEL take K/L as well as X/Z. X and Z also fire
        // CONFIRM/CANCEL and SILANG/BULAT in the same frame.
        controller.BINDING_CONFIRM.AddDefaultBinding(Key.K);
        controller.BINDING_CANCEL.AddDefaultBinding(Key.L);

        controller.BINDING_CONFIRM.AddDefaultBinding(Key.X);
        controller.BINDING_CANCEL.AddDefaultBinding(Key.Z);

        return controller;
    }

    /// <summary>
    /// Returns InputManager.AnyKeyIsPressed, an is-pressed state. OnAnyButtonPressed instead
    /// returns the active device's was-pressed state.
    /// </summary>
    public bool OnAnyKeyPressed()
    {
        return InputManager.AnyKeyIsPressed;
    }

    public bool OnAnyButtonPressed()
    {
        return InputManager.ActiveDevice.AnyButtonWasPressed;
    }

    /// <summary>
    /// Hands each of the action's bindings to the set's RemoveBinding, reading action.Bindings
    /// again on each iteration.
    /// </summary>
    public void REMOVE_BINDING(PlayerAction action)
    {
        for (int i = 0; i < action.Bindings.Count; i++)
        {
            var bindings = action.Bindings;
            RemoveBinding(bindings[i]);
        }
    }

    /// <summary>
    /// Reset returns every action in this set to its default bindings, which are the ones added
    /// with AddDefaultBinding in the factory.
    /// </summary>
    public void RESET_BINDING()
    {
        Reset();
    }

    void CheckDeviceType(BindingSourceType obj)
    {

    }
}

// Stand-in for InControl's enums: the keys, controls, binding source types and device styles that src/ names.
namespace InControl
{
    /// <summary>
    /// Only some of InControl's keys, so their numeric values differ from the library's.
    /// </summary>
    public enum Key
    {
        A, C, D, I, K, L, M, P, S, V, W, X, Z,
        UpArrow, DownArrow, LeftArrow, RightArrow, Escape, Return, Tab, Shift
    }

    public enum InputControlType
    {
        Action1, Action2, Action3, Action4,
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftBumper, RightBumper, LeftTrigger, RightTrigger,
        Start, Select, Menu, View, Command, LeftCommand, RightCommand
    }

    public enum BindingSourceType { None, DeviceBindingSource, KeyBindingSource }

    public enum InputDeviceStyle { Unknown, PlayStation, PlayStation4, PlayStation5, NintendoSwitch }
}

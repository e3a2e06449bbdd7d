// Stand-in for InControl's InputManager and InputDevice: the active device and whether any key or button
// is down, as the host's input left them.
using System.Linq;

namespace InControl
{
    public static class InputManager
    {
        static readonly InputDevice active = new InputDevice();
        public static InputDevice ActiveDevice => active;

        /// <summary>True while the host holds an action as from the keyboard.</summary>
        public static bool AnyKeyIsPressed
            => HostInput.Source == BindingSourceType.KeyBindingSource && HostInput.Actions().Any(a => a.IsPressed);
    }

    public class InputDevice
    {
        /// <summary>True in the frame where the host pressed an action as from the controller.</summary>
        public bool AnyButtonWasPressed
            => HostInput.Source == BindingSourceType.DeviceBindingSource && HostInput.Actions().Any(a => a.WasPressed);
    }
}

// The host's hand on InControl (not part of InControl): it presses, holds and releases the actions of the
// live action sets by their names, says whether its input comes from the keyboard or a controller, and
// plays a key or control while an action listens for a binding. Each command counts from the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace InControl
{
    public static class HostInput
    {
        /// <summary>Where the host's input comes from; a change is raised to the action sets with the next command.</summary>
        public static BindingSourceType Source { get; set; } = BindingSourceType.KeyBindingSource;
        public static InputDeviceStyle DeviceStyle { get; set; } = InputDeviceStyle.Unknown;

        internal static IEnumerable<PlayerAction> Actions() => PlayerActionSet.live.ToArray().SelectMany(s => s.Actions);

        static List<PlayerAction> Find(string actionName)
        {
            var all = Actions().ToList();
            var found = all.Where(a => a.Name == actionName).ToList();
            if (found.Count == 0) found = all.Where(a => string.Equals(a.Name, actionName, StringComparison.OrdinalIgnoreCase)).ToList();
            return found;
        }

        static void Touch()
        {
            foreach (var set in PlayerActionSet.live.ToArray()) set.Input(Source, DeviceStyle);
        }

        /// <summary>Presses the action for one frame and releases it in the next; returns how many actions have that name.</summary>
        public static int Press(string actionName)
        {
            var found = Find(actionName);
            if (found.Count > 0) Touch();
            foreach (var a in found) a.HostTap();
            return found.Count;
        }

        /// <summary>Holds the action down (value 1, or the given analog value) until it is released.</summary>
        public static int Hold(string actionName) => Hold(actionName, 1f);
        public static int Hold(string actionName, float value)
        {
            var found = Find(actionName);
            if (found.Count > 0) Touch();
            foreach (var a in found) a.HostDown(value);
            return found.Count;
        }

        public static int Release(string actionName)
        {
            var found = Find(actionName);
            foreach (var a in found) a.HostUp();
            return found.Count;
        }

        public static void ReleaseAll()
        {
            foreach (var a in Actions()) a.HostUp();
        }

        /// <summary>The names of the actions of the live action sets.</summary>
        public static IEnumerable<string> ActionNames() => Actions().Select(a => a.Name).Distinct();

        /// <summary>Plays a key or a control (by its name) to the actions that listen for a binding; true if one took it.</summary>
        public static bool Bind(string keyOrControl)
        {
            BindingSource source;
            if (Enum.TryParse(keyOrControl, true, out Key key)) source = new KeyBindingSource(key);
            else if (Enum.TryParse(keyOrControl, true, out InputControlType control)) source = new DeviceBindingSource(control);
            else return false;
            bool taken = false;
            foreach (var set in PlayerActionSet.live.ToArray())
            {
                var action = set.listening;
                if (action == null) continue;
                set.Input(source.BindingSourceType, DeviceStyle);
                action.Found(source);
                taken = true;
            }
            return taken;
        }
    }
}

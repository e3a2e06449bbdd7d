// Stand-in for InControl's binding sources: a key or a controller control that an action is bound to,
// compared by value, named as the settings screens look them up ("Up Arrow", "X", "Action1").
using System;
using System.Text;

namespace InControl
{
    public abstract class BindingSource : IEquatable<BindingSource>
    {
        public abstract string Name { get; }
        public abstract BindingSourceType BindingSourceType { get; }
        public abstract bool Equals(BindingSource other);
        public override bool Equals(object obj) => obj is BindingSource b && Equals(b);
        public override int GetHashCode() => Name.GetHashCode();
        public override string ToString() => Name;

        public static bool operator ==(BindingSource a, BindingSource b)
            => ReferenceEquals(a, b) || (a is not null && b is not null && a.Equals(b));
        public static bool operator !=(BindingSource a, BindingSource b) => !(a == b);

        /// <summary>Spaces a name written in capitals ("UpArrow" reads "Up Arrow").</summary>
        internal static string Spaced(string name)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1])) sb.Append(' ');
                sb.Append(name[i]);
            }
            return sb.ToString();
        }
    }

    public class KeyBindingSource : BindingSource
    {
        public Key Key { get; }
        public KeyBindingSource(Key key) { Key = key; }
        public override string Name => Spaced(Key.ToString());
        public override BindingSourceType BindingSourceType => BindingSourceType.KeyBindingSource;
        public override bool Equals(BindingSource other) => other is KeyBindingSource k && k.Key == Key;
    }

    public class DeviceBindingSource : BindingSource
    {
        public InputControlType Control { get; }
        public DeviceBindingSource(InputControlType control) { Control = control; }
        public override string Name => Control.ToString();
        public override BindingSourceType BindingSourceType => BindingSourceType.DeviceBindingSource;
        public override bool Equals(BindingSource other) => other is DeviceBindingSource d && d.Control == Control;
    }

    public class BindingListenOptions
    {
        public bool IncludeKeys { get; set; } = true;
        public bool IncludeControllers { get; set; } = true;
        public bool IncludeMouseButtons { get; set; } = true;
        public bool IncludeMouseScrollWheel { get; set; } = true;
        public bool AllowDuplicateBindingsPerSet { get; set; }
        public bool UnsetDuplicateBindingsOnSet { get; set; }
        /// <summary>The most bindings an action keeps (0: no limit); the oldest go first.</summary>
        public uint MaxAllowedBindings { get; set; }
        /// <summary>Asked with each binding found while listening; false rejects it and listening goes on.</summary>
        public Func<PlayerAction, BindingSource, bool> OnBindingFound { get; set; }
        public Action<PlayerAction> OnBindingEnded { get; set; }
    }
}

// Stand-in for InControl's PlayerActionSet and PlayerTwoAxisAction: a set of named actions, its binding
// listen options (and whether its input stops while it listens), the last input type and device style (raised to its listeners when the host's input changes
// them), and two-axis actions read from four of its actions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public abstract class PlayerActionSet
    {
        internal static readonly List<PlayerActionSet> live = new List<PlayerActionSet>();
        internal PlayerAction listening;

        public List<PlayerAction> Actions { get; } = new List<PlayerAction>();
        public BindingListenOptions ListenOptions { get; set; } = new BindingListenOptions();
        /// <summary>While one of its actions listens for a binding, the set's actions read as not pressed.</summary>
        public bool PreventInputWhileListeningForBinding { get; set; }
        internal BindingSourceType LastInputType { get; private set; } = BindingSourceType.None;
        public InputDeviceStyle LastDeviceStyle { get; private set; } = InputDeviceStyle.Unknown;
        public event Action<BindingSourceType> OnLastInputTypeChanged;

        static PlayerActionSet() { Host.Resetting += live.Clear; }
        protected PlayerActionSet() { live.Add(this); }

        internal void Add(PlayerAction action) => Actions.Add(action);

        protected PlayerAction CreatePlayerAction(string name) => new PlayerAction(name, this);

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction,
            PlayerAction negativeYAction, PlayerAction positiveYAction)
            => new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);

        /// <summary>Removes the binding from every action of the set that has it.</summary>
        public void RemoveBinding(BindingSource binding)
        {
            foreach (var a in Actions) a.RemoveBinding(binding);
        }

        /// <summary>Gives every action its default bindings again.</summary>
        public void Reset()
        {
            foreach (var a in Actions) a.ResetBindings();
        }

        internal void Input(BindingSourceType type, InputDeviceStyle style)
        {
            if (type == BindingSourceType.DeviceBindingSource) LastDeviceStyle = style;
            if (type == LastInputType) return;
            LastInputType = type;
            OnLastInputTypeChanged?.Invoke(type);
        }
    }

    public class PlayerTwoAxisAction
    {
        readonly PlayerAction left, right, down, up;

        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            left = negativeX; right = positiveX; down = negativeY; up = positiveY;
        }

        public float X => Mathf.Clamp(right.Value - left.Value, -1f, 1f);
        public float Y => Mathf.Clamp(up.Value - down.Value, -1f, 1f);
        public Vector2 Vector => new Vector2(X, Y);
        public static implicit operator Vector2(PlayerTwoAxisAction action) => action.Vector;
    }
}

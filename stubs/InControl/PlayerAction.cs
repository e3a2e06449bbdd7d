// Stand-in for InControl's PlayerAction: a named action of an action set with its bindings (defaults,
// added, replaced, removed, found by listening) and its per-frame state (pressed, was pressed, was released,
// repeated while held, value), which the host feeds through HostInput.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    public class PlayerAction
    {
        readonly List<BindingSource> defaultBindings = new List<BindingSource>();
        readonly List<BindingSource> bindings = new List<BindingSource>();
        BindingSource replacing;
        int downFrame = -1, upFrame = -1;
        float heldValue;

        public string Name { get; }
        internal PlayerActionSet Owner { get; }
        public ReadOnlyCollection<BindingSource> Bindings { get; }
        public ReadOnlyCollection<BindingSource> UnfilteredBindings => Bindings;
        public event Action OnBindingsChanged;

        public float FirstRepeatDelay { get; set; } = 0.8f;
        public float RepeatDelay { get; set; } = 0.1f;
        public float StateThreshold { get; set; }
        public float Sensitivity { get; set; } = 1f;

        /// <summary>
        /// Internal here, while InControl's PlayerAction constructor is public.
        /// </summary>
        internal PlayerAction(string name, PlayerActionSet owner)
        {
            Name = name;
            Owner = owner;
            Bindings = bindings.AsReadOnly();
            owner?.Add(this);
        }

        // ---- State, as the host fed it: it counts from the frame after the host's command.
        int Frame => Time.frameCount;
        bool Down(int frame) => downFrame >= 0 && downFrame <= frame && (upFrame < downFrame || upFrame > frame);

        bool Blocked => Owner != null && Owner.PreventInputWhileListeningForBinding && Owner.listening != null;
        internal float Value => Down(Frame) && !Blocked ? heldValue * Sensitivity : 0f;
        public bool IsPressed => Down(Frame) && !Blocked && Math.Abs(heldValue) > StateThreshold;
        public bool WasPressed => IsPressed && downFrame == Frame;
        public bool WasReleased => !Blocked && downFrame >= 0 && upFrame == Frame && upFrame > downFrame && Math.Abs(heldValue) > StateThreshold;

        /// <summary>True on the frames where a held action repeats: after FirstRepeatDelay, then every RepeatDelay.</summary>
        public bool WasRepeated => IsPressed && Repeats(Frame) > Repeats(Frame - 1);

        int Repeats(int frame)
        {
            if (!Down(frame)) return 0;
            float held = (frame - downFrame) * Time.step;
            if (held < FirstRepeatDelay) return 0;
            return 1 + (RepeatDelay > 0f ? (int)((held - FirstRepeatDelay) / RepeatDelay + 1e-4f) : 0);
        }

        /// <summary>
        /// Unlike InControl, which reads an action's state from its bound keys and controls on each
        /// update, this stub takes its state only from HostDown, HostTap and HostUp. Its bindings
        /// never change what IsPressed, WasPressed, WasReleased or Value report.
        /// </summary>
        internal void HostDown(float value)
        {
            heldValue = value;
            if (Down(Frame + 1)) { if (upFrame > Frame + 1) upFrame = -1; }
            else { downFrame = Frame + 1; upFrame = -1; }
        }

        internal void HostTap()
        {
            HostDown(1f);
            upFrame = Math.Max(Frame + 2, downFrame + 1);
        }

        internal void HostUp()
        {
            if (!Down(Frame) && !Down(Frame + 1)) return;
            if (upFrame > downFrame && upFrame <= Frame + 1) return;
            upFrame = Math.Max(Frame + 1, downFrame + 1);
        }

        // ---- Bindings
        public void AddDefaultBinding(Key key) => AddDefaultBinding(new KeyBindingSource(key));
        public void AddDefaultBinding(InputControlType control) => AddDefaultBinding(new DeviceBindingSource(control));
        void AddDefaultBinding(BindingSource binding)
        {
            if (binding is null || defaultBindings.Contains(binding)) return;
            defaultBindings.Add(binding);
            if (!bindings.Contains(binding)) { bindings.Add(binding); Changed(); }
        }

        public bool InsertBindingAt(int index, BindingSource binding)
        {
            if (binding is null || bindings.Contains(binding)) return false;
            bindings.Insert(Mathf.Clamp(index, 0, bindings.Count), binding);
            Changed();
            return true;
        }

        public void RemoveBinding(BindingSource binding)
        {
            if (bindings.Remove(binding)) Changed();
        }

        public bool ReplaceBinding(BindingSource findBinding, BindingSource withBinding)
        {
            int i = bindings.IndexOf(findBinding);
            if (i < 0 || withBinding is null) return false;
            int existing = bindings.IndexOf(withBinding);
            bindings[i] = withBinding;
            if (existing >= 0 && existing != i) bindings.RemoveAt(existing);
            Changed();
            return true;
        }

        public bool HasBinding(BindingSource binding) => binding is not null && bindings.Contains(binding);

        /// <summary>
        /// Internal here, while InControl's ResetBindings is public.
        /// </summary>
        internal void ResetBindings()
        {
            bindings.Clear();
            bindings.AddRange(defaultBindings);
            Changed();
        }

        void Changed() => OnBindingsChanged?.Invoke();

        // ---- Listening for a binding: the host's HostInput.Bind plays the key or control that is pressed.
        internal bool IsListeningForBinding => Owner != null && Owner.listening == this;

        public void ListenForBinding() => Listen(null);
        public void ListenForBindingReplacing(BindingSource binding) => Listen(binding);

        void Listen(BindingSource toReplace)
        {
            if (Owner == null) return;
            if (Owner.listening != null && Owner.listening != this) Owner.listening.StopListeningForBinding();
            replacing = toReplace;
            Owner.listening = this;
        }

        public void StopListeningForBinding()
        {
            if (!IsListeningForBinding) return;
            Owner.listening = null;
            replacing = null;
        }

        internal void Found(BindingSource binding)
        {
            var options = Owner.ListenOptions ?? new BindingListenOptions();
            if (binding is KeyBindingSource && !options.IncludeKeys) return;
            if (binding is DeviceBindingSource && !options.IncludeControllers) return;
            if (!options.AllowDuplicateBindingsPerSet && !options.UnsetDuplicateBindingsOnSet
                && Owner.Actions.Exists(a => a != this && a.HasBinding(binding))) return;
            if (options.OnBindingFound != null && !options.OnBindingFound(this, binding)) return;
            if (!IsListeningForBinding) return;

            if (!HasBinding(binding))
            {
                if (options.UnsetDuplicateBindingsOnSet)
                    foreach (var a in Owner.Actions)
                        if (a != this && a.HasBinding(binding)) a.RemoveBinding(binding);
                if (replacing is not null && HasBinding(replacing)) ReplaceBinding(replacing, binding);
                else
                {
                    bindings.Add(binding);
                    if (options.MaxAllowedBindings > 0)
                        while (bindings.Count > options.MaxAllowedBindings) bindings.RemoveAt(0);
                    Changed();
                }
            }
            StopListeningForBinding();
            options.OnBindingEnded?.Invoke(this);
        }
    }
}

// Stand-in for Odin Inspector's attributes (Sirenix.OdinInspector) that src/ puts on its fields and methods.
// They only draw the inspector in Unity's editor; here they keep the arguments they were given.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Large }

    public enum ButtonStyle { Box }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
        public readonly ButtonSizes Size;
        public readonly ButtonStyle Style;
        public ButtonAttribute(ButtonSizes size, ButtonStyle style) { Size = size; Style = style; }
    }

    /// <summary>Names the member whose values (a <see cref="ValueDropdownList{T}"/>) the field may take.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ValueDropdownAttribute : Attribute
    {
        public readonly string ValuesGetter;
        public ValueDropdownAttribute(string valuesGetter) { ValuesGetter = valuesGetter; }
    }
}

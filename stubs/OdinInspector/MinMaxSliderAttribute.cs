// Stand-in for the [MinMaxSlider] attribute (Odin Inspector's, which draws a Vector2 field as a range between
// two bounds). The files of src/ that use it import no namespace for it, so it stands in the global namespace.
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class MinMaxSliderAttribute : Attribute
{
    public readonly float MinValue, MaxValue;
    public MinMaxSliderAttribute(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }
}

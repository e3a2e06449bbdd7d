/// <summary>
/// Text bubble position enum with UPPER, valued 0, as its only member.
/// </summary>
public enum TextBubblePosition
{
    UPPER = 0,
}

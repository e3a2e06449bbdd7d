/// <summary>
/// Kinds of mole; NONE marks a hidden mole or a hit on an empty spot.
/// </summary>
public enum MoleID
{
    NONE,
    GOOD,
    NORMAL,
    BAD
}

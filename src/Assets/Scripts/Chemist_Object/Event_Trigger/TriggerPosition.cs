/// <summary>
/// Enum whose only value is NONE.
/// </summary>
public enum TriggerPosition
{
    NONE,
}

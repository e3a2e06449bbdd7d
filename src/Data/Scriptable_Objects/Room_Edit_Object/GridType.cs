/// <summary>
/// Grid type enum whose only member is NONE.
/// </summary>
public enum GridType
{
    NONE,
}

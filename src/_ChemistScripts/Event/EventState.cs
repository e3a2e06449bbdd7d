/// <summary>
/// Event lifecycle values; NONE is 0, so default fields read as NONE.
/// </summary>
public enum EventState
{
    NONE,
    PENDING,
    ACTIVE,
    COMPLETED
}

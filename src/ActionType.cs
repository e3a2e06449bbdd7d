/// <summary>
/// Enum with two values, SCHEDULE and EVENT.
/// </summary>
public enum ActionType
{
    SCHEDULE,
    EVENT
}

/// <summary>
/// Enum of three cheat command kinds: None, PlayEvent and TriggerEvent.
/// </summary>
public enum CheatCommandType
{
    None,
    PlayEvent,
    TriggerEvent
}

/// <summary>
/// A trigger with no collider handling of its own; it fires only when CallEvent is called, and
/// exposes a player trigger condition.
/// </summary>
public class EventTriggerPlayer : ChemistEventTrigger
{
    private GlobalEnum.PlayerTriggerCondition playerTriggerCondition;

    public void CallEvent()
    {
        TriggerEvent();
    }

    public GlobalEnum.PlayerTriggerCondition GetPlayerTriggerCondition
    {
        get { return playerTriggerCondition; }
    }
}

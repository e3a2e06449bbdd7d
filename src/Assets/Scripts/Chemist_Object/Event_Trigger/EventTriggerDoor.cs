/*
 * A trigger bound to a door ID; INIT stores the ID first and then registers the trigger with
 * ChemistEventManager.
 */
using UnityEngine;

public class EventTriggerDoor : ChemistEventTrigger
{
    private GlobalEnum.DoorID doorID;

    public void INIT(GlobalEnum.DoorID door)
    {
        doorID = door;
        ChemistEventManager.REGISTER_EVENT_TRIGGER_DOOR(this);
    }

    public GlobalEnum.DoorID GetDoorID
    {
        get { return doorID; }
    }
}

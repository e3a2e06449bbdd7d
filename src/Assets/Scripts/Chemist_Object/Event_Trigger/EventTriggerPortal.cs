/*
 * A trigger bound to a portal ID; INIT stores the ID and then registers the trigger with
 * ChemistEventManager.
 */
using UnityEngine;

public class EventTriggerPortal : ChemistEventTrigger
{
    private GlobalEnum.PortalID portalID;

    public void INIT(GlobalEnum.PortalID portal)
    {
        portalID = portal;
        ChemistEventManager.REGISTER_EVENT_TRIGGER_PORTAL(this);
    }

    public GlobalEnum.PortalID GetPortalID
    {
        get { return portalID; }
    }
}

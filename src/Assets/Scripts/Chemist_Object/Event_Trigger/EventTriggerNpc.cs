/*
 * A trigger bound to an NPC ID; INIT stores the ID and then registers with ChemistEventManager.
 */
using UnityEngine;

public class EventTriggerNpc : ChemistEventTrigger
{
    private NPCEnum.NpcID npcID;

    public void INIT(NPCEnum.NpcID npc)
    {
        npcID = npc;
        ChemistEventManager.REGISTER_EVENT_TRIGGER_NPC(this);
    }

    public NPCEnum.NpcID GetNpcID
    {
        get { return npcID; }
    }
}

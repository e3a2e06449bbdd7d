/*
 * Puts an NPC to sleep in the first non-null bed it finds, records that bed and stops the step.
 * The event path does the same but invokes the handler on every call, whether or not a bed was
 * found.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActionStepSleep : ActionStep
{
    protected override void ScheduleStepAction()
    {
        List<BedObject> bed = npc.GetInteractiveObject<BedObject>();
        if (bed.Count > 0)
        {
            BedObject o = bed.First(x => x != null);
            if (o != null)
            {
                npc.Sleep(o);
                npc.bedObject = o;
                npc.GetActivityState = NPCEnum.NpcActivityState.SLEEP;
                stepActive = false;
            }
        }
    }

    protected override void EventStepAction()
    {
        ScheduleStepAction();

        if (OnWaypointReach != null)
            OnWaypointReach(this, System.EventArgs.Empty);
    }
}

/*
 * Makes an NPC interact with one object at the waypoint. The object whose GetName matches the
 * waypoint's interactString is preferred, otherwise the first non-null object GetInteractiveObject
 * returns is used. isInteract and stepActive are cleared together so Interact runs only once, and
 * with no objects the step retries every frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActionStepInteract : ActionStep
{
    bool isInteract = false;

    protected override void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        base.Set(chara, type, onWPReach);

        isInteract = true;
    }

    protected override void ScheduleStepAction()
    {
        if (!isInteract) return;

        List<IInteractiveObject> io = npc.GetInteractiveObject<IInteractiveObject>();
        if (io.Count > 0)
        {
            var matches = io.Find(x => x.GetName() == waypoint.interactString);
            if (!(matches is null))
            {
                IInteractiveObject o = matches;
                
                
                isInteract = false;
                o.Interact(npc);
                stepActive = false;
                return;
            }
            else
            {
                IInteractiveObject o = io.First(x => x != null);
                if (o != null)
                {
                    isInteract = false;
                    o.Interact(npc);
                    stepActive = false;
                }
            }

        }
    }
}

/*
 * Works like the close-door step but waits for an OPEN interaction ID. Only the first door that
 * GetInteractiveObject returns is checked, and Interact runs once; until the ID matches, the step
 * retries every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionStepOpenDoor : ActionStep
{
    private bool isInteract = false;

    protected override void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        base.Set(chara, type, onWPReach);
        isInteract = true;
    }

    protected override void ScheduleStepAction()
    {
        if (!isInteract) return;

        List<Door> door = npc.GetInteractiveObject<Door>();
        if (door != null)
        {
            if (door.Count > 0)
            {
                if (door[0].GetInteractionID() == InteractionEnum.InteractionID.OPEN.ToString())
                {
                    stepActive = false;
                    isInteract = false;
                    door[0].Interact(npc);                    
                }

            }
        }
        
    }
}

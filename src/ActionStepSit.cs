/*
 * Seats an NPC at its waypoint, using the chair linked through the waypoint's guid reference when
 * there is one and FindAvailableSeat otherwise. A failed Sit leaves the step active so the same
 * chair is tried again next frame. Finding no chair sets the NPC to idle and stops the step. The
 * overridden StepUpdate counts the wait only while the NPC is in the SIT state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionStepSit : ActionStep
{
    private ChairObject chair;
    private bool sitSuccess = false;

    /// <summary>
    /// True once npc.Sit has succeeded for the chosen chair.
    /// </summary>
    public bool IsSitSuccess => sitSuccess;

    protected override void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        base.Set(chara, type, onWPReach);
        if (waypoint.guidReference.gameObject != null)
        {
            chair = waypoint.guidReference.gameObject.GetComponent<ChairObject>();
        }
    }

    public override void StepUpdate()
    {
        if (stepActive)
        {
            if (MoveToWaypoint())
                return;

            if (actionType == ActionType.SCHEDULE)
                ScheduleStepAction();
            else if (actionType == ActionType.EVENT)
                EventStepAction();
        }

        // This timer also needs the SIT state, so the wait starts when sitting succeeds, and the
        // handler is never invoked from here while the NPC stays IDLE.
        if (actionType == ActionType.SCHEDULE && npc.GetActivityState == NPCEnum.NpcActivityState.SIT)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= actionDelay)
            {
                if (OnWaypointReach != null)
                    OnWaypointReach(this, System.EventArgs.Empty);
            }
        }

        
    }

    protected override void ScheduleStepAction()
    {
        if (chair != null)
        {
            sitSuccess = npc.Sit(chair);
            if (sitSuccess)
            {
                npc.GetActivityState = NPCEnum.NpcActivityState.SIT;
                stepActive = false;
            }
        }
        else
        {

            // The found chair is kept in the field, so a failed Sit is retried on that chair next
            // frame instead of searching again.
            chair = FindAvailableSeat();        
            if (chair == null)
            {            
                npc.GetActivityState = NPCEnum.NpcActivityState.IDLE;
                stepActive = false;
                return;
            }
            else
            {
                sitSuccess = npc.Sit(chair);            
                if (sitSuccess)
                {
                    npc.GetActivityState = NPCEnum.NpcActivityState.SIT;
                    stepActive = false;
                }
            }
        }        
    }

    private ChairObject FindAvailableSeat()
    {
        bool isAvailable = false;
        List<ChairObject> seat = npc.GetInteractiveObject<ChairObject>();
        if (seat.Count == 0) {            
            return null; 
        }

        // The search tries, in order: a chair named like the waypoint's interactString; during an
        // event, the first chair the event player reports empty; otherwise, the first seatable
        // chair. If the last chair in the list is not seatable, it returns the chair held by a
        // PlayerCharacter, or null if there is none.
        var matches = seat.Find(x => x.name == waypoint.interactString);
        if (matches != null)
        {
            ChairObject o = matches;
            return o;
        }

        for (int i = 0; i < seat.Count; i++)
        {
            ChairObject o = null;
            if (seat[i] == null) continue;

            if (npc.npcEvent.onEvent)
            {
                if (ChemistEventPlayer.Instance.IsEmptyChairEvent(seat[i]))
                {
                    return seat[i];
                }
            }
            else
            {
                o = seat[i];

                if (charaType == ActionCharacter.NPC)
                {
                    isAvailable = o.IsSeatable(npc);
                }
                else if (charaType == ActionCharacter.PLAYER)
                {
                    isAvailable = o.IsSeatable(player);
                }
                if (isAvailable)
                {
                    return o;
                }
                else if (i == seat.Count - 1)
                {
                    o = seat.Find(x => x.Character is PlayerCharacter);
                    return o;
                }
            }
        }

        return null;       

    }
}

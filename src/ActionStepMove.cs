/*
 * Walks the character with the base movement and has no schedule action, so a scheduled move
 * finishes by the base wait timer. On an event step it sets the arrival facing and plays the NPC
 * event's forced animation or idle, with idle always used for a player. It then reports completion
 * and stops after one call.
 */
using UnityEngine;

public class ActionStepMove : ActionStep
{
    protected override void EventStepAction()
    {
        if (charaType == ActionCharacter.NPC)
        {
            if (waypoint.WAYPOINT_DIRECTION == GlobalEnum.Direction.None)
            {
                npc.SetFacingDirection();
            }
            else
            {
                npc.SetDirection(waypoint.WAYPOINT_DIRECTION);
            }

            GlobalEnum.TypeAnimation anim = npc.npcEvent.GetForcedAnim;
            if (npc.npcEvent.IsForcedAnim)
            {
                npc.GetCharacterAnimation.PlayAnimation(anim, true);
                npc.GetActivityState = NPCEnum.NpcActivityState.ACTION;
            }
            else
            {
                npc.GetCharacterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);
                npc.GetActivityState = NPCEnum.NpcActivityState.IDLE;
            }
        }
        else if (charaType == ActionCharacter.PLAYER)
        {
            if (waypoint.WAYPOINT_DIRECTION == GlobalEnum.Direction.None)
            {
                player.SetFacingDirection();
            }
            else
            {
                player.SetDirection(waypoint.WAYPOINT_DIRECTION);
            }

            player.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
        }

        if (OnWaypointReach != null)
            OnWaypointReach(this, System.EventArgs.Empty);

        stepActive = false;
    }
}

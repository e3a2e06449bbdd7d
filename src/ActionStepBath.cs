/*
 * Hides the character's shadow after setup and walks an NPC to the waypoint with BATH as both the
 * walking and the arrival animation, passing false where the base step passes true.
 */
using UnityEngine;

public class ActionStepBath : ActionStep
{
    protected override void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        base.Set(chara, type, onWPReach);
        shadow.SetActive(false);
    }

    protected override bool MoveToWaypoint()
    {
        if (!isWaypointReach)
        {
            if (charaType == ActionCharacter.NPC)
            {
                npc.WalkToWaypoint(GlobalEnum.TypeAnimation.BATH, GlobalEnum.TypeAnimation.BATH, false);
            }
            else if (charaType == ActionCharacter.PLAYER)
            {
                player.MoveToWaypoint();
            }
            return true;
        }
        
        return false;
    }
}

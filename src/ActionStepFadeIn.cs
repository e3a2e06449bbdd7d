/*
 * Fades a character in at its waypoint over fadeInDuration seconds. MoveToWaypoint teleports the
 * character to the waypoint instead of walking and always returns false, so the fade starts on the
 * same frame. Sprite alpha rises from 0 to 1 while shadow alpha rises from 0 to 0.3019608. The
 * event path then stops the step and reports, while the schedule path keeps running and relies on
 * the base wait timer.
 */
using UnityEngine;

public class ActionStepFadeIn : ActionStep
{
    private float fadeInDuration = 0.5f; // total duration of fade (seconds)
    private float fadeElapsed = 0f;

    protected override void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        base.Set(chara, type, onWPReach);
        fadeElapsed = 0f;
        // Extends the wait so the schedule timer cannot fire before the fade ends. A waypoint wait
        // of 2 seconds becomes 2.5.
        actionDelay += fadeInDuration;
    }

    protected override void ScheduleStepAction()
    {
        // increase alpha gradually in Update using interpolation
        fadeElapsed += Time.deltaTime;
        // Progress runs from 0 to 1. At fadeElapsed 0.25, t is 0.25 / 0.5 = 0.5 and shadowT is
        // about 0.151, and the branch below pins t at 1 once the duration has passed.
        float t = Mathf.Min(fadeElapsed, fadeInDuration) / fadeInDuration;
        if (fadeElapsed >= fadeInDuration)
        {
            t = 1f;
        }
        float shadowT = Mathf.Lerp(0f, 0.3019608f, t / 1f);
        npc.GetSpriteRenderer.color = new Color(1f, 1f, 1f, t);
        npc.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, shadowT);
        npc.GetCharacterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Walk, true);
        npc.GetActivityState = NPCEnum.NpcActivityState.WALK;

        // Sets the waypoint's field as the NPC's field on every frame of the fade.
        npc.GetNPCFieldID = waypoint.GetCurrentField;
    }

    protected override void EventStepAction()
    {
        // increase alpha gradually in Update using interpolation
        fadeElapsed += Time.deltaTime;
        float t = Mathf.Min(fadeElapsed, fadeInDuration) / fadeInDuration;
        if (fadeElapsed >= fadeInDuration)
        {
            t = 1f;
        }
        float shadowT = Mathf.Lerp(0f, 0.3019608f, t / 1f);

        if (charaType == ActionCharacter.NPC)
        {
            npc.GetSpriteRenderer.color = new Color(1f, 1f, 1f, t);
            npc.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, shadowT);
            npc.GetCharacterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);
            npc.GetActivityState = NPCEnum.NpcActivityState.IDLE;
        }
        else if (charaType == ActionCharacter.PLAYER)
        {
            // A player's alpha is applied to every sprite that GetSprites returns.
            foreach(SpriteRenderer x in player.characterAnimation.GetSprites())
            {
                x.color = new Color(1f, 1f, 1f, t);
            }
            player.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
            player.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, shadowT);
        }

        if (fadeElapsed >= fadeInDuration)
        {
            stepActive = false;
            if (OnWaypointReach != null)
                OnWaypointReach(this, System.EventArgs.Empty);
        }
    }

    protected override bool MoveToWaypoint()
    {
        if (!isWaypointReach)
        {
            NPCWaypoint destPoint;
            if (charaType == ActionCharacter.NPC)
            {
                destPoint = npc.destPoint;
                npc.SetPosition(destPoint.WAYPOINT_POSITION);
            }
            else if (charaType == ActionCharacter.PLAYER)
            {
                destPoint = player.destPoint;
                player.SetPosition(destPoint.WAYPOINT_POSITION);
            }            
        }
        return false;
    }
}

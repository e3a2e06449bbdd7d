/*
 * Once the character has walked to its waypoint, sprite alpha falls from 1 to 0 and shadow alpha
 * falls from 0.3019608 to 0 over fadeOutDuration seconds. The schedule path handles only an NPC,
 * keeps the walking animation and leaves completion to the base timer. The event path handles an
 * NPC or a player, idles it, and stops and reports once the fade ends.
 */
using UnityEngine;

public class ActionStepFadeOut : ActionStep
{
    private float fadeOutDuration = 0.5f; // total duration of fade (seconds)
    private float fadeElapsed = 0f;

    protected override void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        base.Set(chara, type, onWPReach);
        fadeElapsed = 0f;
        // Adds the fade time to the waypoint wait, so the schedule timer fires no earlier than the
        // end of the fade.
        actionDelay += fadeOutDuration;
    }

    protected override void ScheduleStepAction()
    {
        // decrease alpha gradually in Update using interpolation
        fadeElapsed += Time.deltaTime;
        float clamT = Mathf.Min(fadeElapsed, fadeOutDuration);
        // Progress is inverted here. At fadeElapsed 0.1, clamT is 0.1 and t = 1 - 0.2 = 0.8,
        // giving shadowT about 0.242.
        float t = 1 - (clamT / fadeOutDuration);
        if (fadeElapsed >= fadeOutDuration)
        {
            t = 0f;
        }

        float shadowT = Mathf.Lerp(0f, 0.3019608f, t / 1f);

        npc.GetSpriteRenderer.color = new Color(1f, 1f, 1f, t);
        npc.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, shadowT);
        npc.GetCharacterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Walk, true);
        npc.GetActivityState = NPCEnum.NpcActivityState.WALK;
    }

    protected override void EventStepAction()
    {
        fadeElapsed += Time.deltaTime;
        float clamT = Mathf.Min(fadeElapsed, fadeOutDuration);
        float t = 1 - (clamT / fadeOutDuration);
        if (fadeElapsed >= fadeOutDuration)
        {
            t = 0f;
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
            foreach (SpriteRenderer x in player.characterAnimation.GetSprites())
            {
                x.color = new Color(1f, 1f, 1f, t);
            }
            player.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
            player.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, shadowT);
        }

        // Completion is checked after the last frame's alpha has been applied, so the character is
        // fully transparent before the handler runs.
        if (fadeElapsed >= fadeOutDuration)
        {
            stepActive = false;
            if (OnWaypointReach != null)
                OnWaypointReach(this, System.EventArgs.Empty);
        }
    }
}

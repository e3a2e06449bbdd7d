/*
 * Adapts a scene NPC to the event player's actor interface, passing each event command (placement,
 * facing, dialog bubbles, waypoint moves, emoticons, forced animations, reset) to that NPC and its
 * animation component. INIT must run first, since every override uses the npc captured there. When
 * the event is dynamic, a seated NPC stays where it is and facing commands are ignored. A forced
 * BATH animation hides the NPC's shadow; stopping or skipping the animation turns it back on.
 */
using System;
using UnityEngine;

[Serializable]
public class NPCEvent : ActorEvent
{
    NPC npc = null;
    CharacterChemist.Animation.CharacterAnimationNPC characterAnimation;

    /// <summary>
    /// Caches the NPC, its ID in the inherited npcID and its animation component; the other members
    /// rely on these being set.
    /// </summary>
    public void INIT(NPC npc)
    {
        npcID = npc.GetNpcID;
        this.npc = npc;
        this.characterAnimation = npc.GetCharacterAnimation;
    }

    // Set Event Handle
    public override void SetInitialActor(Vector3 startPos, GlobalEnum.Direction startDir, bool _isDynamic)
    {
        base.SetInitialActor(startPos, startDir, _isDynamic);

        this.npc.SetCharacterOnEvent(_isDynamic);

        // A dynamic event leaves an NPC that is sitting or doing a seated action where it is.
        // Position, facing and idle animation are reset only when the NPC is not seated or the
        // event is not dynamic.
        bool keepSeat = _isDynamic && (this.npc.GetActivityState == NPCEnum.NpcActivityState.SIT_ACTION || this.npc.GetActivityState == NPCEnum.NpcActivityState.SIT);

        if (!keepSeat)
        {
            this.npc.SetPosition(startPos);
            this.npc.SetDirection(startDir);
            this.npc.GetCharacterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);
        }

        this.npc.GetNpcBubbleText.Hide(true);
    }

    public override void SetActorDirection(GlobalEnum.Direction dir)
    {
        // Facing commands are dropped while a forced animation holds the pose and during dynamic
        // events. Direction.None means turn toward the player.
        if (this.isForcedAnim)
            return;

        if (ChemistEventPlayer.Instance.IsDynamic)
            return;

        if (dir == GlobalEnum.Direction.None)
            this.npc.LookAtPlayer();
        else
            this.npc.SetDirection(dir);
    }

    public override BubbleText SetActorDialog(DialogData dialog, EventHandler onComplete)
    {
        var curBubble = this.npc.GetNpcBubbleText;
        var normPos = World.GET_OBJ_NORMALIZE_POSITION(this.npc.gameObject);

        // A null dialog is replaced with a placeholder line, so the bubble still shows and
        // onComplete is still attached.
        if (dialog == null)
        {
            dialog = new DialogData(NPCEnum.NpcID.NONE, string.Empty);
            dialog.dialogContent = "DIALOG ERROR";
        }

        curBubble.Call(dialog, normPos.x);
        curBubble.OnTextComplete = onComplete;

        return curBubble;
    }

    public override void SetActorEventWaypoint(NPCWaypoint waypoint, bool isNextMove, EventHandler onReach, bool isReversed)
    {
        // Waypoint moves issued when no event is running are logged and dropped, so neither the
        // base nor the NPC receives the move.
        if (!ChemistEventManager.ON_EVENT)
        {
            Debug.LogError("EVENT STEP MOVE TERMINATED");
            return;
        }

        base.SetActorEventWaypoint(waypoint, isNextMove, onReach, isReversed);

        this.npc.SetEventWaypoint(waypoint, isNextMove, isReversed);
    }

    public override void SetActorEmoticon(GlobalEnum.EmoticonIDEnum emoticonID, Vector3 offset)
    {
        this.npc.PlayEmoticonClip(emoticonID, offset);
    }

    public override void SetForcedAnimation(GlobalEnum.TypeAnimation anim, GlobalEnum.Direction dir = GlobalEnum.Direction.Bottom, float depth = 0, Vector2 offset = new Vector2())
    {
        // Only animation and direction go to the base. Depth and offset are applied to the NPC as
        // an override that StopForcedAnimation and ResetForEvent remove.
        base.SetForcedAnimation(anim, dir);
        this.npc.SetDirection(dir);
        this.characterAnimation.PlayAnimation(anim, dir, true);

        this.npc.ApplyEventOverrideOffset(depth, offset);

        // The BATH pose hides the shadow; StopForcedAnimation and SkipHandle turn it back on.
        if (anim == GlobalEnum.TypeAnimation.BATH)
            npc.GetShadow.SetActive(false);
    }

    public override void StopForcedAnimation()
    {
        base.StopForcedAnimation();

        this.npc.RemoveEventOverrideOffset();
        this.characterAnimation.PlayAnimation(this.forcedAnim, true);
        this.npc.SetDirection(npc.CurrentDirection);

        if (forcedAnim == GlobalEnum.TypeAnimation.BATH)
            npc.GetShadow.SetActive(true);
    }

    // This function is only called if the event is skipped while playing event
    public override void SkipHandle()
    {
        if (forcedAnim == GlobalEnum.TypeAnimation.BATH)
            npc.GetShadow.SetActive(true);
    }

    public override void ResetForEvent(bool isDynamic)
    {
        // Only non-dynamic events clear the event offset and reset the NPC's current plan. The
        // visual resets below run for both kinds.
        if (!isDynamic)
        {
            this.npc.RemoveEventOverrideOffset();
            this.npc.ResetCurrentPlan();
        }

        this.npc.ForceSetSpriteAlpha(1f);
        this.npc.GetDialogRoom.PauseRelatedDialogRoom();
        this.npc.GetNpcBubbleText.Show();
        this.npc.ResetSleep();
        this.npc.currentDepth = 0f;
    }

    public override Vector3 GetCurrentPosition { get { return this.npc.POSITION; } }
    public override GameObject GetActorGameObject { get { return npc.gameObject; } }
}

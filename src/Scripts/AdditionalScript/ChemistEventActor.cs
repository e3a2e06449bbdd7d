/*
 * Defines the per-character hooks that a scripted event drives, plus a serializable record naming
 * an event's actor. ActorEvent is a base class whose virtual methods track event and
 * forced-animation state, and it reports the forced-animation state to ChemistEventPlayer.
 * GetActorEvent resolves an NPC id to the player's or an NPC's instance. ChemistEventActor keeps
 * the NPC as text and parses it back into an id on demand.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ActorEvent
{
    protected NPCEnum.NpcID npcID;
    public bool onEvent = false;

    protected bool isForcedAnim;
    protected GlobalEnum.TypeAnimation forcedAnim = GlobalEnum.TypeAnimation.Idle;

    public EventHandler OnEventStart;
    public EventHandler OnEventWaypointReach;

    /// <summary>
    /// The base version ignores its position, direction and flag arguments; it only marks the actor
    /// as in an event and raises OnEventStart with this actor as the sender.
    /// </summary>
    public virtual void SetInitialActor(Vector3 startPos, GlobalEnum.Direction startDir, bool _isDynamic)
    {
        onEvent = true;
        if (OnEventStart != null) OnEventStart(this, EventArgs.Empty);
    }

    /// <summary>
    /// Stores the reach callback only; nothing in this base class ever invokes it.
    /// </summary>
    public virtual void SetActorEventWaypoint(NPCWaypoint waypoint, bool isNextMove, EventHandler onReach, bool isReversed)
    {
        OnEventWaypointReach = onReach;
    }

    public virtual BubbleText SetActorDialog(DialogData dialog, EventHandler onComplete)
    {
        Debug.LogError("EVENT : ACTOR SET DIALOG NOT IMPLEMENTED");
        return null;
    }

    public virtual void SetForcedAnimation(GlobalEnum.TypeAnimation anim, GlobalEnum.Direction dir = GlobalEnum.Direction.Bottom, float depth = 0, Vector2 vector2 = default(Vector2))
    {
        // The flag is set locally and also mirrored to ChemistEventPlayer under this actor's
        // npcID, so both places agree; StopForcedAnimation undoes both and falls back to Idle.
        isForcedAnim = true;
        ChemistEventPlayer.Instance.SetForcedAnimState(npcID, true);
        forcedAnim = anim;
    }

    public virtual void StopForcedAnimation()
    {
        isForcedAnim = false;
        ChemistEventPlayer.Instance.SetForcedAnimState(npcID, false);
        forcedAnim = GlobalEnum.TypeAnimation.Idle;
    }

    public virtual void SetActorEmoticon(GlobalEnum.EmoticonIDEnum emoticonID, Vector3 offset)
    {

    }

    public virtual void SetActorDirection(GlobalEnum.Direction dir)
    {

    }

    public virtual void SkipHandle()
    {

    }

    public virtual void ResetForEvent(bool isDynamic)
    {

    }

    public virtual void Reset()
    {
        onEvent = false;
    }

    public NPCEnum.NpcID GetNPCID
    {
        get { return npcID; }
    }

    public virtual Vector3 GetCurrentPosition
    {
        get { return Vector3.zero; }
    }

    public bool IsForcedAnim
    {
        get { return isForcedAnim; }
    }

    public GlobalEnum.TypeAnimation GetForcedAnim
    {
        get { return forcedAnim; }
    }

    public static ActorEvent GetActorEvent(NPCEnum.NpcID id)
    {
        // NONE stands for the player, so any ChemistEventActor whose name fails to parse resolves
        // to the player's event.
        if (id == NPCEnum.NpcID.NONE) return PlayerCharacter.Instance.playerEvent;

        return NPCManager.GET_NPC(id).npcEvent;
    }

    public virtual GameObject GetActorGameObject
    {
        get { return null; }
    }
}

[Serializable]
public class ChemistEventActor
{
    public string eventActorNPC;
    public Color eventActorColor;

    public NPCEnum.NpcID GetActorNPC
    {
        get
        {
            NPCEnum.NpcID id;
            return Enum.TryParse(eventActorNPC, out id) ? id : NPCEnum.NpcID.NONE;
        }
    }

    public void Clone(ChemistEventActor target)
    {
        this.eventActorNPC = target.eventActorNPC;
        this.eventActorColor = target.eventActorColor;
    }

    public void CloneForPlayer(ChemistEventActor target)
    {
        this.eventActorNPC = target.eventActorNPC;
        this.eventActorColor = target.eventActorColor;
    }
}

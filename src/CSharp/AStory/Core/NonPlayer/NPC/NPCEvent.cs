/*
 * Holds one NPC's event callbacks and the onEvent flag that switches NPC onto its event path. NPC
 * invokes OnEventWaypointReach when an event route ends. Reset nulls all four callbacks but leaves
 * onEvent unchanged.
 */
using System;
using UnityEngine.Events;

public class NPCEvent
{
    public EventHandler OnEventWaypointReach { get; set; }
    public EventHandler OnEventEnded { get; set; }

    public UnityEvent OnNextEventStart { get; set; }

    public EventHandler OnEventStart { get; set; }

    private NPC npc;

    private bool _onEvent;

    public void INIT(NPC npc)
    {
        this.npc = npc;
    }

    public void Reset()
    {
        OnEventWaypointReach = null;

        OnEventEnded = null;

        OnNextEventStart = null;

        OnEventStart = null;
    }

    public bool onEvent { get { return _onEvent; } set { this._onEvent = value; } }
}

/*
 * Serializable record of an event's ID, state and delay. The ID and state are kept as strings and
 * exposed as parsed enums, and Clone copies all three fields from another record.
 */
using System;
using UnityEngine;


[System.Serializable]
public class EventActiveState 
{
    public string eventID;
    public string eventState;
    public int eventDelay;

    public ChemistEventEnum.ChemistEventID GetEventID
    {
        get
        {
            // Enum.TryParse matches names case-sensitively and also accepts numeric strings. A
            // null or unknown name falls back to NONE instead of throwing.
            if (System.Enum.TryParse(eventID, out ChemistEventEnum.ChemistEventID parsedEnum))
            {
                return parsedEnum; // Returns enum if parsing succeeds
            }
            else
            {
                return ChemistEventEnum.ChemistEventID.NONE;
            }
        }
    }

    public EventState GetEventState
    {
        get
        {
            if (System.Enum.TryParse(eventState, out EventState parsedEnum))
            {
                return parsedEnum; // Returns enum if parsing succeeds
            }
            else
            {
                return EventState.NONE;
            }
        }
    }

    /// <summary>
    /// Overwrites this instance's fields in place; e must not be null.
    /// </summary>
    public void Clone(EventActiveState e)
    {
        this.eventID = e.eventID;
        this.eventState = e.eventState;
        this.eventDelay = e.eventDelay;
    }
}

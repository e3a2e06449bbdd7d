/*
 * Holds a queue of event IDs, each paired with a timing string, and starts or looks up the first
 * ready event. stackingID and eventTiming are parallel lists: SET_ID appends to both, REMOVE_ID
 * removes the same index from both, and RESET clears both. Every lookup walks the lists in
 * insertion order. IDs that do not name a ChemistEventID value are skipped without any message.
 * Only TriggerEvent starts an event, and it then removes the trigger through the manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChemistEventTrigger : MonoBehaviour
{
    /// <summary>
    /// Index i in stackingID always belongs with index i in eventTiming. Every add and remove has
    /// to touch both lists to keep them aligned.
    /// </summary>
    protected List<string> stackingID = new List<string>();
    protected List<string> eventTiming = new List<string>();

    public bool SET_ID(string id, string _eventTiming = "NONE")
    {
        // Duplicate IDs are rejected and return false, even when their timing differs. The first
        // timing registered for an ID is the one kept.
        if (!stackingID.Contains(id))
        {
            stackingID.Add(id);
            eventTiming.Add(_eventTiming);

            // Adding an ID re-enables the object, so a trigger that was switched off comes back
            // once it has something queued.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            return true;
        }

        return false;
    }

    public void RESET()
    {
        stackingID.Clear();
        eventTiming.Clear();
    }

    public virtual void TriggerEvent()
    {
        // Only one event may run at a time. While ChemistEventManager.ON_EVENT is set, the trigger
        // logs an error and does nothing.
        if (ChemistEventManager.ON_EVENT)
        {
            Debug.LogError(
                "TRIGGER EVENT FAILED : ANOTHER EVENT RUNNING");
            return;
        }

        ChemistEventEnum.ChemistEventID result = ChemistEventEnum.ChemistEventID.NONE;

        // The first ID that is defined and ready starts the event, and the method returns
        // immediately. Later IDs wait for a future call. IDs that are not ready only produce a log
        // line.
        for (int i = 0; i < stackingID.Count; i++)
        {
            if (System.Enum.IsDefined(typeof(ChemistEventEnum.ChemistEventID), stackingID[i]))
            {
                result = (ChemistEventEnum.ChemistEventID) System.Enum.Parse(
                    typeof(ChemistEventEnum.ChemistEventID), stackingID[i]);

                if (ChemistEventManager.GET_EVENT_BY_ID(result).isEventReady)
                {
                    ChemistEventPlayer.Instance.START_EVENT(
                        ChemistEventManager.GET_EVENT_BY_ID(result), null, 0.15f, 0.5f, 0.15f
                    );
                    // The trigger is removed right after the event starts, so the same ID does not
                    // fire again from this trigger.
                    ChemistEventManager.REMOVE_TRIGGER(result);
                    return;
                }
                else
                {
                    Debug.Log(result + " FOUND THE EVENT BUT IS NOT READY FOR NOW");
                }
            }
        }
    }

    /// <summary>
    /// FIND EVENT IN STAKING BASED ON TIMING
    /// WILL RETURN NULL WHEN:
    /// - EVENT IS NOT ACTIVE
    /// - EVENT TIMING NOT MATCH
    /// </summary>
    /// <param name="_eventTiming"></param>
    /// <returns></returns>
    public ChemistEventSO FindActiveEvent(string _eventTiming = "NONE")
    {
        ChemistEventEnum.ChemistEventID result = ChemistEventEnum.ChemistEventID.NONE;
        bool hasEvent = false;
        ChemistEventSO evReady = null;

        for (int i = 0; i < stackingID.Count; i++)
        {
            Debug.Log("CHECK STACKING EVENT TIMING : " + eventTiming[i] + " - " + _eventTiming);
            // Only entries whose timing matches exactly are considered. With the default argument
            // "NONE", those are the entries added without a timing.
            if (eventTiming[i] == _eventTiming
                && System.Enum.IsDefined(typeof(ChemistEventEnum.ChemistEventID), stackingID[i]))
            {
                evReady = ChemistEventManager.GET_EVENT_BY_ID(
                    (ChemistEventEnum.ChemistEventID) System.Enum.Parse(
                        typeof(ChemistEventEnum.ChemistEventID), stackingID[i]
                    )
                );

                if (evReady.isEventReady)
                {
                    hasEvent = true;
                    break;
                }
            }
        }

        // evReady may still hold the last matching event that was not ready, so it is cleared
        // unless a ready one was found.
        if (!hasEvent)
        {
            evReady = null;
        }

        return evReady;
    }

    public void REMOVE_ID(ChemistEventEnum.ChemistEventID id)
    {
        string s = id.ToString();

        // SET_ID forbids duplicates, so List.Remove(s) deletes exactly the element at i.
        // RemoveAt(i) then drops its timing. For example, with IDs [A, B] and timings [N, M],
        // removing B deletes both entries at index 1.
        for (int i = 0; i < stackingID.Count; i++)
        {
            if (stackingID[i] == s)
            {
                stackingID.Remove(s);
                eventTiming.RemoveAt(i);
                return;
            }
        }
    }

    public bool HasEvents
    {
        get
        {
            // This relies on Unity's implicit bool conversion for objects, so it is true only when
            // EventReady returns a live event.
            if (EventReady)
            {
                return true;
            }

            return false;
        }
    }

    public ChemistEventSO EventReady
    {
        get
        {
            ChemistEventEnum.ChemistEventID result = ChemistEventEnum.ChemistEventID.NONE;
            bool hasEvent = false;
            ChemistEventSO evReady = null;

            // This walk matches FindActiveEvent but ignores timing: the first ready event wins,
            // whatever timing it was added with.
            for (int i = 0; i < stackingID.Count; i++)
            {
                if (System.Enum.IsDefined(typeof(ChemistEventEnum.ChemistEventID), stackingID[i]))
                {
                    evReady = ChemistEventManager.GET_EVENT_BY_ID(
                        (ChemistEventEnum.ChemistEventID) System.Enum.Parse(
                            typeof(ChemistEventEnum.ChemistEventID), stackingID[i]
                        )
                    );

                    if (evReady.isEventReady)
                    {
                        hasEvent = true;
                        break;
                    }
                }
            }

            // Without a ready event, any event that was found but not ready is discarded, and null
            // is returned.
            if (!hasEvent)
            {
                evReady = null;
            }

            return evReady;
        }
    }
}

/*
 * Keeps a static registry of story events and moves each through PENDING, ACTIVE and COMPLETED
 * states. INIT loads every event definition into a lookup and subscribes to the day and minute
 * ticks. Scene trigger components (areas, doors, portals, NPCs) register themselves by key.
 * ACTIVATE_EVENT adds a state record, and once an event's day delay reaches zero its id is written
 * into the matching triggers or the wake-up queue. COMPLETE_EVENT marks the record done, and
 * SaveData and LoadData carry the record list across saves, re-linking triggers to fit the loaded
 * states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// Event Manager is responsible for all event triggering.
/// <br/><br/>
///  How to link game object with event
/// <br/>
///### on each scene there is going to be : 
/// <br/>- Event Trigger Area
/// <br/>- Event Trigger NPC
/// <br/>- Event Trigger Door
/// <br/><br/>
///  Day Start Trigger Condition
/// <br/>
/// Day start is trigger related to the number of day set on event SO
/// </summary>

public class ChemistEventManager {
    #region MEMBER_VARIABLE
    /// <summary>
    /// Scene door triggers keyed by door id; filled by REGISTER_EVENT_TRIGGER_DOOR, where the first
    /// component registered for a key is kept and later ones are ignored.
    /// </summary>
    static Dictionary<GlobalEnum.DoorID, EventTriggerDoor> eventTriggerDoorDict = new Dictionary<GlobalEnum.DoorID, EventTriggerDoor>();
    /// <summary>
    /// Scene portal triggers keyed by portal id; the first registration for a key wins.
    /// </summary>
    static Dictionary<GlobalEnum.PortalID, EventTriggerPortal> eventTriggerPortalDict = new Dictionary<GlobalEnum.PortalID, EventTriggerPortal>();
    /// <summary>
    /// Area triggers keyed by position; areas whose position is NONE are rejected at registration,
    /// so that key never appears here.
    /// </summary>
    static Dictionary<TriggerPosition, EventTriggerArea> eventTriggerAreaDict = new Dictionary<TriggerPosition, EventTriggerArea>();
    static Dictionary<NPCEnum.NpcID, EventTriggerNpc> eventTriggerNpcDict = new Dictionary<NPCEnum.NpcID, EventTriggerNpc>();

    /// <summary>
    /// Events flagged isTriggerOnWake wait here instead of on a scene trigger; despite the name it
    /// is read as a queue, oldest first, by TRIGGER_WAKE_UP_EVENT.
    /// </summary>
    static List<ChemistEventEnum.ChemistEventID> eventTriggerWakeUpStack = new List<ChemistEventEnum.ChemistEventID>();

    /// <summary>
    /// Copied from the helper in INIT and not read elsewhere in this class.
    /// </summary>
    private static EventTriggerObject[] eventTriggerObject;
    private static GameObject cameraTrackerObject;
    private static GameObject cameraTrackerPlayerObject;
    /// <summary>
    /// Event definitions by id, filled once per id from the asset pool in INIT; GET_EVENT_BY_ID
    /// reads it and returns null for ids missing here.
    /// </summary>
    static Dictionary<ChemistEventEnum.ChemistEventID, ChemistEventSO> chemistEventDict = new Dictionary<ChemistEventEnum.ChemistEventID, ChemistEventSO>();
    /// <summary>
    /// One state record per event that was ever activated or completed; ids and states are stored
    /// as enum name strings and read back through GetEventID and GetEventState, and this is the
    /// list that is saved and loaded.
    /// </summary>
    static List<EventActiveState> chemistEventActiveStack = new List<EventActiveState>();
    /// <summary>
    /// One-shot listeners: COMPLETE_EVENT invokes them after a half-second tween and then clears
    /// the delegate, so each subscriber must re-subscribe for the next completion.
    /// </summary>
    public static EventHandler OnEventComplete;
    /// <summary>
    /// Raised with the current bulletin count as the sender argument whenever an entry is added or
    /// removed.
    /// </summary>
    public static EventHandler OnBulletinNewsUpdate;

    /// <summary>
    /// Three date event ids per romanceable NPC, built in INIT; they stay null until INIT has run.
    /// </summary>
    private static List<ChemistEventEnum.ChemistEventID> xiaoDateList, reynerDateList, matheoDateList, rueDateList, marthaDateList, leanoDateList;

    /// <summary>
    /// Gates PLAY_EVENT, PLAY_EVENT_CHEAT and the minute tick; this class only reads it.
    /// </summary>
    public static bool ON_EVENT = false;
    private static bool _isEnding = false;
    /// <summary>
    /// Bulletin entries as event id names, kept without duplicates by AddBulletinNews.
    /// </summary>
    static List<string> eventBulletinNews = new List<string>();
    /// <summary>
    /// Cached count of progression-relevant event ids; zero means not computed yet.
    /// </summary>
    private static int TOTAL_EVENT_CNT = 0;
    /// <summary>
    /// Loaded lazily from Resources by FILTER_PROGRESSION_EVENT; EVENT_COMPLETE_PROGRESSION also
    /// reads it.
    /// </summary>
    private static EventGameProgressionSetting eventProgressionSetting = null;
    #endregion

    #region METHOD
    /// <summary>
    /// Must run once before any lookup; each extra call adds another subscription to the
    /// TimeManager events, so the day and minute handlers would then run once per call.
    /// </summary>
    public static void INIT(ChemistEventHelper _chemistEventHelper) {
        foreach (var v in AssetsManager.Instance.eventDataPool) {
            REGISTER_EVENT(v);
        }

        cameraTrackerObject = _chemistEventHelper.cameraTrackerObject;
        cameraTrackerPlayerObject = _chemistEventHelper.cameraTrackerPlayerObject;
        eventTriggerObject = _chemistEventHelper.eventTriggerObject;

        // The order A, B, C in each list only matters as the index pool for GET_NPC_DATE_EVENT,
        // which picks one of the three at random.
        xiaoDateList = new List<ChemistEventEnum.ChemistEventID>();
        xiaoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_XIAO_DATING_A_01);
        xiaoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_XIAO_DATING_B_01);
        xiaoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_XIAO_DATING_C_01);

        reynerDateList = new List<ChemistEventEnum.ChemistEventID>();
        reynerDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_REYNER_DATING_A_01);
        reynerDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_REYNER_DATING_B_01);
        reynerDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_REYNER_DATING_C_01);

        matheoDateList = new List<ChemistEventEnum.ChemistEventID>();
        matheoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_MATHEO_DATING_A_01);
        matheoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_MATHEO_DATING_B_01);
        matheoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_MATHEO_DATING_C_01);

        rueDateList = new List<ChemistEventEnum.ChemistEventID>();
        rueDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_RUE_DATING_A_01);
        rueDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_RUE_DATING_B_01);
        rueDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_RUE_DATING_C_01);

        marthaDateList = new List<ChemistEventEnum.ChemistEventID>();
        marthaDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_MARTHA_DATING_A_01);
        marthaDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_MARTHA_DATING_B_01);
        marthaDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_MARTHA_DATING_C_01);

        leanoDateList = new List<ChemistEventEnum.ChemistEventID>();
        leanoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_LEANO_DATING_A_01);
        leanoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_LEANO_DATING_B_01);
        leanoDateList.Add(ChemistEventEnum.ChemistEventID.EVENT_LEANO_DATING_C_01);

        // From here on, day starts count down pending delays and each game minute polls area
        // triggers.
        TimeManager.OnDayStart += OnDayStart;
        TimeManager.OnMinuteElapsed += OnTriggerActiveTime;
    }
    /// <summary>
    /// ACTIVATE_EVENT ignores ids already in the state list, so calling this again after a load
    /// does not duplicate records or reset introductions that were completed.
    /// </summary>
    public static void ACTIVATE_INITIAL_EVENT() {
        // CHARACTER INTRODUCTION
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_CASSANDRA_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_DAN_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_DEAN_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_DERREK_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_DEV_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_GARRET_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_HANNAH_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_HELENE_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_KIPPS_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_LAURA_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_LEANO_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_LUCKE_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_MARIELE_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_MARTHA_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_MERCY_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_MYER_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NOVA_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_OLIVE_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_OPALHEART_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_OSMAN_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_OTTMAR_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_REYNER_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_RUE_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_RUNEHEART_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_RUSSO_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_SOCELLIA_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_VICTOR_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_XIAO_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_YORN_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_ZEKE_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_BUBBLE_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_FORREST_INTRODUCTION);
        ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_MATHEO_INTRODUCTION);
    }
    /// <summary>
    /// Refuses with an error log while ON_EVENT is set, so the requested event is dropped rather
    /// than queued; the callback is handed to the player along with the looked-up definition.
    /// </summary>
    public static void PLAY_EVENT(ChemistEventEnum.ChemistEventID id, Action _action = null) {
        if (ON_EVENT) {
            Debug.LogError("EVENT MANAGER : ANOTHER EVENT IS PLAYING! EVENT " + id + " IS CANCELED");
            return;
        }

        ChemistEventSO _eventSO = GET_EVENT_BY_ID(id);
        ChemistEventPlayer.Instance.START_EVENT(_eventSO, _action);
    }
    /// <summary>
    /// Same guard and lookup as PLAY_EVENT, but starts the event through the player's cheat entry
    /// point.
    /// </summary>
    public static void PLAY_EVENT_CHEAT(ChemistEventEnum.ChemistEventID id, Action _action = null) {
        if (ON_EVENT) {
            Debug.LogError("EVENT MANAGER : ANOTHER EVENT IS PLAYING! EVENT " + id + " IS CANCELED");
            return;
        }

        ChemistEventSO _eventSO = GET_EVENT_BY_ID(id);
        ChemistEventPlayer.Instance.START_EVENT_CHEAT(_eventSO, _action);
    }
    #region Trigger Chemist Event
    /// <summary>
    /// Trigger links are removed before the list is cleared because DEACTIVATE_ACTIVE_TRIGGER finds
    /// the ACTIVE events by reading that list.
    /// </summary>
    public static void RESET() {
        DEACTIVATE_ACTIVE_TRIGGER();
        chemistEventActiveStack.Clear();
    }
    /// <summary>
    /// Links one event to every trigger listed in its definition by writing the event id into the
    /// registered components; wake-up events are only queued and get neither scene triggers nor a
    /// bulletin entry.
    /// </summary>
    public static void ACTIVATE_TRIGGER(ChemistEventEnum.ChemistEventID eventID) {
        ChemistEventSO _chemistEventSO = GET_EVENT_BY_ID(eventID);

        // A wake-up event is queued and the method returns before any trigger list or bulletin
        // work.
        if (_chemistEventSO.isTriggerOnWake) {
            eventTriggerWakeUpStack.Add(_chemistEventSO.GetEventID);
            return;
        }

        // Each trigger entry is routed by type to the matching overload below; area, door and
        // portal overloads do nothing when no component is registered under that key.
        foreach (var v in _chemistEventSO.chemistEventTrigger) {
            switch (v.GetTriggerType) {
                case GlobalEnum.TriggerType.AREA:
                    ACTIVATE_TRIGGER(eventID, v.GetTriggerPos);
                    break;
                case GlobalEnum.TriggerType.DOOR:
                    ACTIVATE_TRIGGER(eventID, v.GetTriggerDoor, v.eventTriggerTime);
                    break;
                case GlobalEnum.TriggerType.NPC:
                    // NPC IS UNAVAILABLE
                    if (NPCManager.GET_NPC(v.GetTriggerNPC) == null) {
                        return;
                    }
                    ACTIVATE_TRIGGER(eventID, v.GetTriggerNPC);
                    break;
                case GlobalEnum.TriggerType.PLAYER:
                    ACTIVATE_TRIGGER(eventID, v.GetTriggerPlayer);
                    break;
                case GlobalEnum.TriggerType.PORTAL:
                    ACTIVATE_TRIGGER(eventID, v.GetTriggerPortal, v.eventTriggerTime);
                    break;
            }
        }

        // ADD BULLETIN NEWS
        if (_chemistEventSO.withBulletin) {
            // Runs after the trigger loop, so an entry is added only when the loop finishes.
            AddBulletinNews(eventID);
        }
    }
    /// <summary>
    /// Hands the event id name to the area registered at this position; positions with no
    /// registered area are skipped.
    /// </summary>
    public static bool ACTIVATE_TRIGGER(ChemistEventEnum.ChemistEventID id, TriggerPosition _position) {
        if (eventTriggerAreaDict.ContainsKey(_position)) {
            eventTriggerAreaDict[_position].SET_ID(id.ToString());
        }

        return false;
    }
    /// <summary>
    /// Writes the id into the trigger component of the NPC object returned by NPCManager and passes
    /// on its result.
    /// </summary>
    public static bool ACTIVATE_TRIGGER(ChemistEventEnum.ChemistEventID id, NPCEnum.NpcID npcID) {
        return NPCManager.GET_NPC(npcID).npcTriggerEvent.SET_ID(id.ToString());
    }

    /// <summary>
    /// Player-side triggers are kept on the player object with the condition under which they fire.
    /// </summary>
    public static bool ACTIVATE_TRIGGER(ChemistEventEnum.ChemistEventID id, GlobalEnum.PlayerTriggerCondition _playerTriggerCondition) {
        World.GET_PLAYER.AddEvent(id.ToString(), _playerTriggerCondition);
        return false;
    }
    /// <summary>
    /// Doors receive both the event id and the trigger time as enum name strings.
    /// </summary>
    public static bool ACTIVATE_TRIGGER(ChemistEventEnum.ChemistEventID id, GlobalEnum.DoorID _door, GlobalEnum.TriggerTime _triggerTime) {
        if (eventTriggerDoorDict.ContainsKey(_door)) {
            eventTriggerDoorDict[_door].SET_ID(id.ToString(), _triggerTime.ToString());
        }
        return false;
    }
    /// <summary>
    /// Portals receive the id and trigger time as names, like doors.
    /// </summary>
    public static bool ACTIVATE_TRIGGER(ChemistEventEnum.ChemistEventID id, GlobalEnum.PortalID _portal, GlobalEnum.TriggerTime _triggerTime) {
        if (eventTriggerPortalDict.ContainsKey(_portal)) {
            eventTriggerPortalDict[_portal].SET_ID(id.ToString(), _triggerTime.ToString());
        }
        return false;
    }

    /// <summary>
    /// Reverses ACTIVATE_TRIGGER for every ACTIVE record; PENDING and COMPLETED records have no
    /// links yet or any more, so they are skipped.
    /// </summary>
    public static void DEACTIVATE_ACTIVE_TRIGGER() {
        // The filter is copied with ToList so the loop works on a snapshot of the matching
        // records.
        foreach (var v in chemistEventActiveStack.Where(x => x.GetEventState == EventState.ACTIVE).ToList()) {
            ChemistEventEnum.ChemistEventID _id = v.GetEventID;
            ChemistEventSO _chemistEventSO = GET_EVENT_BY_ID(_id);

            // Wake-up events were only queued, so removing them from the queue is all that is
            // needed.
            if (_chemistEventSO.isTriggerOnWake) {
                eventTriggerWakeUpStack.Remove(_chemistEventSO.GetEventID);
                Debug.Log("REMOVE TRIGGER ON WAKE UP : " + _id);
                continue;
            }

            foreach (var n in _chemistEventSO.chemistEventTrigger) {
                switch (n.GetTriggerType) {
                    case GlobalEnum.TriggerType.AREA:
                        REMOVE_TRIGGER(_id, n.GetTriggerPos);
                        break;
                    case GlobalEnum.TriggerType.DOOR:
                        REMOVE_TRIGGER(_id, n.GetTriggerDoor);
                        break;
                    case GlobalEnum.TriggerType.NPC:
                        // A missing NPC is skipped here and the remaining trigger entries are
                        // still processed.
                        if (NPCManager.GET_NPC(n.GetTriggerNPC) == null) {
                            break;
                        }
                        REMOVE_TRIGGER(_id, n.GetTriggerNPC);
                        break;
                    case GlobalEnum.TriggerType.PLAYER:
                        REMOVE_TRIGGER(_id, n.GetTriggerPlayer);
                        break;
                    case GlobalEnum.TriggerType.PORTAL:
                        REMOVE_TRIGGER(_id, n.GetTriggerPortal);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// These overloads undo the matching ACTIVATE_TRIGGER overloads by removing the id from one
    /// component; unregistered keys are ignored.
    /// </summary>
    private static void REMOVE_TRIGGER(ChemistEventEnum.ChemistEventID id, TriggerPosition _position) {
        if (eventTriggerAreaDict.ContainsKey(_position)) {
            eventTriggerAreaDict[_position].REMOVE_ID(id);
        }
    }
    private static void REMOVE_TRIGGER(ChemistEventEnum.ChemistEventID id, GlobalEnum.DoorID _door) {
        if (eventTriggerDoorDict.ContainsKey(_door)) {
            eventTriggerDoorDict[_door].REMOVE_ID(id);
        }
    }
    private static void REMOVE_TRIGGER(ChemistEventEnum.ChemistEventID id, NPCEnum.NpcID npcID) {
        NPCManager.GET_NPC(npcID).npcTriggerEvent.REMOVE_ID(id);
    }
    private static void REMOVE_TRIGGER(ChemistEventEnum.ChemistEventID id, GlobalEnum.PlayerTriggerCondition _playerTriggerCondition) {
        World.GET_PLAYER.RemoveEvent(id);
    }
    private static void REMOVE_TRIGGER(ChemistEventEnum.ChemistEventID id, GlobalEnum.PortalID _portal) {
        if (eventTriggerPortalDict.ContainsKey(_portal)) {
            eventTriggerPortalDict[_portal].REMOVE_ID(id);
        }
    }
    #endregion
    #region REGISTRATION
    /// <summary>
    /// Keyed by the id the definition reports; a second definition with the same id is ignored, so
    /// the first one loaded from the pool wins.
    /// </summary>
    public static void REGISTER_EVENT(ChemistEventSO _chemistEventSO) {
        ChemistEventEnum.ChemistEventID _id = _chemistEventSO.GetEventID;

        if (!chemistEventDict.ContainsKey(_id)) {
            chemistEventDict.Add(_id, _chemistEventSO);
        }
    }
    /// <summary>
    /// Door components register themselves under their door id; duplicates keep the first
    /// component.
    /// </summary>
    public static void REGISTER_EVENT_TRIGGER_DOOR(EventTriggerDoor _eventTriggerDoor) {
        if (!eventTriggerDoorDict.ContainsKey(_eventTriggerDoor.GetDoorID)) {
            eventTriggerDoorDict.Add(_eventTriggerDoor.GetDoorID, _eventTriggerDoor);
        }
    }
    public static void REGISTER_EVENT_TRIGGER_PORTAL(EventTriggerPortal _eventTriggerPortal) {
        if (!eventTriggerPortalDict.ContainsKey(_eventTriggerPortal.GetPortalID)) {
            eventTriggerPortalDict.Add(_eventTriggerPortal.GetPortalID, _eventTriggerPortal);
        }
    }
    /// <summary>
    /// An area whose position is still NONE cannot be looked up by position, so it is logged and
    /// left out instead of being stored under NONE.
    /// </summary>
    public static void REGISTER_EVENT_TRIGGER_AREA(EventTriggerArea _eventTriggerArea) {
        TriggerPosition _triggerPosition = _eventTriggerArea.GetTriggerPosition;
        if (_triggerPosition == TriggerPosition.NONE) {
            Debug.LogError("TRIGGER POSITION : " + _eventTriggerArea.gameObject.name + " IS NOT REGISTERED! RECOMPILE TRIGGER AREA WHEN EDITING TRIGGER AREA!");
            return;
        }
        if (!eventTriggerAreaDict.ContainsKey(_triggerPosition)) {
            eventTriggerAreaDict.Add(_triggerPosition, _eventTriggerArea);
        }
    }
    public static void REGISTER_EVENT_TRIGGER_NPC(EventTriggerNpc _eventTriggerNpc) {
        if (!eventTriggerNpcDict.ContainsKey(_eventTriggerNpc.GetNpcID)) {
            eventTriggerNpcDict.Add(_eventTriggerNpc.GetNpcID, _eventTriggerNpc);
        }
    }
    #endregion
    /// <summary>
    /// Removes the id from every registered area, door, NPC and portal component regardless of
    /// which ones the definition names; player-side triggers and the wake-up queue are not touched
    /// here.
    /// </summary>
    public static void REMOVE_TRIGGER(ChemistEventEnum.ChemistEventID id) {
        for (int i = 0; i < eventTriggerAreaDict.Count; i++) {
            eventTriggerAreaDict.ElementAt(i).Value.REMOVE_ID(id);
        }
        for (int i = 0; i < eventTriggerDoorDict.Count; i++) {
            eventTriggerDoorDict.ElementAt(i).Value.REMOVE_ID(id);
        }
        for (int i = 0; i < eventTriggerNpcDict.Count; i++) {
            eventTriggerNpcDict.ElementAt(i).Value.REMOVE_ID(id);
        }
        for (int i = 0; i < eventTriggerPortalDict.Count; i++) {
            eventTriggerPortalDict.ElementAt(i).Value.REMOVE_ID(id);
        }
    }
    /// <summary>
    /// Returns the registered area's world position with z dropped, or (0, 0) when the position is
    /// not registered, so callers cannot tell an unregistered area from one placed at the origin.
    /// </summary>
    public static Vector2 GetTriggerPos(TriggerPosition id) {
        Vector2 pos = new Vector2(0, 0);

        if (eventTriggerAreaDict.ContainsKey(id)) {
            pos = eventTriggerAreaDict[id].transform.position;
        }

        return pos;
    }
    /// <summary>
    /// Same lookup for doors; unregistered ids give (0, 0).
    /// </summary>
    public static Vector2 GetTriggerPos(GlobalEnum.DoorID id) {
        Vector2 pos = new Vector2(0, 0);

        if (eventTriggerDoorDict.ContainsKey(id)) {
            pos = eventTriggerDoorDict[id].transform.position;
        }

        return pos;
    }
    /// <summary>
    /// Same lookup for portals; unregistered ids give (0, 0).
    /// </summary>
    public static Vector2 GetTriggerPos(GlobalEnum.PortalID id) {
        Vector2 pos = new Vector2(0, 0);

        if (eventTriggerPortalDict.ContainsKey(id)) {
            pos = eventTriggerPortalDict[id].transform.position;
        }

        return pos;
    }
    /// <summary>
    /// Marks an event completed, adding a new COMPLETED record if it was never activated, notifies
    /// one-shot listeners after a short delay, and for introduction events raises a journal
    /// notification for the introduced NPC.
    /// </summary>
    public static void COMPLETE_EVENT(ChemistEventEnum.ChemistEventID id) {
        string _chemistID = id.ToString();
        string _introductionString = "_INTRODUCTION";

        // UPDATE STATE
        if (chemistEventActiveStack.Exists(x => x.eventID == _chemistID)) {
            // The existing record is changed in place, so its stored eventDelay is kept.
            chemistEventActiveStack.Find(x => x.eventID == _chemistID).eventState = EventState.COMPLETED.ToString();
        }
        else {
            chemistEventActiveStack.Add(new EventActiveState {
                eventID = _chemistID,
                eventState = EventState.COMPLETED.ToString(),
                eventDelay = 0,
            });
        }

        // The 0.5 second tween from 0 to 1 is used only as a timer; the handler is invoked and
        // then cleared in the tween's callback.
        if (OnEventComplete != null) {
            LeanTween.value(0, 1f, 0.5f).setOnComplete(() => {
                OnEventComplete(true, EventArgs.Empty);
                OnEventComplete = null;
            });
        }

        // Example: for EVENT_XIAO_INTRODUCTION, if XIAO is in the active NPC list, the string
        // XIAO_INTRODUCTION is found in the id and that NPC gets a journal notification; the loop
        // stops at the first NPC whose name matches.
        if (_chemistID.Contains(_introductionString)) {
            List<NPCEnum.NpcID> activeNPC = NPCManager.GET_ACTIVE_NPC_LIST;
            for (int i = 0; i < activeNPC.Count; i++) {
                _introductionString = activeNPC[i].ToString() + "_INTRODUCTION";
                if (_chemistID.Contains(_introductionString)) {
                    JournalNotificationManager.ADD_NOTIFICATION(activeNPC[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Creates the state record for an event; a nonzero dayDelay overrides the definition's delay,
    /// and a zero delay makes the event ACTIVE at once with its triggers linked.
    /// </summary>
    public static void ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID eventID, int dayDelay = 0) {
        // check if event doesn't exist
        {
            // An event that already has a record in any state is never re-activated, including
            // COMPLETED ones.
            if (chemistEventActiveStack.Find(x => x.GetEventID == eventID) != null) return;
        }

        // Unregistered ids return null after the error log, so no record is created for them.
        ChemistEventSO _chemistData = GET_EVENT_BY_ID(eventID);
        if (_chemistData == null) return;

        EventActiveState _eventData = new EventActiveState();
        _eventData.eventID = eventID.ToString();
        _eventData.eventDelay = _chemistData.dayDelay;

        // Zero here means use the definition's delay, so a caller cannot force a delayed event to
        // start immediately through this argument.
        if (dayDelay != 0) _eventData.eventDelay = dayDelay;

        // Example: definition delay 2 and argument 0 give a PENDING record with delay 2; argument
        // 3 gives PENDING with delay 3; definition delay 0 and argument 0 give ACTIVE now.
        if (_eventData.eventDelay == 0) {
            _eventData.eventState = EventState.ACTIVE.ToString();
            ACTIVATE_TRIGGER(eventID);
        }
        else {
            _eventData.eventState = EventState.PENDING.ToString();
        }

        chemistEventActiveStack.Add(_eventData);
    }

    /// <summary>
    /// Counts each PENDING record down by one day and activates it on reaching zero; records with
    /// delay 2 become ACTIVE on the second day start after activation.
    /// </summary>
    private static void OnDayStart(object sender, EventArgs e) {
        foreach (var v in chemistEventActiveStack) {
            if (v.GetEventState == EventState.PENDING) {
                // The decrement is guarded so a PENDING record already at zero (for example one
                // loaded that way) activates on the next day start instead of going negative.
                if (v.eventDelay > 0) v.eventDelay--;

                if (v.eventDelay == 0) {
                    ACTIVATE_TRIGGER(v.GetEventID);
                    v.eventState = EventState.ACTIVE.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Each game minute, when no event is playing, asks every area holding event ids to check
    /// whether it can fire.
    /// </summary>
    private static void OnTriggerActiveTime(object sender, EventArgs e) {
        if (ON_EVENT) return;

        // The areas are copied into a list so the loop indexes a snapshot instead of the live
        // dictionary.
        List<EventTriggerArea> _eventTriggerList = eventTriggerAreaDict.Values.ToList();
        for (int i = 0; i < _eventTriggerList.Count; i++) {
            if (_eventTriggerList[i].HasEvents) {
                _eventTriggerList[i].OnTriggerReady();
            }
        }
    }

    /// <summary>
    /// Plays the oldest queued wake-up event, removes it from the queue and returns true; returns
    /// false when the queue is empty.
    /// </summary>
    public static bool TRIGGER_WAKE_UP_EVENT() {
        if (IsEventTriggerWakeUpStack) {
            ChemistEventEnum.ChemistEventID _eventID = eventTriggerWakeUpStack.First();
            PLAY_EVENT(_eventID);

            eventTriggerWakeUpStack.Remove(_eventID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a romanceable NPC to its confession event id; NPCs without a case return NONE.
    /// </summary>
    public static ChemistEventEnum.ChemistEventID GET_NPC_CONFESS_EVENT(NPCEnum.NpcID _npcID) {
        ChemistEventEnum.ChemistEventID _eventID = ChemistEventEnum.ChemistEventID.NONE;
        switch (_npcID) {
            case NPCEnum.NpcID.LEANO:
                _eventID = ChemistEventEnum.ChemistEventID.EVENT_LEANO_CONFESS_01;
                break;
            case NPCEnum.NpcID.MARTHA:
                _eventID = ChemistEventEnum.ChemistEventID.EVENT_MARTHA_CONFESS_01;
                break;
            case NPCEnum.NpcID.RUE:
                _eventID = ChemistEventEnum.ChemistEventID.EVENT_RUE_CONFESS_01;
                break;
            case NPCEnum.NpcID.MATHEO:
                _eventID = ChemistEventEnum.ChemistEventID.EVENT_LEANO_CONFESS_01;
                break;
            case NPCEnum.NpcID.REYNER:
                _eventID = ChemistEventEnum.ChemistEventID.EVENT_REYNER_CONFESS_01;
                break;
            case NPCEnum.NpcID.XIAO:
                _eventID = ChemistEventEnum.ChemistEventID.EVENT_XIAO_CONFESS_01;
                break;
        }

        return _eventID;
    }

    /// <summary>
    /// Picks one of the three date events for the NPC at random; NPCs without a case fall back to
    /// the XIAO list because that is the starting value.
    /// </summary>
    public static ChemistEventEnum.ChemistEventID GET_NPC_DATE_EVENT(NPCEnum.NpcID _npcID) {

        List<ChemistEventEnum.ChemistEventID> _dateList = xiaoDateList;
        switch (_npcID) {
            case NPCEnum.NpcID.LEANO:
                _dateList = leanoDateList;
                break;
            case NPCEnum.NpcID.MARTHA:
                _dateList = marthaDateList;
                break;
            case NPCEnum.NpcID.RUE:
                _dateList = rueDateList;
                break;
            case NPCEnum.NpcID.MATHEO:
                _dateList = matheoDateList;
                break;
            case NPCEnum.NpcID.REYNER:
                _dateList = reynerDateList;
                break;
            case NPCEnum.NpcID.XIAO:
                _dateList = xiaoDateList;
                break;
        }

        // The integer form of Random.Range excludes the upper bound, so the index is 0, 1 or 2,
        // matching the three entries in each list.
        return _dateList[UnityEngine.Random.Range(0, 3)];
    }

    /// <summary>
    /// Returns the live bulletin list, so changes made by a caller change the stored list.
    /// </summary>
    public static List<string> GET_BULLETIN_NEWS_LIST => eventBulletinNews;
    public static bool HAVE_BULLETIN_NEWS { get { return eventBulletinNews.Count > 0; } }
    public static bool IsEventTriggerWakeUpStack { get { return eventTriggerWakeUpStack.Count > 0; } }

    /// <summary>
    /// The setter swaps the whole list; triggers are not re-linked for the records it contains.
    /// </summary>
    public static List<EventActiveState> ChemistEventActiveStack {
        get => chemistEventActiveStack;
        set => chemistEventActiveStack = value;
    }

    /// <summary>
    /// Adds the id name once, but raises the update event on every call, even when the id was
    /// already present.
    /// </summary>
    public static void AddBulletinNews(ChemistEventEnum.ChemistEventID id) {
        if (!eventBulletinNews.Contains(id.ToString())) {
            eventBulletinNews.Add(id.ToString());
        }

        if (OnBulletinNewsUpdate != null) {
            OnBulletinNewsUpdate(eventBulletinNews.Count, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Removes the id name if present and raises the update event either way.
    /// </summary>
    public static void RemoveBulletinNews(ChemistEventEnum.ChemistEventID id) {
        if (eventBulletinNews.Contains(id.ToString())) {
            eventBulletinNews.Remove(id.ToString());
        }
        if (OnBulletinNewsUpdate != null) {
            OnBulletinNewsUpdate(eventBulletinNews.Count, EventArgs.Empty);
        }
    }

    /// <summary>
    /// An event is blocked when any of its actors is currently sick or away; one intro event is
    /// exempt and never reports blocked.
    /// </summary>
    public static bool GET_EVENT_BLOCK_STATUS(ChemistEventEnum.ChemistEventID _id) {
        if (_id == ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04) return false;

        // Collects the NPC of each actor in the event definition; an actor list with no sick or
        // away NPC leaves the event unblocked.
        List<NPCEnum.NpcID> _npcList = GET_EVENT_BY_ID(_id).chemistEventActor.Select(x => x.GetActorNPC).ToList();
        List<NPCEnum.NpcID> _disabledNPC = NPCManager.GET_CURRENT_SICK_NPC;
        _disabledNPC.AddRange(NPCManager.GET_CURRENT_AWAY_NPC);

        // Example: actors [RUE, XIAO] with RUE in the sick list yields one match, so the event is
        // blocked.
        if (_npcList.Where(x => _disabledNPC.Contains(x)).ToList().Count > 0) return true;

        return false;
    }

    /// <summary>
    /// ACTIVE events whose actors are currently sick or away, using GET_EVENT_BLOCK_STATUS on each.
    /// </summary>
    public static List<ChemistEventEnum.ChemistEventID> GET_ALL_BLOCKED_ACTIVE_EVENT => GET_ALL_ACTIVE_EVENT.Where(x => GET_EVENT_BLOCK_STATUS(x)).ToList();
    /// <summary>
    /// Logs and returns null for ids that were never registered.
    /// </summary>
    public static ChemistEventSO GET_EVENT_BY_ID(ChemistEventEnum.ChemistEventID _id) {
        if (!chemistEventDict.ContainsKey(_id)) {
            Debug.LogError("CHEMIST EVENT MANAGER : " + _id + " IS NOT REGISTERED");
            return null;
        }
        return chemistEventDict[_id];

    }
    /// <summary>
    /// Both camera tracker objects come from the helper passed to INIT and are null before it runs.
    /// </summary>
    public static GameObject GET_CAMERA_TRACKER_OBJECT => cameraTrackerObject;
    public static GameObject GET_CAMERA_TRACKER_PLAYER_OBJECT => cameraTrackerPlayerObject;

    /// <summary>
    /// Return all active event
    /// </summary>
    public static List<ChemistEventEnum.ChemistEventID> GET_ALL_ACTIVE_EVENT => chemistEventActiveStack.Where(x => x.GetEventState == EventState.ACTIVE).Select(x => x.GetEventID).ToList();

    /// <summary>
    /// Return active event state
    /// </summary>
    public static EventState GET_EVENT_STATE(ChemistEventEnum.ChemistEventID id) {
        // Events with no record, meaning never activated or completed, report NONE.
        EventActiveState _eventActive = chemistEventActiveStack.Find(x => x.GetEventID == id);
        if (_eventActive != null) {
            return _eventActive.GetEventState;
        }
        return EventState.NONE;
    }
    /// <summary>
    /// Return all event States by ID categories/tags
    /// </summary>
    public static List<EventActiveState> GET_EVENT_STATE(string tag) {
        // Collects records whose id contains the tag text, as copies made through Clone rather
        // than the stored objects.
        List<EventActiveState> result = new List<EventActiveState>();
        foreach (var v in chemistEventActiveStack) {
            if (v.eventID.Contains(tag)) {
                // KLUDGE
                if (tag == "_INTRODUCTION" && v.eventID.Contains("SHOP")) {
                    continue;
                }

                // Returning a fresh object filled by Clone keeps the stored record out of the
                // caller's hands.
                EventActiveState _eventState = new EventActiveState();
                _eventState.Clone(v);
                result.Add(_eventState);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns a single-element list holding the NPC named on the event definition.
    /// </summary>
    public static List<NPCEnum.NpcID> GET_RELATED_NPC(ChemistEventEnum.ChemistEventID _eventID) {
        List<NPCEnum.NpcID> _rst = new List<NPCEnum.NpcID>();
        ChemistEventSO _eventSO = GET_EVENT_BY_ID(_eventID);
        _rst.Add(_eventSO.GetNpcID);
        return _rst;
    }

    /// <summary>
    /// Reads the definition's ignoreReputation flag for the event.
    /// </summary>
    public static bool IS_IGNORE_REPUTATION(ChemistEventEnum.ChemistEventID _eventID) => GET_EVENT_BY_ID(_eventID).ignoreReputation;
    #endregion

    public static bool IS_ENDING { get => _isEnding; set => _isEnding = value; }

    /// <summary>
    /// Hands the live state list to the save object.
    /// </summary>
    public static void SaveData() {
        SaveSystemManager.saveObject.eventStateData = chemistEventActiveStack;
    }

    /// <summary>
    /// Merges saved records into the current list instead of replacing it, adjusting trigger links
    /// so each event's triggers match the state being loaded.
    /// </summary>
    public static void LoadData(SaveObject save) {
        Debug.Log("LOAD EVENT DATA");
        foreach (var v1 in save.eventStateData) {
            // Records already present after startup (such as introductions set by
            // ACTIVATE_INITIAL_EVENT) are updated in place only when the saved state differs.
            if (chemistEventActiveStack.Exists(x => x.eventID == v1.eventID)) {
                EventActiveState _state = chemistEventActiveStack.Find(x => x.eventID == v1.eventID);
                // Completed or pending events lose their scene triggers, and any other state gets
                // its triggers linked again; the saved state string is then copied over.
                if (_state.eventState != v1.eventState) {
                    if (v1.GetEventState == EventState.COMPLETED) {
                        REMOVE_TRIGGER(_state.GetEventID);
                    }
                    else if (v1.GetEventState == EventState.PENDING) {
                        REMOVE_TRIGGER(_state.GetEventID);
                        _state.eventDelay = v1.eventDelay;
                    }
                    else {
                        ACTIVATE_TRIGGER(_state.GetEventID);
                    }

                    _state.eventState = v1.eventState;
                }
            }
            else {
                // A record new to this session is copied from the save; NONE ids are dropped
                // before any lookup.
                EventActiveState _data = new EventActiveState();
                _data.Clone(v1);

                if (_data.GetEventID == ChemistEventEnum.ChemistEventID.NONE) continue;

                // ACTIVE records are re-linked only when the definition still exists, PENDING ones
                // go through ACTIVATE_EVENT with their saved delay, and COMPLETED ones are added
                // with no triggers.
                switch (v1.GetEventState) {
                    case EventState.ACTIVE:
                        if (GET_EVENT_BY_ID(_data.GetEventID) == null) break;
                        chemistEventActiveStack.Add(_data);
                        ACTIVATE_TRIGGER(_data.GetEventID);
                        break;
                    case EventState.PENDING:
                        // A saved delay of 0 makes ACTIVATE_EVENT fall back to the definition's
                        // delay.
                        ACTIVATE_EVENT(_data.GetEventID, _data.eventDelay);
                        break;
                    case EventState.COMPLETED:
                        chemistEventActiveStack.Add(_data);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Turns a count of completed events into a whole percentage of all progression events, capped
    /// at 100; eventProgressionSetting must already be loaded by FILTER_PROGRESSION_EVENT before
    /// the first call that computes the total.
    /// </summary>
    public static int EVENT_COMPLETE_PROGRESSION(int _cnt) {
        if (TOTAL_EVENT_CNT == 0) {
            // Total is the number of event id enum values minus the setting's unwanted count and
            // one more; for example 200 ids with 9 unwanted give 190.
            TOTAL_EVENT_CNT = ((ChemistEventEnum.ChemistEventID[])Enum.GetValues(typeof(ChemistEventEnum.ChemistEventID))).ToList().Count - (eventProgressionSetting.UNWANTED_EVENT_COUNT + 1);
        }

        // Zero completed returns zero without dividing.
        if (_cnt == 0) {
            return 0;
        }

        // With a total of 190, a count of 57 gives 30.0 and returns 30; 95 gives 50; a count above
        // the total would exceed 100 and is capped below.
        float rst = ((float)_cnt / TOTAL_EVENT_CNT) * 100;

        if (rst > 100) { rst = 100; }

        return Mathf.FloorToInt(rst);
    }

    /// <summary>
    /// Removes, in place, every record whose id is on the progression setting's unwanted list,
    /// loading the setting from Resources on first use.
    /// </summary>
    public static void FILTER_PROGRESSION_EVENT(ref List<EventActiveState> _list) {
        if (eventProgressionSetting == null) {
            eventProgressionSetting = Resources.Load<EventGameProgressionSetting>("Settings/EVENT_GAME_PROGRESSION_SETTING");
        }

        List<EventActiveState> _remove = new List<EventActiveState>();

        for (int i = 0; i < _list.Count; i++) {
            EventActiveState _event = _list[i];
            // Matches are collected first and removed in a second loop so the index loop over the
            // list is not disturbed by removals.
            if (eventProgressionSetting.CHECK_IS_ON_UNWANTED_LIST(_event.GetEventID)) _remove.Add(_event);
        }

        for (int i = 0; i < _remove.Count; i++) {
            _list.Remove(_remove[i]);
        }
    }
}

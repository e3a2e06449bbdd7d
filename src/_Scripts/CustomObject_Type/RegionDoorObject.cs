/*
 * Implements a building door, declared as BuildingDoor, that moves the player to destPoint through
 * a screen transition. Awake adds an EventTriggerDoor, parses both doorID and areaID from the
 * parent GameObject's name, and registers with RegionDataManager. Before the transition,
 * CheckEventBeforeEnter may start a BEFORE event and cancel entry, or preload an AFTER event.
 * After the teleport, EnterBuilding refreshes the field id, shows the area HUD and plays the door
 * sound, then CheckEventAfterEnter starts any AFTER event.
 */
using UnityEngine;

public class BuildingDoor : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;

    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    [SerializeField]
    Transform destPoint = null;
    [SerializeField]
    Transform dogieWaitingPoint = null;

    [SerializeField] GlobalEnum.FieldID areaID;
    public GlobalEnum.FieldID GetAreaID { get { return areaID; } }
    [SerializeField] GlobalEnum.DoorID doorID;
    public GlobalEnum.DoorID GetDoorID { get { return doorID; } }

    public Vector2 GetDogieWaitingPoint
    {
        get { return dogieWaitingPoint.position; }
    }

    [SerializeField]
    AudioEnum.SFXID doorSound = AudioEnum.SFXID.SFX_Object_ShopDoor_Open;

    EventTriggerDoor eventTriggerDoor = null;

    private void Awake()
    {
        eventTriggerDoor = gameObject.AddComponent<EventTriggerDoor>();
        // Enum.Parse throws unless the parent's name is a member of both DoorID and FieldID, and
        // these parses overwrite any serialized doorID and areaID.
        doorID = (GlobalEnum.DoorID)System.Enum.Parse(typeof(GlobalEnum.DoorID), transform.parent.gameObject.name);
        areaID = (GlobalEnum.FieldID)System.Enum.Parse(typeof(GlobalEnum.FieldID), transform.parent.gameObject.name);
        // Receives the parsed doorID, so the parse has to come first.
        eventTriggerDoor.INIT(doorID);

        RegionDataManager.REGISTER_DOOR(this);
    }
    #region Interactive Functional
    public void Interact(MainCharacter chara)//interact with main character
    {
        if (chara is PlayerCharacter)
        {
            OnTriggerExit();
            // show transition
            if (CheckEventBeforeEnter) return;
            // Runs only when no BEFORE event took over; entry happens in the transition callback.
            UIManager.TRANSITION.Call(() => EnterBuilding(), 0.15f, 0.3f, 0.3f);

        }

    }

    public void SelectInteractible(bool selected)//select this object
    {
        if (selected)
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }
            isActive = true;
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
            isActive = false;
        }
    }
    #endregion
    #region Internal Functional
    void EnterBuilding()
    {
        var mc = World.GET_PLAYER;
        // Teleports first so REFRESH_FIELD_ID sees the new position.
        mc.SetPosition(destPoint.position);
        RegionDataManager.REFRESH_FIELD_ID(mc.POSITION);
        // GAME_HUD may be null, in which case the area banner is skipped.
        if (UIManager.GAME_HUD != null)
        {
            UIManager.GAME_HUD.GetAreaInfoHUD.Call(areaID);
        }

        Chemist_SFX.PLAY_SFX_UI(doorSound);
        // Read for its side effect of starting an AFTER event; the returned value does not change
        // anything here.
        if (CheckEventAfterEnter) return;
    }
    #endregion

    #region EventTrigger
    /// <summary>
    /// A getter with side effects; BEFORE is checked before AFTER. When a BEFORE event is found, it
    /// loads the event with initial actor state false, switches to EVENT control, hides the HUD,
    /// triggers the event and returns true, so Interact stops. Otherwise any AFTER event is loaded
    /// with initial actor state true but not started, and false lets the transition go ahead.
    /// </summary>
    bool CheckEventBeforeEnter
    {
        get
        {
            if (eventTriggerDoor == null) return false;
            var foundEvent = eventTriggerDoor.FindActiveEvent("BEFORE");
            if (foundEvent != null) //load event before
            {
                ChemistEventPlayer.Instance.LoadEventSO(ChemistEventManager.GET_EVENT_BY_ID(foundEvent.GetEventID));
                ChemistEventPlayer.Instance.SetInitialActorState(false);
                ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.EVENT);
                UIManager.GAME_HUD.Hide(eventTriggerDoor.TriggerEvent);
                eventTriggerDoor.TriggerEvent();
                return true;
            }
            foundEvent = eventTriggerDoor.FindActiveEvent("AFTER"); //load event after
            if (foundEvent != null)
            {
                ChemistEventPlayer.Instance.LoadEventSO(ChemistEventManager.GET_EVENT_BY_ID(foundEvent.GetEventID));
                ChemistEventPlayer.Instance.SetInitialActorState(true);
            }
            return false;
        }
    }

    /// <summary>
    /// Starts the AFTER event loaded earlier by CheckEventBeforeEnter: switches to EVENT control,
    /// hides the HUD and triggers it, returning true when one was found.
    /// </summary>
    bool CheckEventAfterEnter
    {
        get
        {
            if (eventTriggerDoor == null) return false;
            var foundEvent = eventTriggerDoor.FindActiveEvent("AFTER");
            if (foundEvent != null) //have event after
            {
                ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.EVENT);
                UIManager.GAME_HUD.Hide(eventTriggerDoor.TriggerEvent);
                eventTriggerDoor.TriggerEvent();
                return true;
            }
            return false;
        }
    }
    #endregion
    #region Interface Implementations

    public bool IsInteractable()
    {
        return true;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return name;
    }

    #endregion
}

/*
 * Starts a ChemistEventManager event when the player interacts, unless that event is already
 * COMPLETED. The event id is kept as a string and parsed each time it is read.
 */
using UnityEngine;

public class EventObject : ChemistCustomObject, IInteractiveObject
{
    [HideInInspector] public string eventID;
    /// <summary>
    /// A string that does not parse as a ChemistEventID yields NONE instead of throwing. The setter
    /// stores the enum name.
    /// </summary>
    ChemistEventEnum.ChemistEventID GetEventID
    {
        get { return System.Enum.TryParse(eventID, out ChemistEventEnum.ChemistEventID result) ? result : ChemistEventEnum.ChemistEventID.NONE; }
        set { eventID = value.ToString(); }
    }

    [SerializeField] private GameObject extraInfo;

    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    public void Interact(MainCharacter chara)//interact with main character
    {
        if (chara is PlayerCharacter)
        {
            // Non-player characters are ignored, and completed events are not replayed.
            if (ChemistEventManager.GET_EVENT_STATE(GetEventID) != EventState.COMPLETED)
                ChemistEventManager.PLAY_EVENT(GetEventID);
        }

    }

    /// <summary>
    /// Shows or hides extraInfo when it is assigned, skipping it otherwise, and mirrors the
    /// selection in isActive.
    /// </summary>
    public void SelectInteractible(bool selected)//select this object
    {
        if (selected)
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }
            isActive=true;
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }
            isActive=false;
        }
    }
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

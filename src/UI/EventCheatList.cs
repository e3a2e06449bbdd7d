/*
 * Button holding one event ID. It shows the enum name as its label, and GetEventID gives the ID
 * back to the click handler.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventCheatList : ChemistCustomButton
{
    private ChemistEventEnum.ChemistEventID eventID;

    [SerializeField]
    private TextMeshProUGUI eventIDTxt;

    public void Set(ChemistEventEnum.ChemistEventID _eventID)
    {
        eventID = _eventID;
        eventIDTxt.text = _eventID.ToString();
    }

    public ChemistEventEnum.ChemistEventID GetEventID 
    { get { return eventID; } }
}

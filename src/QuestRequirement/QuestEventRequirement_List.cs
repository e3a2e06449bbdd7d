/// <summary>
/// A serializable quest requirement that pairs an event name, stored as text, with a flag for
/// whether it has fired. GetEventID parses the text into the event enum and returns NONE when it
/// does not parse.
/// </summary>
[System.Serializable]
public class QuestEventRequirement_List
{
    public string eventID;
    public bool triggered;

    public QuestEventRequirement_List(string _eventID, bool _triggered)
    {
        eventID = _eventID;
        triggered = _triggered;
    }

    public ChemistEventEnum.ChemistEventID GetEventID
    {
        get
        {
            ChemistEventEnum.ChemistEventID id;
            // This overload is case-sensitive, and a numeric string also parses, even to a value
            // with no named member.
            if (System.Enum.TryParse(this.eventID, out id))
                return id;
            return ChemistEventEnum.ChemistEventID.NONE;
        }
    }
}

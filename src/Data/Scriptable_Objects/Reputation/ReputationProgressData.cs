/*
 * Pairs an event ID, stored as a string, with a point value. GetEventID parses the string into the
 * enum and returns NONE when it doesn't match. Its setter writes the enum name back.
 */
using UnityEngine;

[System.Serializable]
public class ReputationProgressData
{
    [HideInInspector]
    public string eventID;
    public int point;

    /// <summary>
    /// Utility buat ngambil EventID tapi baca dari enum.
    /// </summary>
    public ChemistEventEnum.ChemistEventID GetEventID
    {
        get
        {
            ChemistEventEnum.ChemistEventID id;
            if (!System.Enum.TryParse<ChemistEventEnum.ChemistEventID>(eventID, out id))
            {
                return ChemistEventEnum.ChemistEventID.NONE;
            }
            return id;
        }
        set { eventID = value.ToString(); }
    }
}

/*
 * Serializable NPC route stop: position and offset, wait time, speed, type, field, facing
 * direction, pathfinding index, GUID reference, interaction text and an instant flag. It also has
 * inspector display flags. GetCurrentField turns the stored field string into an enum, and Clone
 * copies one waypoint's route data into another.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;

[System.Serializable]
public class NPCWaypoint
{
    public Vector2                  WAYPOINT_POSITION;
    public float                    WAYPOINT_WAIT_TIME;
    public float                    WAYPOINT_SPEED;
    public WaypointEnum.WaypointType WAYPOINT_TYPE;
    public string                   currentFieldID;
    public GlobalEnum.Direction     WAYPOINT_DIRECTION;
    public int                      pathfindIndex;
    public GuidReference            guidReference;
    public Vector2                  WAYPOINT_OFFSET;
    public string                   interactString;
    public bool                     isInstant;

    //editor
    public bool                     timeDetail;
    public bool                     showDetail;

    /// <summary>
    /// Enum.TryParse accepts enum names and numeric strings. An empty or unparsable currentFieldID
    /// yields FieldID.NONE rather than throwing.
    /// </summary>
    public GlobalEnum.FieldID GetCurrentField
    {
        get
        {
            return Enum.TryParse(currentFieldID, out GlobalEnum.FieldID result) ? result : (GlobalEnum.FieldID.NONE);
        }
    }

    /// <summary>
    /// Copies field by field into this instance. pathfindIndex, timeDetail and showDetail keep this
    /// instance's own values.
    /// </summary>
    public void Clone(NPCWaypoint _waypoint)
    {
        this.WAYPOINT_POSITION = _waypoint.WAYPOINT_POSITION;
        this.WAYPOINT_TYPE = _waypoint.WAYPOINT_TYPE;
        this.WAYPOINT_SPEED = _waypoint.WAYPOINT_SPEED;
        this.WAYPOINT_WAIT_TIME = _waypoint.WAYPOINT_WAIT_TIME;
        this.WAYPOINT_DIRECTION = _waypoint.WAYPOINT_DIRECTION;
        this.WAYPOINT_OFFSET = _waypoint.WAYPOINT_OFFSET;
        this.currentFieldID = _waypoint.currentFieldID;
        this.guidReference = _waypoint.guidReference;
        this.interactString = _waypoint.interactString;
        this.isInstant = _waypoint.isInstant;
    }

    public void Reset()
    {
    }

}

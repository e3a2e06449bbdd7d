/*
 * Marker component that tags its GameObject with a waypoint type.
 */
using UnityEngine;

public class ChemistCustomWaypoint : MonoBehaviour
{
    public WaypointEnum.WaypointType WAYPOINT_TYPE;
}

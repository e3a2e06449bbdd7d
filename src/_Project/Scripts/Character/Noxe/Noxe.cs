/*
 * Draws Noxe 23 units lower on y than both event waypoints and direct placement, keeping the two
 * paths consistent.
 */
using UnityEngine;

public class Noxe : NPC
{
    public override void SetEventWaypoint(NPCWaypoint _waypoint, bool _isNextMove, bool _isReversed)
    {
        base.SetEventWaypoint(_waypoint, _isNextMove, _isReversed);

        destPoint.WAYPOINT_POSITION += new Vector2(0, -23);
    }

    public override void SetPosition(Vector3 _position)
    {
        Vector3 _modifiedPosition = _position + new Vector3(0, -23, 0);
        // Depth follows height: y of -500 gives z of -50.
        _modifiedPosition.z = _modifiedPosition.y / 10;
        transform.localPosition = _modifiedPosition;
        characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);
    }
}

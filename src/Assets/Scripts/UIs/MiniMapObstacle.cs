/*
 * Minimap marker type that adds nothing to MiniMapMarker and behaves as its base.
 */
using UnityEngine;

public class MiniMapObstacle : MiniMapMarker
{
}

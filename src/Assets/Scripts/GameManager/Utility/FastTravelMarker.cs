using UnityEngine;

public class FastTravelMarker : MapMarker
{
}

using UnityEngine;

public class ResourceMarker : MapMarker
{
}

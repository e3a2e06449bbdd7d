using UnityEngine;

public class MapMarker : MonoBehaviour
{
}

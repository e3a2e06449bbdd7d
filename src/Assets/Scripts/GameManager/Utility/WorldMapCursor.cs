using UnityEngine;

public class WorldMapCursor : MonoBehaviour
{
}

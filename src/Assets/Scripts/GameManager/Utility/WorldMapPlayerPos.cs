using UnityEngine;

public class WorldMapPlayerPos : MonoBehaviour
{
}

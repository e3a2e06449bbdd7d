using UnityEngine;

public class MoleSpawnerSpot : MonoBehaviour
{
}

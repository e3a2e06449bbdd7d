using UnityEngine;

public class PartTimeObject : MonoBehaviour
{
}

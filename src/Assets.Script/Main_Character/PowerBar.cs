using UnityEngine;

public class PowerBar : MonoBehaviour
{
}

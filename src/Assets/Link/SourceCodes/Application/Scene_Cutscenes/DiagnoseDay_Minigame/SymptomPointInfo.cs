using UnityEngine;

public class SymptomPointInfo : MonoBehaviour
{
}

using UnityEngine;

public class FPLevelUpAnim : MonoBehaviour
{
}

/*
 * Holds scene references to a limiter object, its glow and a bar effect.
 */
using UnityEngine;

public class PotionCraftLimiter : MonoBehaviour
{
    [SerializeField] public GameObject limiter;
    [SerializeField] public GameObject limiterGlow;
    [SerializeField] public GameObject propsBarFX;
}

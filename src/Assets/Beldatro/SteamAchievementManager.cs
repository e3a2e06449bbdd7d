/*
 * An empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class SteamAchievementManager : MonoBehaviour
{
}

/*
 * Declares an empty MonoBehaviour and an empty serializable entry class.
 */
using UnityEngine;

public class EventLightManager : MonoBehaviour
{

}
[System.Serializable]
public class EventLightEntry
{
}

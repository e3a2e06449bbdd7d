/*
 * Empty MonoBehaviour with no fields or callbacks, so adding it to a GameObject changes no
 * behavior.
 */
using UnityEngine;

public class AnimalCreator : MonoBehaviour
{
}

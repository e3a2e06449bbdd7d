/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;
using RotaryHeart.Lib.SerializableDictionary;

public class DummyLoadAndSave : MonoBehaviour
{
}

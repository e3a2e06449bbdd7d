/*
 * Maps each fast travel ID to a position for Inspector editing.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[System.Serializable]
public class FastTravelPointDict : SerializableDictionaryBase<FastTravelEnum.FastTravelID, Vector3> { }

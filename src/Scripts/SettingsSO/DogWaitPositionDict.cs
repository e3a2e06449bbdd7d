/*
 * Maps each field ID to a position, serializable for editing in the Inspector.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[System.Serializable]
public class DogWaitPositionDict : SerializableDictionaryBase<GlobalEnum.FieldID, Vector3> { }

/*
 * Serializable dictionary from int keys to EdgeCollider2D references, so colliders can be assigned
 * per key in the Inspector.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[System.Serializable]
public class AreaDict : SerializableDictionaryBase<int, EdgeCollider2D> { }

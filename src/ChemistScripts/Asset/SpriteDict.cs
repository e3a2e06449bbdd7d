/*
 * Serializable string-to-sprite dictionary built on the RotaryHeart dictionary base.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[System.Serializable]
public class SpriteDict : SerializableDictionaryBase<string, Sprite> { }

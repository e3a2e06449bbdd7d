/*
 * Serializable dictionary giving each mini-game input ID a GameObject.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[System.Serializable]
public class MiniGameInputSpriteDict : SerializableDictionaryBase<MiniGameEnum.MiniGameInputID, GameObject>
{
}

/*
 * Maps each symptom ID to a sprite, editable in the Inspector through RotaryHeart's dictionary.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[System.Serializable]
public class SymptomSpriteDict : SerializableDictionaryBase<ChemistSymptomEnum.SymptomID, Sprite> { }

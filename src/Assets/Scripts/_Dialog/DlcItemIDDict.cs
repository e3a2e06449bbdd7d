/*
 * Inspector-editable map from a DLC name to its item ID.
 */
using RotaryHeart.Lib.SerializableDictionary;

[System.Serializable]
public class DlcItemIDDict : SerializableDictionaryBase<DLC_ENUM.DLC_NAME, ItemEnum.ItemID> { }

/*
 * Holds crafting limits for one level: per-element minimum and maximum counts, and a list of
 * forbidden ingredients. The limit tables start with all four elements.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Setup data untuk potion craft
/// </summary>
public class PotionCraftData
{
    public int level;
    private Dictionary<ItemEnum.ItemProps, int> maxPropsLimit = new Dictionary<ItemEnum.ItemProps, int>();
    private Dictionary<ItemEnum.ItemProps, int> minPropsLimit = new Dictionary<ItemEnum.ItemProps, int>();
    private List<ItemEnum.ItemID> forbiddenMaterialList = new List<ItemEnum.ItemID>();

    /// <summary>
    /// Presets WATER, FIRE, EARTH and WIND to 0 in both tables. Indexing these keys therefore never
    /// throws KeyNotFoundException, and a second Add of the same key would throw.
    /// </summary>
    public PotionCraftData()
    {
        maxPropsLimit.Add(ItemEnum.ItemProps.WATER, 0);
        maxPropsLimit.Add(ItemEnum.ItemProps.FIRE, 0);
        maxPropsLimit.Add(ItemEnum.ItemProps.EARTH, 0);
        maxPropsLimit.Add(ItemEnum.ItemProps.WIND, 0);

        minPropsLimit.Add(ItemEnum.ItemProps.WATER, 0);
        minPropsLimit.Add(ItemEnum.ItemProps.FIRE, 0);
        minPropsLimit.Add(ItemEnum.ItemProps.EARTH, 0);
        minPropsLimit.Add(ItemEnum.ItemProps.WIND, 0);
    }

    public void ClonePotionCraftData(PotionCraftDataSO _data)
    {
    }

    /// <summary>
    /// These getters return the live collections, so whatever a caller changes is stored here.
    /// </summary>
    public List<ItemEnum.ItemID> GetForbiddenMaterialList { get { return forbiddenMaterialList; } }
    public Dictionary<ItemEnum.ItemProps, int> GetMaxPropsList { get { return maxPropsLimit; } }
    public Dictionary<ItemEnum.ItemProps, int> GetMinPropsList { get { return minPropsLimit; } }

}

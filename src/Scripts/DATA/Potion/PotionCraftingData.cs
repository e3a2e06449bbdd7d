/*
 * Recipe asset for crafting a potion: an element-to-amount map, a difficulty level and
 * identifiers. GetRecipeValue turns the map into four amounts in a fixed element order.
 */
using System.Collections.Generic;
using UnityEngine;
using RotaryHeart.Lib.SerializableDictionary;

[CreateAssetMenu(fileName = "New Potion Craft Requirements Data",menuName = "Chemist/Potion/Potion Craft Requirements")]
public class PotionCraftDataSO : ScriptableObject
{
    [System.Serializable]
    public class PotionRecipe : SerializableDictionaryBase<ItemEnum.ItemProps,int>{}

    [SerializeField]
    PotionEnum.PotionID             potionID;

    [SerializeField]
    string                          potionIconName;
    
    [SerializeField]
    ItemEnum.ItemID                 itemID;

    public PotionRecipe             potionRecipe;

    public int                      potionDifficultyLevel;

    public PotionEnum.PotionID GetPotionID
    { get { return potionID; } }

    public string GetIconName
    { get { return potionIconName; } }

    /// <summary>
    /// Builds a new list on every read, in the order water, fire, earth, wind. For example, a
    /// recipe {FIRE:2, WATER:1, EARTH:0, WIND:3} gives [1, 2, 0, 3]. The lookup expects an entry
    /// for each of the four elements.
    /// </summary>
    public List<int> GetRecipeValue
    {
        get
        {
            List<int> temp = new List<int>();
            ItemEnum.ItemProps[] prop = new ItemEnum.ItemProps[] { ItemEnum.ItemProps.WATER, ItemEnum.ItemProps.FIRE , ItemEnum.ItemProps.EARTH , ItemEnum.ItemProps.WIND};
            for(int i = 0; i < 4; i++)
            {
                temp.Add(potionRecipe[prop[i]]);
            }
            return temp;

        }
    }

}

/*
 * Recipe asset mapping each element property to an amount. It also holds a potion item ID that is
 * assigned at runtime through SetPotionID.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[CreateAssetMenu(fileName = "New Potion Recipe Data",menuName = "Chemist/Potion/Potion Recipe SO")]
public class PotionRecipeDataSO : ScriptableObject
{
   [System.Serializable]
   public class PotionRecipe : SerializableDictionaryBase<ItemEnum.ItemProps, int>{}
   
   /// <summary>
   /// Private and not marked SerializeField, so Unity does not save it into the asset. It only
   /// holds what SetPotionID set during the current session.
   /// </summary>
   ItemEnum.ItemID potionItemID;
   
   [SerializeField]
   public PotionRecipe potionRecipeDict;

   public void SetPotionID(ItemEnum.ItemID _potionID)
   {
      potionItemID = _potionID;
   }

   public ItemEnum.ItemID GetPotionItemID
   { get{ return potionItemID; } }

}

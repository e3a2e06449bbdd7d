/*
 * Shows one recipe ingredient's owned and required amounts, and checks and removes that ingredient
 * from the inventory. Set loads the ingredient, its per-cook amount and the owned count.
 * UpdateIngredientUsage scales the amount by the cook quantity and caches whether enough is held.
 * gotIngredients reads that cache, and UseIngredients removes the scaled amount from the player's
 * inventory. The owned count is read only in Set, so it stays a snapshot until Set runs again.
 */
using UnityEngine;
using TMPro;

public class IngredientItemBox : MonoBehaviour
{
    [SerializeField] private tk2dBaseSprite ingredientBox;
    [SerializeField] private tk2dBaseSprite ingredientIcon;
    [SerializeField] private TextMeshProUGUI currentQtyTxt;
    [SerializeField] private TextMeshProUGUI usageQtyTxt;
    [SerializeField] private GameObject qtyInfoContainer;

    private ItemData itemData;
    private ItemIDStacking ingredientData;
    private int ingredientUsage;
    /// <summary>
    /// Owned count read from the inventory in Set; it is not updated by UpdateIngredientUsage or
    /// UseIngredients.
    /// </summary>
    private int ingredientOwned;
    /// <summary>
    /// Set only by UpdateIngredientUsage, so after Set that method must run before gotIngredients
    /// is read.
    /// </summary>
    private bool _gotIngredients;

    /// <summary>
    /// Set to true by Set; the owner sets it false for boxes whose recipe slot is unused.
    /// </summary>
    [HideInInspector] public bool isActive;

    public void Set(ItemIDStacking _ingredient)
    {
        // Method untuk menset data dari ingredient.
        // ex: mencocokkan antara item / ingredientnya dan jumlah yang diperlukan
        ingredientData = _ingredient;
        ingredientUsage = _ingredient.itemQty;
        ingredientIcon.SetSprite(_ingredient.GetItemID.ToString());
        if (!ItemDataManager.GET_ITEM_LOCK_STATE(_ingredient.GetItemID))
        {
            ingredientIcon.color = StaticParameter.DEFAULT_COLOR;
            qtyInfoContainer.SetActive(true);
        }
        else
        {
            ingredientIcon.color = StaticParameter.BLACK_COLOR;
            qtyInfoContainer.SetActive(false);
        }
        // Reset first so an ingredient the inventory reports as EMPTY counts as zero owned.
        ingredientOwned = 0;
        itemData = PlayerData.GetItemDataFromInventory(_ingredient.GetItemID);
        if(itemData.itemID != ItemEnum.ItemID.EMPTY)
        {
            ingredientOwned = itemData.itemQty;
        }
        currentQtyTxt.text = ingredientOwned.ToString();
        usageQtyTxt.text = ingredientUsage.ToString();
        isActive = true;
    }

    public void UpdateIngredientUsage(int _qty)
    {
        // Method untuk update jumlah ingredient kalau quantity counter di ubah atau di set
        usageQtyTxt.text = (_qty * ingredientData.itemQty).ToString();

		// Need is cook quantity times per-cook amount. For example, 2 per cook at quantity 3 needs
		// 6, so owning 5 gives false and red text. Owning exactly 6 gives true.
		_gotIngredients = ingredientOwned >= _qty * ingredientData.itemQty;

		if (_gotIngredients)
		{
			usageQtyTxt.color = StaticParameter.DEFAULT_COLOR;
		}
		else
		{
			usageQtyTxt.color = StaticParameter.RED_TEXT_COLOR;
		}
    }

    public void UseIngredients(int _qty)
	{
		// Side effect methode ini akan menggunakan ingredient sesuai dengan jumlah quantity ingredient dikalikan qty pemain.
		if (ingredientData == null) { return; }
		// Uses the inventory entry's id from Set, and removes the same scaled amount that
		// UpdateIngredientUsage checked.
		PlayerData.RemoveItem(itemData.itemID, _qty * ingredientData.itemQty);
    }

    public bool gotIngredients
    {
        get
        {
            // A locked ingredient never counts as available, even when enough is owned.
            return _gotIngredients && !ItemDataManager.GET_ITEM_LOCK_STATE(ingredientData.GetItemID);
        }
    }

    /// <summary>
    /// Write-only visual toggle; it does not change isActive.
    /// </summary>
    public bool active
    {
        set
        {
            if (value)
            {
                ingredientBox.color = StaticParameter.DEFAULT_COLOR;
            }
            else
            {
                ingredientBox.color = StaticParameter.DISABLE_UI_COLOR;
            }
            qtyInfoContainer.SetActive(value);
            ingredientIcon.gameObject.SetActive(value);
        }
    }
}

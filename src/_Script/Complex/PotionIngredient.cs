/*
 * Shows one ingredient of a potion recipe: its required and owned counts, with the required count
 * in red when the player has too little. Set stores the per-potion amount and the owned amount.
 * UpdateIngredientInfo rescales the need by the potion quantity and updates notEnoughIngredients,
 * which the recipe reads.
 */
using UnityEngine;
using TMPro;

public class PotionIngredient : MonoBehaviour
{
	[SerializeField] private tk2dBaseSprite ingredientIcon;
	[SerializeField] private tk2dBaseSprite ingredientBG;

	[SerializeField] private GameObject ingredientCounterInfo;
	[SerializeField] private TextMeshProUGUI ingredientUsageTxt;
	[SerializeField] private TextMeshProUGUI ingredientOwnedTxt;

	/// <summary>
	/// Per-potion amount; multiplied by the potion quantity in UpdateIngredientInfo.
	/// </summary>
	private int usageCnt;
	/// <summary>
	/// Owned count from Set only; it is not refreshed when the quantity changes.
	/// </summary>
	private int ownedCnt;
	// Flag ini digunakan untuk memberitahu apakah bahan sudah tercukupi dan bisa melakukan cooking
	private bool _notEnoughIngredients;
	
	public void Set(string _ingredientIcon, int _ingredientCnt, int _playerItemCnt)
	{
		// Set default UI untuk bahan.
		active = true;
		ingredientIcon.SetSprite(_ingredientIcon);
		usageCnt = _ingredientCnt;
		ownedCnt = _playerItemCnt;
		ingredientUsageTxt.text = usageCnt.ToString();
		ingredientOwnedTxt.text = ownedCnt.ToString();
		// Strict comparison: owning exactly the needed amount counts as enough.
		if(usageCnt > ownedCnt)
		{
			ingredientUsageTxt.color = StaticParameter.RED_TEXT_COLOR;
		}
        else
        {
			ingredientUsageTxt.color = StaticParameter.DEFAULT_COLOR;
        }
		_notEnoughIngredients = usageCnt > ownedCnt;
	}

	public void UpdateIngredientInfo(int _potionQty)
	{
		// Method untuk mengupdate information ditiap tiap bahan ketika pemain merubah PotionQty.
		// Seperti Quantity bahan serta warna UI berubah.

		int status = usageCnt * _potionQty;
		// For example, 2 per potion at quantity 3 shows 6. With 5 owned, the text turns red and
		// the flag becomes true.
		ingredientUsageTxt.text = (usageCnt * _potionQty).ToString();
		if(status > ownedCnt)
		{
			ingredientUsageTxt.color = StaticParameter.RED_TEXT_COLOR;
		}
		else
		{
			ingredientUsageTxt.color = StaticParameter.DEFAULT_COLOR;
		}
		_notEnoughIngredients = status > ownedCnt;
	}

	public bool active
	{
		get
		{
			// Active state is read from the icon object, so it follows whatever the setter last
			// applied.
			return ingredientIcon.gameObject.activeSelf;
		}
		set
		{
			ingredientIcon.gameObject.SetActive(value);
			ingredientCounterInfo.SetActive(value);
			if (value)
			{
				ingredientBG.color = StaticParameter.DEFAULT_COLOR;
			}
            else
			{
				ingredientBG.color = StaticParameter.DISABLE_UI_COLOR;
            }
        }
	}

	public bool notEnoughIngredients
	{
		get
		{
			return _notEnoughIngredients;
		}
	}
}

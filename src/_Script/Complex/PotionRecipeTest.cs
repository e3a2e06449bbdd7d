using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One potion recipe row with a fixed set of ingredient slots.
/// </summary>
public class PotionRecipeTest : ChemistCustomButton
{
	[SerializeField] private List<PotionIngredient> ingredientList;

	[SerializeField] private GameObject noRecipeHint;
	[SerializeField] private GameObject ingredientContainer;

	// Flag akan menandakan apakah recipe tidak aktif: preset resep baru / sudah tersedia resep lama.
	private bool _gotRecipe;

	public void Set(List<ItemIDStacking> _ingredientList)
	{
		// Method ini dipanggil ketika player ingin melakukan potion craft.
		bool recipeAvailable = false; // Flag untuk menentukan apakah resep tersedia / tidak

		// All slots are cleared first so slots from a previous recipe do not linger.
		for (int i = 0; i < ingredientList.Count; i++)
		{
			ingredientList[i].active = false;
		}

		// Slot i matches recipe entry i, and an EMPTY entry leaves its slot hidden. The recipe
		// must not be longer than the slot list.
		for (int i = 0; i < _ingredientList.Count; i++)
		{
			// Cek dulu apakah ada bahan di recipe di indexi ini.
			if(_ingredientList[i].GetItemID != ItemEnum.ItemID.EMPTY)
			{
				// Retrieve total bahan dari player
				int total = PlayerData.GetTotalItem(_ingredientList[i].GetItemID);
				// Set UI bahan di layout PotionRecipes.
				ingredientList[i].Set(_ingredientList[i].itemID, _ingredientList[i].itemQty, total);
				recipeAvailable = true;
			}
		}
		// Memberitahukan bahwa recipe ini siap di craft.
		_gotRecipe = recipeAvailable;
		ingredientContainer.SetActive(recipeAvailable);

		// Layout akan mengaktifkan hint ketika player menggantikan resep potion tertentu.
		noRecipeHint.SetActive(!recipeAvailable);
	}

	public void DisableRecipeList()
	{
		// Only the flag is cleared. The row's UI is left as it is.
		_gotRecipe = false;
	}

	public void UpdateIngredientUsage(int _value)
	{
		// Update jumlah ingredient ketika value pemakaianbahan berubah.
		for(int i = 0; i < 10; i++)
		{
			ingredientList[i].UpdateIngredientInfo(_value);
		}
	}

	public bool gotRecipe
	{
		get
		{
			return _gotRecipe;
		}
	}

	public bool notEnoughIngredients
	{
		get
		{
			// Method public untuk menentukan apakah bahan bahan tidak mencukupi.
			// Return true ketika bahanbahan tidak mencukupi dan Potion Recipe ini bisa begerak / craftable.
			bool status = false;
			for (int i = 0; i < ingredientList.Count; i++)
			{
				// Inactive slots are skipped so their old flags do not count.
				if (ingredientList[i].active && ingredientList[i].notEnoughIngredients)
				{
					status = true;
					break;
				}
			}

			return status;
		}
	}
}

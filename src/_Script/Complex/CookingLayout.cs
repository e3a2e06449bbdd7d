using System;
using System.Collections.Generic;
using UnityEngine;

using TMPro;

/// <summary>
/// Card showing the hovered food, its ingredient boxes and the cook quantity counter. It also owns
/// the stove animation.
/// </summary>
public class CookingLayout : ChemistButtonLayoutData
{
	[SerializeField] private GameObject cookingInfoObj;
	[SerializeField] private tk2dSprite foodIcon;

	private ItemEnum.ItemID foodID;

	// UI untuk counter
	private int cookQty;
    [SerializeField] private TextMeshProUGUI cookQtyTxt;
    [SerializeField] private GameObject cookQtyContainer;

	// UI untuk container ingredients.
	[SerializeField] private List<IngredientItemBox> ingredientBoxList;

	// UI untuk navigate ke kanan - kiri untuk set counter
	[SerializeField] private ChemistPageButton leftArrow;
	[SerializeField] private ChemistPageButton rightArrow;

	[SerializeField] private CookingAnim cookingAnim;

	// Event handler ketika sudah selesai melakukan cooking.
	public EventHandler OnCookComplete;

	public override void InitChemistCustomLayout()
	{
		base.InitChemistCustomLayout();
		// Routes the animation's end to OnCookAnimComplete, which raises OnCookComplete.
		cookingAnim.OnCookComplete = OnCookAnimComplete;
	}

	public void Set(ItemEnum.ItemID _foodID)
	{
		// Command untuk menset kan ketika user mau masak suatu food.
		// Card layout UI akan disetting sesuai dengan data food nya tersebut.
		foodID = _foodID;
		foodIcon.SetSprite(foodID.ToString());
		// A locked recipe shows a blacked-out icon and hides the quantity counter.
		if (!RecipeDataManager.GET_RECIPE_LOCK_STATE(foodID))
		{
			foodIcon.color = StaticParameter.DEFAULT_COLOR;
			cookQtyContainer.SetActive(true);
		}
		else
		{
			foodIcon.color = StaticParameter.BLACK_COLOR;
			cookQtyContainer.SetActive(false);
		}
		List<ItemIDStacking> ingredientList = RecipeDataManager.GET_INGREDIENT_LIST(foodID);

		// Boxes past the recipe's ingredient count are hidden and marked inactive, so canCook and
		// GetCookedFoodData skip them.
		for (int i = 0; i < ingredientBoxList.Count; i++)
		{
			if (i < ingredientList.Count)
			{
				ingredientBoxList[i].gameObject.SetActive(true);
				ingredientBoxList[i].Set(ingredientList[i]);
				ingredientBoxList[i].isActive = true;
			}
			else
			{
				ingredientBoxList[i].gameObject.SetActive(false);
				ingredientBoxList[i].isActive = false;
			}
		}

		// Each newly set food starts at quantity 1 before ingredient usage is recomputed.
		cookQty = 1;
		cookQtyTxt.text = "1";

		UpdateIngredientsUsage();
	}

	
	private void UpdateIngredientsUsage()
	{
		// Method untuk update UI ingredient, saat pemain mengubah quantity counter akan aktif.
		List<ItemIDStacking> ingredientList = RecipeDataManager.GET_INGREDIENT_LIST(foodID);
		for (int i = 0; i < ingredientBoxList.Count; i++)
		{
			if (i < ingredientList.Count)
			{
				ingredientBoxList[i].UpdateIngredientUsage(cookQty);
			}
		}
	}

	public override void ChemistLayoutUpdate()
	{
		base.ChemistLayoutUpdate();
		rightArrow.ChemistPageButtonUpdate();
		leftArrow.ChemistPageButtonUpdate();
	}

	/// <summary>
	/// _x is a delta, and the result is clamped to 1..99. For example, 98 + 5 gives 99. The arrow
	/// at a reached limit is hidden.
	/// </summary>
	public void SetCookingQty(int _x)
	{
		// Method untuk mengatur quantity counter.
		cookQty += _x;
		// Di batasi dari 1 - 99
		if (cookQty < 1) { cookQty = 1; }
		if (cookQty > 99) { cookQty = 99; }
		leftArrow.gameObject.SetActive(cookQty > 1);
		rightArrow.gameObject.SetActive(cookQty < 99);

		// Side effect untuk memanggil animator arrow
		if(_x > 0)
		{
			rightArrow.Press();
		}
		if (_x < 0)
		{
			leftArrow.Press();
		}

		// Refresh the counter text and ingredient usage.
		cookQtyTxt.text = cookQty.ToString();
		UpdateIngredientsUsage();
	}

	public void HideArrow()
	{

	}

	public void StartCooking()
	{
		cookingAnim.Call(foodID);
	}

	public void ResetCooking(bool _hideArrow = false)
	{
		cookQty = 1;
		cookQtyTxt.text = cookQty.ToString();
		if (_hideArrow)
		{
			leftArrow.gameObject.SetActive(false);
			rightArrow.gameObject.SetActive(false);
		}
		else
		{
			leftArrow.gameObject.SetActive(cookQty > 1);
			rightArrow.gameObject.SetActive(cookQty < 99);
		}
		cookingInfoObj.SetActive(true);
		UpdateIngredientsUsage();
	}

	public void RemoveStove()
	{
		// Method akan menghilangkan object stove ketika animasi cooking sudah selesai.
		cookingAnim.Hide();
	}

	/// <summary>
	/// OnCookComplete fires 0.5 seconds after the animation ends. The tween serves only as a delay.
	/// </summary>
	private void OnCookAnimComplete(object s, EventArgs e)
	{
		// Memberitahu eventhandler OnCookComplete kalau animasi sudah selesai.
		LeanTween.value(0, 1, 0.5f).setOnComplete(delegate ()
		{
			OnCookComplete(this, EventArgs.Empty);
		});
	}

	/// <summary>
	/// Reading this removes the used ingredients from the inventory. For example, quantity 3 with a
	/// box needing 2 removes 6. Read it once per cook.
	/// </summary>
	public ItemData GetCookedFoodData
	{
		get
		{
			// Method untuk mendapatkan hasil masakan pemain.
			ItemData cookedFood = new ItemData();
			cookedFood.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(foodID));
			cookedFood.itemQty = cookQty;
			for (int i = 0; i < ingredientBoxList.Count; i++)
			{
				if (!ingredientBoxList[i].isActive) { continue; }
				ingredientBoxList[i].UseIngredients(cookQty);
			}
			return cookedFood;
		}
	}

	/// <summary>
	/// True when every active box has enough, and also true when no box is active.
	/// </summary>
	public bool canCook
	{
		get
		{
			// Method untuk melihat apakah user bisa memasak makanan tersebut.
			// Melihat dari semua IngredientBox, jika ada salah satu yang tidak mencukupi
			// akan mengembalikan Return False.
			bool gotAll = true;
			for (int i = 0; i < ingredientBoxList.Count; i++)
			{
				if (!ingredientBoxList[i].isActive) { continue; }
				if (!ingredientBoxList[i].gotIngredients)
				{
					gotAll = false;
					break;
				}
			}
			return gotAll;
		}
	}
}

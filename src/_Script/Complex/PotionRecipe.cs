using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Potion recipe list with a quantity counter. The current step is reported through
/// GetRecipeLayoutState.
/// </summary>
public class PotionRecipe : ChemistGridUILayout
{
    private PotionCraftEnum.PotionRecipeLayoutState potionRecipeState;
    
    // Data Definitions.
    private PotionData potionData; // Data milik potion dari pemain.


    [SerializeField] private GameObject potionQtyContainer;
    [SerializeField] private TextMeshProUGUI potionQtyTxt;
    private int potionQty;
    [SerializeField] private ChemistPageButton leftArrow;
    [SerializeField] private ChemistPageButton rightArrow;

    // Object yang menampilkan nasehat ketika player akan membuat potion.
    [SerializeField] private GameObject potionCraftHint;
    // Object yang menampilkan nasehat ketika player akan mengganti recipe.
    [SerializeField] private GameObject recipeReplaceHint;
    [SerializeField] private TextMeshProUGUI potionCraftHintTxt;

    // Object yang aktif ketika pemain melakukan hover pada recipe button.
    private PotionRecipeTest activeRecipe;
    // Mengetahui Recipe ID mana yang dipilih.
    private int activeRecipeID;

    public override void ChemistLayoutUpdate()
    {
        base.ChemistLayoutUpdate();
        leftArrow.ChemistPageButtonUpdate();
        rightArrow.ChemistPageButtonUpdate();
    }

    public void HidePotionQty()
    {
        potionQtyContainer.SetActive(false);

        // Leaving quantity mode resets every row's usage display to quantity 1.
        for(int i = 0; i < row; i++)
        {
            ((PotionRecipeTest)GetButtonByPosition(0, i)).UpdateIngredientUsage(1);
        }

        potionRecipeState = PotionCraftEnum.PotionRecipeLayoutState.SELECT_RECIPE;
    }

    public void ShowPotionQty()
    {
        potionQtyContainer.SetActive(true);
        potionQtyTxt.text = "1";
        potionQty = 1;

        // The quantity starts at 1, so only the right arrow is shown.
        leftArrow.Hide();
        rightArrow.Show();

        potionRecipeState = PotionCraftEnum.PotionRecipeLayoutState.SET_POTION_QUANTITY;
    }

    public void SetPotionQty(int _x)
    {
        // Input is ignored until SetActiveRecipe has chosen a recipe.
        if(activeRecipe == null) { return; }
        potionQty += _x;
        // Clamped to 1..99, matching the arrows' visibility below.
        if (potionQty < 1) { potionQty = 1; }
        if (potionQty > 99) { potionQty = 99; }

        leftArrow.active = (potionQty > 1);
        rightArrow.active = (potionQty < 99);

        potionQtyTxt.text = potionQty.ToString();
        

        if (activeRecipe != null)
        {
            activeRecipe.UpdateIngredientUsage(potionQty);
        }
        // The counter turns red when any active ingredient of the chosen recipe is short.
        if (activeRecipe.notEnoughIngredients)
        {
            potionQtyTxt.color = StaticParameter.RED_TEXT_COLOR;
        }
        else
        {
            potionQtyTxt.color = StaticParameter.DEFAULT_COLOR;
        }
    }

    public void SetActiveRecipe(int _index)
    {
        // The button ID doubles as the recipe index in UseIngredients, so button order must match
        // GetRecipe order.
        activeRecipe = (PotionRecipeTest)GetButtonByID(_index);
        activeRecipeID = _index;
    }

    public void RefreshRecipeList(PotionData _potionData)
    {
        // Method untuk refresh recipe list. Bisa untuk pembuatan potion baru
        // Ataupun untuk overwrite potion recipe.
        potionData = _potionData;

        // Kalau pemain sudah membuat 5 potion, baru list di munculkan dan 
        // player bisa memilih resep mana yang ingin digunakan.
        bool available = potionData.craftCount >= 5;
        potionCraftHint.SetActive(!available);
        listContainer.SetActive(available);
        potionCraftHintTxt.text = string.Format(FungsiJagat.GetLocalizeText("UI/UI_POTION_CRAFT_COUNT_HINT"), 5 - potionData.craftCount);

        recipeReplaceHint.SetActive(false);

        // Tiap recipe, harus mendapatkan resep obat tersebut.
        // Jika titik masih empty, akan menampilkan empty text instead.
        PotionRecipeTest recipe;
        for(int i = 0; i < row; i++)
        {
            recipe = (PotionRecipeTest)GetButtonByPosition(0, i);
            if (available)
            {
                // Row i shows recipe slot i.
                recipe.Set(potionData.GetRecipe(i));
            }
            else
            {
                recipe.DisableRecipeList();
            }
        }
        // Puts the cursor back on the first row.
        SetLayoutColumnAndRow(0, 0);
    }

    public void OverwriteRecipe(PotionData _potionData)
    {
        // Method ini dipanggil ketika recipe ingin di ganti.
        RefreshRecipeList(_potionData);
        // HidePotionQty sets SELECT_RECIPE, so the overwrite state must be set after it.
        HidePotionQty();
        potionRecipeState = PotionCraftEnum.PotionRecipeLayoutState.SELECT_OVERWRITE_RECIPE;
        recipeReplaceHint.SetActive(true);
    }

    /// <summary>
    /// Removes each ingredient's per-potion amount times potionQty. For example, 3 per potion with
    /// quantity 4 removes 12.
    /// </summary>
    public void UseIngredients()
    {
        // Method ini digunakan untuk menggunakan bahan dari player iventory.
        List<ItemIDStacking> recipe = potionData.GetRecipe(activeRecipeID);
        for(int i = 0; i < recipe.Count; i++)
        {
            PlayerData.RemoveItem(recipe[i].GetItemID, recipe[i].itemQty * potionQty);
        }
    }

    public PotionCraftEnum.PotionRecipeLayoutState GetRecipeLayoutState
    {
        get
        {
            return potionRecipeState;
        }
    }

    public int GetPotionQty
    {
        get
        {
            return potionQty;
        }
    }

    /// <summary>
    /// Requires SetActiveRecipe to have been called first.
    /// </summary>
    public bool notEnoughIngredients
    {
        get
        {
            return activeRecipe.notEnoughIngredients;
        }
    }
}

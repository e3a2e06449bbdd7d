using ItemEnum;
using Xunit;

public class CookingTests
{
    /// <summary>A new game with apples in the bag and the apple juice recipe learnt, at the stove (its tutorial closed).</summary>
    static GameRun AtTheStove(int apples)
    {
        var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemID.FOOD_APPLE, apples), false);
        RecipeDataManager.UNLOCK_RECIPE(ItemID.FOOD_APPLE_JUICE);
        UIManager.COOKING_UI.Call();
        game.Wait(1f);
        game.Press("CONFIRM_BUTTON", 1f);
        return game;
    }

    [Fact]
    public void The_stove_cooks_the_chosen_quantity_from_the_ingredients_into_the_inventory()
    {
        using var game = AtTheStove(5);
        Assert.Contains("[currentQtyTxt] 5", game.Screen);

        // the recipe chosen, two portions (2 apples each), cooked and taken
        game.Press("CONFIRM_BUTTON");
        game.Press("Right");
        Assert.Contains("[usageQtyTxt] 4", game.Screen);
        game.Press("CONFIRM_BUTTON", 8f);
        game.Press("CONFIRM_BUTTON", 2f);

        Assert.Equal(2, PlayerData.GetTotalItem(ItemID.FOOD_APPLE_JUICE));
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_APPLE));
        Assert.Contains("[currentQtyTxt] 1", game.Screen);
    }

    [Fact]
    public void More_portions_than_the_ingredients_allow_cook_nothing()
    {
        using var game = AtTheStove(3);
        game.Press("CONFIRM_BUTTON");
        game.Press("Right");
        game.Press("CONFIRM_BUTTON", 8f);
        Assert.Contains("Not enough ingredients.", game.Screen);
        game.Press("CONFIRM_BUTTON", 2f);

        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.FOOD_APPLE_JUICE));
        Assert.Equal(3, PlayerData.GetTotalItem(ItemID.FOOD_APPLE));
        Assert.DoesNotContain("Not enough ingredients.", game.Screen);
    }
}

using System.Linq;
using ItemEnum;
using Xunit;

public class CookingTests
{
    /// <summary>A new game with apples and honey in the bag and the apple juice recipe learnt (Dan's honey request teaches it), walked up to the
    /// stove (east lane, north lane, up) and pressed: the cooking screen open, its tutorial closed.</summary>
    static GameRun AtTheStove(int apples, int honey)
    {
        var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemID.FOOD_APPLE, apples), false);
        if (honey > 0) PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemID.FOOD_HONEY, honey), false);
        // Unlocked directly, in place of Dan's honey request.
        RecipeDataManager.UNLOCK_RECIPE(ItemID.FOOD_APPLE_JUICE);
        // Waypoints along the lanes to the stove; the last one faces it.
        game.WalkTo(-9700, 4290); game.WalkTo(-8950, 4290); game.WalkTo(-8950, 4650); game.WalkTo(-9560, 4650); game.WalkTo(-9560, 4715);
        Assert.Contains("COOK", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON");
        // The cooking screen is open once its quantity text shows; the later press closes the
        // tutorial.
        Assert.True(game.WaitFor("[currentQtyTxt]", 10f));
        game.Wait(1f);
        game.Press("CONFIRM_BUTTON", 1f);
        return game;
    }

    [Fact]
    public void The_stove_cooks_the_chosen_quantity_from_two_ingredients_into_the_bag()
    {
        using var game = AtTheStove(5, 2);
        // Five apples in the bag.
        Assert.Contains("[currentQtyTxt] 5", game.Screen);

        // the recipe chosen, two portions (2 apples and a honey each), cooked and taken
        game.Press("CONFIRM_BUTTON");
        game.Press("Right");
        // Two portions take 2 × 2 = 4 apples.
        Assert.Contains("[usageQtyTxt] 4", game.Screen);
        // The wait lets the cooking finish before the result is taken.
        game.Press("CONFIRM_BUTTON", 8f);
        game.Press("CONFIRM_BUTTON", 2f);

        // each ingredient of the recipe dropped into the pan in its own place
        var pan = UIManager.COOKING_UI.GetComponentsInChildren<CookingIngredient>(true).Select(i => i.GetComponentInChildren<tk2dSprite>(true).spriteName);
        Assert.Equal(new[] { "FOOD_APPLE", "FOOD_APPLE", "FOOD_HONEY" }, pan);
        // 5 apples and 2 honey, less 4 apples and 2 honey, leave 1 apple, no honey and 2 juices.
        Assert.Equal(2, PlayerData.GetTotalItem(ItemID.FOOD_APPLE_JUICE));
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_APPLE));
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.FOOD_HONEY));
        Assert.Contains("[currentQtyTxt] 1", game.Screen);
    }

    [Fact]
    public void Without_one_of_the_ingredients_nothing_is_cooked()
    {
        using var game = AtTheStove(4, 0);
        game.Press("CONFIRM_BUTTON");
        // Without honey, cooking is refused with a message; the press after it closes the message.
        game.Press("CONFIRM_BUTTON", 8f);
        Assert.Contains("Not enough ingredients.", game.Screen);
        game.Press("CONFIRM_BUTTON", 2f);

        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.FOOD_APPLE_JUICE));
        // A refused cook leaves the apples untouched.
        Assert.Equal(4, PlayerData.GetTotalItem(ItemID.FOOD_APPLE));
        Assert.DoesNotContain("Not enough ingredients.", game.Screen);
    }
}

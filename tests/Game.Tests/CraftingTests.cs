using ItemEnum;
using Xunit;

public class CraftingTests
{
    /// <summary>A new game with the ingredients in the bag, walked to the cauldron (by the south, west and north lanes) and
    /// pressed: its event opens the potion craft screen, the wound cleanser chosen (first the cauldron's and the brewing
    /// tutorial, each closed).</summary>
    static GameRun AtTheCauldron(int feverfew)
    {
        var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemID.MATERIAL_FEVERFEW, feverfew), false);
        WalkToTheCauldron(game);
        game.Press("CONFIRM_BUTTON", 1f);
        // Three presses: the cauldron's tutorial closed, the brewing tutorial closed, the wound
        // cleanser chosen.
        Presses(game, "CONFIRM_BUTTON", "CONFIRM_BUTTON", "CONFIRM_BUTTON");
        return game;
    }

    /// <summary>
    /// Internal because the cauldron test in DiagnoseTests walks the same way.
    /// </summary>
    internal static void WalkToTheCauldron(GameRun game)
    {
        // From the start along the lanes: x -9700 to -10450 at y 4290, up to 4650, east to the
        // cauldron's x and a step north to 4715.
        game.WalkTo(-9700, 4290);
        game.WalkTo(-10450, 4290);
        game.WalkTo(-10450, 4650);
        game.WalkTo(-9880, 4650);
        game.WalkTo(-9880, 4715);
    }

    static void Presses(GameRun game, params string[] actions)
    {
        foreach (var a in actions) game.Press(a, 1f);
    }

    [Fact]
    public void The_cauldron_brews_the_potion_from_its_ingredients_into_the_inventory_and_stands_ready_again()
    {
        using var game = AtTheCauldron(3);

        // an ingredient on each of the two free cells of the potion's shape, then brew and take the potion
        Presses(game, "CONFIRM_BUTTON", "Right", "CONFIRM_BUTTON", "CONFIRM_BUTTON", "Right", "Right", "CONFIRM_BUTTON", "CONFIRM_BUTTON");
        // The brew runs for a while; eight seconds lets it finish before the potion is taken.
        game.Wait(8f);
        Presses(game, "CONFIRM_BUTTON", "CANCEL_BUTTON", "CANCEL_BUTTON");
        game.Wait(1f);

        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.POTION_WOUND_CLEANSER));
        // Three given and two cells filled, so one feverfew is left.
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.MATERIAL_FEVERFEW));
        Assert.Equal(1, PotionDataManager.GET_POTION_DATA_2(PotionEnum.PotionID.POTION_WOUND_CLEANSER).craftCount);
        Assert.Equal(1, ChemistUpgradeManager.GET_CAULDRON_LEVEL);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);

        // the event leaves the player at the cauldron and is played again by the next press (its tutorials seen)
        Assert.Equal(EventState.NONE, ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_CAULDRON_INTRO_01));
        game.Press("CONFIRM_BUTTON", 2f);
        Assert.True(UIManager.POTION_CRAFT_UI.gameObject.activeSelf);
        Assert.Contains("[buttonTxt] Item/POTION_WOUND_CLEANSER_NAME", game.Screen);
        // Its tutorials are shown only once, so the second visit goes straight to the recipe list.
        Assert.DoesNotContain("TUTORIAL_CAULDRON_TITLE", game.Screen);
    }

    [Fact]
    public void Too_few_ingredients_brew_nothing_and_taking_them_out_gives_them_back()
    {
        using var game = AtTheCauldron(1);

        // the piece can't go on the blocked cell; placed, the shape is still not full; the bag is empty then
        Presses(game, "CONFIRM_BUTTON", "CONFIRM_BUTTON", "Right", "CONFIRM_BUTTON", "CONFIRM_BUTTON", "CONFIRM_BUTTON");
        game.Wait(8f);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.POTION_WOUND_CLEANSER));
        // The one feverfew placed is off the bag while it sits in the shape.
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.MATERIAL_FEVERFEW));

        Presses(game, "CANCEL_BUTTON");
        // Cancelling the screen puts the placed piece back in the bag.
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.MATERIAL_FEVERFEW));
        // Nothing was brewed, so the recipe's count stays at zero.
        Assert.Equal(0, PotionDataManager.GET_POTION_DATA_2(PotionEnum.PotionID.POTION_WOUND_CLEANSER).craftCount);
    }
}

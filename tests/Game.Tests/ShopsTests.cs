using ItemEnum;
using ShopEnum;
using Xunit;

public class ShopsTests
{
    /// <summary>A new game at the blacksmith's counter: the UI that its cashier calls (Cashier.Interact).</summary>
    static GameRun AtTheBlacksmith()
    {
        var game = new GameRun();
        game.NewGame();
        UIManager.BLACKSMITH_UI.Call(ShopID.BLACKSMITH);
        game.Wait(1f);
        return game;
    }

    static void Presses(GameRun game, params string[] actions)
    {
        foreach (var a in actions) game.Press(a);
    }

    [Fact]
    public void At_the_farmhouse_counter_the_chosen_quantities_are_bought_for_their_price_into_the_inventory()
    {
        using var game = new GameRun();
        game.NewGame();
        game.Hold("Left", 1.5f);
        Assert.Contains("SHOP", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 1f);

        // two apples (20 each), one honey (40), bought
        Presses(game, "Right", "Right", "Down", "Right");
        Assert.Contains("[totalPriceText] 80", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);

        Assert.Equal(420, PlayerData.GetGold);
        Assert.Equal(2, PlayerData.GetTotalItem(ItemID.FOOD_APPLE));
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_HONEY));
        Assert.Contains("[totalPriceText] 0", game.Screen);
        Assert.Contains("[numberText] 420", game.Screen);
    }

    [Fact]
    public void The_ranger_post_offers_only_found_materials_and_without_the_gold_sells_nothing()
    {
        using var game = new GameRun();
        game.NewGame();
        PlayerData.SpendGold(470);
        UIManager.RANGER_SHOP_UI.Call();
        game.Wait(1f);

        // the plain field's materials: feverfew; basil, not yet found, is not offered
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("MATERIAL_FEVERFEW", game.Screen);
        Assert.DoesNotContain("MATERIAL_BASIL", game.Screen);

        Presses(game, "Right", "Right", "CONFIRM_BUTTON");
        Assert.Contains("Not enough gold.", game.Screen);
        Assert.Equal(30, PlayerData.GetGold);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.MATERIAL_FEVERFEW));

        // the notice closed, one less is within the purse
        Presses(game, "CONFIRM_BUTTON", "Left", "CONFIRM_BUTTON");
        Assert.DoesNotContain("Not enough gold.", game.Screen);
        Assert.Equal(10, PlayerData.GetGold);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.MATERIAL_FEVERFEW));
    }

    [Fact]
    public void The_blacksmith_upgrades_the_sickle_for_its_gold_wood_and_stone_and_offers_the_next_level()
    {
        using var game = AtTheBlacksmith();
        PlayerData.AddWoodCheat(15);
        PlayerData.AddStoneCheat(10);

        // the sickle (first on the list) bought; the feature shown, then closed
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Contains("UI/UI_FEATURE_UNLOCK_TOOL_SICKLE_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 3f);

        Assert.Equal(1, ChemistUpgradeManager.GET_SICKLE_LEVEL);
        Assert.Equal(0, ChemistUpgradeManager.GET_AXE_LEVEL);
        Assert.Equal((400, 5, 0), (PlayerData.GetGold, PlayerData.GetWood, PlayerData.GetStone));
        Assert.Contains("Upgrade/TOOL_SICKLE_02_NAME", game.Screen);
        Assert.DoesNotContain("Upgrade/TOOL_SICKLE_01_NAME", game.Screen);
    }

    [Fact]
    public void Without_the_materials_an_upgrade_is_refused_and_nothing_is_spent()
    {
        using var game = AtTheBlacksmith();
        PlayerData.AddWoodCheat(10);

        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("Not enough materials.", game.Screen);
        Assert.Equal((500, 10, 0), (PlayerData.GetGold, PlayerData.GetWood, PlayerData.GetStone));
        Assert.False(ChemistUpgradeManager.GET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_SICKLE_01));

        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("Upgrade/TOOL_SICKLE_01_NAME", game.Screen);
        Assert.DoesNotContain("Not enough materials.", game.Screen);
    }
}

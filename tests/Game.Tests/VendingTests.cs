using ItemEnum;
using Xunit;

public class VendingTests
{
    const ItemID Potion = ItemID.POTION_WOUND_CLEANSER;

    /// <summary>A new game with two potions in the bag, walked up to the vending machine (east lane, north lane, up)
    /// and pressed: its slots open.</summary>
    static GameRun AtTheVendingMachine()
    {
        var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(Potion, 2), false);
        // east along the lane to x -8950, up to the north lane, west to x -9320 and up to the
        // machine.
        game.WalkTo(-9700, 4290); game.WalkTo(-8950, 4290); game.WalkTo(-8950, 4650); game.WalkTo(-9320, 4650); game.WalkTo(-9320, 4715);
        Assert.Contains("SHOP", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON");
        // the slots can take up to 10 seconds to open.
        Assert.True(game.WaitFor("UI_LEGEND_SELECT", 10f));
        return game;
    }

    [Fact]
    public void A_potion_put_on_sale_leaves_the_bag_and_stays_in_the_machine_until_taken_back()
    {
        using var game = AtTheVendingMachine();
        // the test below relies on this first level, where only the first row takes a potion.
        Assert.Equal(1, ChemistUpgradeManager.GET_POST_DROP_LEVEL);

        // the first slot, the potion chosen from the bag's potions
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("[itemNameTxt] Item/" + Potion + "_NAME", game.Screen);
        game.Press("CONFIRM_BUTTON");
        // one of the two potions went into the slot at 60, leaving one in the bag.
        Assert.Contains("[priceTxt] 60", game.Screen);
        Assert.Equal(1, PlayerData.GetTotalItem(Potion));
        game.Press("CANCEL_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.Equal(Potion, PlayerData.GetVendingData()[0].itemID);

        // the machine opened again still holds it; its slot gives it back
        game.Press("CONFIRM_BUTTON");
        // opened again, the slot still shows the potion at its price.
        Assert.True(game.WaitFor("[priceTxt] 60", 10f));
        game.Press("CONFIRM_BUTTON");
        Assert.DoesNotContain("[priceTxt] 60", game.Screen);
        Assert.Equal(2, PlayerData.GetTotalItem(Potion));
    }

    [Fact]
    public void At_the_first_level_the_second_row_takes_no_potion()
    {
        using var game = AtTheVendingMachine();
        game.Press("Down");
        game.Press("CONFIRM_BUTTON");
        // no page legend means no potion list opened for the slot, so nothing left the bag.
        Assert.DoesNotContain("UI_LEGEND_CHANGE_PAGE", game.Screen);
        Assert.Equal(2, PlayerData.GetTotalItem(Potion));
    }
}

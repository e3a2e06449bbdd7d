using ItemEnum;
using UpgradeEnum;
using Xunit;

public class ShopsTests
{
    // the counters in the row below the south lane (README, Start)
    internal const float RangerPost = -10350, Blacksmith = -10270, Carpenter = -10190, TownHall = -10110,
        MoonBrooch = -10030, Bathhouse = -9950, FishShop = -9870;
    // up by the north lane (README, Start)
    internal const float Cauldron = -9880, ClinicDoor = -10040;

    /// <summary>A new game; from the start down to the south lane, along it to the counter, down to it and CONFIRM.</summary>
    static GameRun AtTheCounter(float x, System.Action setup = null)
    {
        // NewGame runs before setup so the player and purse exist when setup changes them, and
        // before the walk so the counter opens on the changed state.
        var game = new GameRun();
        game.NewGame();
        setup?.Invoke();
        // the lane is at y 4290 and the counters sit 55 below it at 4235; the walk goes to x -9700
        // on the lane first, then along it.
        game.WalkTo(-9700, 4290);
        game.WalkTo(x, 4290);
        game.WalkTo(x, 4235);
        // checked before the press so that a walk that ends away from the counter fails here
        // rather than at a missing screen text.
        Assert.Contains("SHOP", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 1.5f);
        return game;
    }

    /// <summary>A new game and a day's gathering in the plains (20 wood, 20 stone); back in town, by the west and north lanes to
    /// the cauldron or the clinic's door, pressed (its introduction gives its first level) and closed by the presses given;
    /// then back by the lanes to the counter, CONFIRM.</summary>
    internal static GameRun GatheredAtTheCounter(float x, float introduction, params string[] close)
    {
        var game = new GameRun();
        game.NewGame();
        TravelTests.ToThePlains(game);
        GatherTests.GatherTheDay(game);
        TravelTests.BackToTown(game);
        game.WalkTo(-9700, 4290);
        game.WalkTo(-10450, 4290);
        game.WalkTo(-10450, 4650);
        game.WalkTo(introduction, 4650);
        game.WalkTo(introduction, 4715);
        // this press starts the introduction that gives the cauldron or the clinic its first
        // level; the close presses end it.
        game.Press("CONFIRM_BUTTON", 2f);
        Presses(game, close);
        game.WalkTo(introduction, 4650);
        game.WalkTo(-10450, 4650);
        game.WalkTo(-10450, 4290);
        game.WalkTo(x, 4290);
        game.WalkTo(x, 4235);
        game.Press("CONFIRM_BUTTON", 1.5f);
        return game;
    }

    /// <summary>
    /// each action is pressed in order with GameRun's default wait.
    /// </summary>
    static void Presses(GameRun game, params string[] actions)
    {
        foreach (var a in actions) game.Press(a);
    }

    [Fact]
    public void At_the_farmhouse_counter_the_chosen_quantities_are_bought_for_their_price_into_the_inventory()
    {
        using var game = new GameRun();
        game.NewGame();
        // the farmhouse counter is reached by holding Left from the start, with no lane walk.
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
    public void The_ranger_post_offers_only_found_materials_refuses_more_than_the_purse_and_sells_several()
    {
        // 500 - 450 leaves 50 gold in the purse.
        using var game = AtTheCounter(RangerPost, () => PlayerData.SpendGold(450));

        // the plain field's materials: feverfew; basil, not yet found, is not offered
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("MATERIAL_FEVERFEW", game.Screen);
        Assert.DoesNotContain("MATERIAL_BASIL", game.Screen);

        // three feverfew (20 each) are more than 50 gold
        Presses(game, "Right", "Right", "Right", "CONFIRM_BUTTON");
        Assert.Contains("Not enough gold.", game.Screen);
        Assert.Equal(50, PlayerData.GetGold);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.MATERIAL_FEVERFEW));

        // the notice closed, two are within the purse
        Presses(game, "CONFIRM_BUTTON", "Left", "CONFIRM_BUTTON");
        Assert.DoesNotContain("Not enough gold.", game.Screen);
        Assert.Equal(10, PlayerData.GetGold);
        Assert.Equal(2, PlayerData.GetTotalItem(ItemID.MATERIAL_FEVERFEW));
    }

    [Fact]
    public void The_blacksmith_upgrades_the_sickle_and_the_cauldron_through_its_event_with_gathered_wood_and_stone_then_refuses_the_axe()
    {
        using var game = GatheredAtTheCounter(Blacksmith, Cauldron, "CONFIRM_BUTTON", "CANCEL_BUTTON");
        Assert.Equal((500, 20, 20), (PlayerData.GetGold, PlayerData.GetWood, PlayerData.GetStone));

        // the sickle (first on the list): 100 gold, 10 wood, 10 stone; the feature shown, then closed; the next level waits for the blacksmith's own
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Contains("UI/UI_FEATURE_UNLOCK_TOOL_SICKLE_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Equal(1, ChemistUpgradeManager.GET_SICKLE_LEVEL);
        Assert.Equal(0, ChemistUpgradeManager.GET_AXE_LEVEL);
        // the sickle cost 100 gold, 10 wood and 10 stone: 500 - 100 = 400, 20 - 10 = 10.
        Assert.Equal((400, 10, 10), (PlayerData.GetGold, PlayerData.GetWood, PlayerData.GetStone));
        Assert.Contains("Upgrade/TOOL_SICKLE_02_NAME", game.Screen);
        Assert.Contains("UI/UI_BLACKSMITH_UPGRADE_REQUIRE", game.Screen);
        Assert.DoesNotContain("Upgrade/TOOL_SICKLE_01_NAME", game.Screen);

        // the cauldron (last: sickle, axe, hammer, health, cauldron): its event plays and the list comes back
        Presses(game, "Down", "Down", "Down", "Down");
        game.Press("CONFIRM_BUTTON", 6f);
        Assert.Equal(2, ChemistUpgradeManager.GET_CAULDRON_LEVEL);
        // the cauldron cost 100 gold, 10 wood and 10 stone too: 400 - 100 = 300, 10 - 10 = 0.
        Assert.Equal((300, 0, 0), (PlayerData.GetGold, PlayerData.GetWood, PlayerData.GetStone));
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.Contains("Upgrade/CAULDRON_02_NAME", game.Screen);

        // the axe (second) is refused for the materials, nothing spent
        Presses(game, "Up", "Up", "Up");
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("Not enough materials.", game.Screen);
        Assert.Equal(300, PlayerData.GetGold);
        Assert.Equal(0, ChemistUpgradeManager.GET_AXE_LEVEL);
    }

    [Fact]
    public void The_carpenter_upgrades_the_clinic_through_its_event_with_gathered_wood_and_stone_rises_a_level_and_refuses_the_next_for_the_materials()
    {
        using var game = GatheredAtTheCounter(Carpenter, ClinicDoor);
        Assert.Contains("Upgrade/POTION_HOUSE_01_NAME", game.Screen);
        Assert.Contains("Upgrade/CLINIC_01_NAME", game.Screen);
        Assert.Equal(0, ChemistUpgradeManager.GET_CARPENTER_LEVEL);

        // the clinic (second on the list): its event plays, the level rises, the list comes back
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 6f);
        Assert.Equal(2, ChemistUpgradeManager.GET_CLINIC_LEVEL);
        Assert.True(ChemistUpgradeManager.GET_UPGRADE_STATE(UpgradeID.CLINIC_01));
        // the clinic cost 100 gold, 10 wood and 10 stone: 500 - 100 = 400, 20 - 10 = 10.
        Assert.Equal((400, 10, 10), (PlayerData.GetGold, PlayerData.GetWood, PlayerData.GetStone));
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        // after its event the player stands back at the carpenter's counter.
        Assert.Equal(new UnityEngine.Vector2(Carpenter, 4235), (UnityEngine.Vector2)PlayerCharacter.Instance.transform.position);
        Assert.Contains("Upgrade/CLINIC_02_NAME", game.Screen);
        Assert.DoesNotContain("Upgrade/CLINIC_01_NAME", game.Screen);

        // the event raised the carpenter's level, so the clinic's next upgrade is offered; it costs 25 wood and 25 stone: refused, nothing spent
        Assert.Equal(1, ChemistUpgradeManager.GET_CARPENTER_LEVEL);
        // 25 wood and 25 stone against 10 of each in the bag.
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("Not enough materials.", game.Screen);
        Assert.Equal(400, PlayerData.GetGold);
        Assert.Equal(2, ChemistUpgradeManager.GET_CLINIC_LEVEL);
    }

    [Fact]
    public void The_town_hall_opens_its_upgrade_list_and_gives_the_control_back()
    {
        using var game = AtTheCounter(TownHall);
        Assert.Contains("UI/UI_LEGEND_UPGRADE", game.Screen);
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);

        game.Press("CANCEL_BUTTON", 1f);
        Assert.DoesNotContain("UI/UI_LEGEND_UPGRADE", game.Screen);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_moon_brooch_counter_trades_five_moon_cloves_for_a_brooch_and_refuses_fewer()
    {
        // six cloves against a target of five, so one is left after the trade.
        using var game = AtTheCounter(MoonBrooch, () => PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemID.GIFT_MOON_CLOVE, 6)));
        Assert.Contains("[currentTxt] 6", game.Screen);
        Assert.Contains("[targetTxt] 5", game.Screen);

        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.GIFT_MOON_CLOVE));
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.GIFT_MOON_BROOCH));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);

        // with one clove left the trade is refused and the counter stays open
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[currentTxt] 1", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.GIFT_MOON_CLOVE));
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.GIFT_MOON_BROOCH));
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void A_bath_at_the_bathhouse_plays_its_event_passes_two_hours_and_restores_half_the_stamina()
    {
        // kept from setup so that the asserts read the same status object whose stamina was
        // drained.
        var status = (CharacterStatus)null;
        using var game = AtTheCounter(Bathhouse, () =>
        {
            status = PlayerCharacter.Instance.characterStatus;
            // stamina drained to zero so the restored amount is exactly half the maximum (100 max
            // gives 50).
            status.CalculateStatus(0, -status.maxStamina, 0);
        });
        Assert.Contains("Take a bath?", game.Screen);
        int hour = TimeManager.GET_TIME_IN_HOUR;

        game.Press("CONFIRM_BUTTON", 4f);
        Assert.False(ChemistEventManager.ON_EVENT);
        Assert.Equal(hour + 2, TimeManager.GET_TIME_IN_HOUR);
        Assert.Equal(UnityEngine.Mathf.RoundToInt(status.maxStamina * 0.5f), status.curStamina);
        Assert.DoesNotContain("Take a bath?", game.Screen);
        Assert.Equal(new UnityEngine.Vector2(Bathhouse, 4235), (UnityEngine.Vector2)PlayerCharacter.Instance.transform.position);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void At_the_fish_shop_a_rod_and_worms_are_bought_within_the_purse_and_the_fishing_spot_takes_them()
    {
        // 500 - 390 leaves 110 gold.
        using var game = AtTheCounter(FishShop, () => PlayerData.SpendGold(390));

        // a rod (100) and three worms (5 each) are more than 110 gold; one worm less is bought
        Presses(game, "Right", "Down", "Right", "Right", "Right", "CONFIRM_BUTTON");
        Assert.Contains("Not enough gold.", game.Screen);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.KEY_ITEM_BASIC_FISHING_ROD));
        // with one worm fewer the bill is 100 + 10 = 110, the whole purse.
        Presses(game, "CONFIRM_BUTTON", "Left", "CONFIRM_BUTTON");
        Assert.Equal(0, PlayerData.GetGold);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.KEY_ITEM_BASIC_FISHING_ROD));
        Assert.Equal(2, PlayerData.GetTotalItem(ItemID.KEY_ITEM_WORM));
        game.Press("CANCEL_BUTTON", 1f);

        // up to the lane, along it to the spot's column, up to the spot
        game.WalkTo(FishShop, 4290);
        // the fishing spot is above the lane at x -9600, north of it at y 4345.
        game.WalkTo(-9600, 4290);
        game.WalkTo(-9600, 4345);
        Assert.Contains("FISHING", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 1f);
        // the screen is the failure message, so a miss shows what was on it.
        Assert.True(game.WaitFor("TUTORIAL_FISHING_MINI"), game.Screen);
    }
}

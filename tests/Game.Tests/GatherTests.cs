using System.Linq;
using UnityEngine;
using Xunit;

public class GatherTests
{
    /// <summary>
    /// Null once the cut basil is gone from the scene, which the regrowth test asserts. Throws if
    /// more than one basil exists.
    /// </summary>
    static ResourcesObject Basil => Object.FindObjectsOfType<ResourcesObject>().SingleOrDefault(r => r.RESOURCES_ID == ResourcesEnum.ResourcesID.PLANT_BASIL);

    static int BasilInBag => PlayerData.GetInventoryData.Where(x => x.itemID == ItemEnum.ItemID.MATERIAL_BASIL).Sum(x => x.itemQty);

    /// <summary>
    /// Exact float match, so the object must sit exactly on these coordinates.
    /// </summary>
    static ResourcesObject At(float x, float y) => Object.FindObjectsOfType<ResourcesObject>().Single(r => r.transform.position.x == x && r.transform.position.y == y);

    /// <summary>R1 pressed until the tool is in hand (the tools go round: axe, hammer, sickle).</summary>
    static void Tool(GameRun game, GlobalEnum.WeaponTypeEnum tool)
    {
        // At most three presses, one full round of the tools; stops as soon as the wanted one is
        // in hand.
        for (int i = 0; i < 3 && PlayerCharacter.Instance.WeaponType != tool; i++) game.Press("R1_BUTTON", 0.2f);
    }

    /// <summary>Down between the two trees (x 2850), along below them to the tree's column, turned up to it.</summary>
    static ResourcesObject UnderTheTree(GameRun game, float x)
    {
        game.WalkTo(2850, 2815);
        game.WalkTo(x, 2815);
        // A short press only turns the player to face the tree above.
        game.Press("Up", 0.05f);
        return At(x, 2850);
    }

    /// <summary>A day's gathering from where the plains' portal leaves the player (README, Start): the basil cut with the
    /// sickle and the blob slain, the rock broken with the hammer from its right, the two trees felled with the axe from
    /// below; 2 basil, 2 sticky jelly, 20 stone and 20 wood picked up.</summary>
    internal static void GatherTheDay(GameRun game)
    {
        Tool(game, GlobalEnum.WeaponTypeEnum.SICKLE);
        game.Press("PETAK", 1.5f);
        BattleTests.SlayTheBlob(game);
        Tool(game, GlobalEnum.WeaponTypeEnum.HAMMER);
        game.WalkTo(2828, 3000);
        // Stands at x 2828, to the right of the rock at x 2800, and faces it.
        game.Press("Left", 0.05f);
        BattleTests.Attack(game, () => At(2800, 3000).IsDied);
        Tool(game, GlobalEnum.WeaponTypeEnum.AXE);
        foreach (var x in new[] { 2900f, 2800f })
        {
            var tree = UnderTheTree(game, x);
            BattleTests.Attack(game, () => tree.IsDied);
        }
        // Gives the last drops time to reach the bag before the caller counts them.
        game.Wait(3f);
    }

    [Fact]
    public void In_the_field_the_sickle_cuts_the_basil_which_goes_into_the_bag_and_onto_the_map()
    {
        using var game = new GameRun();
        BattleTests.GoToTheField(game);
        // The basil's map state is false before the cut and true after it.
        Assert.False(WorldMapManager.GET_MAP_RESOURCE_STATE_BY_ID(MapResourceEnum.MapResourceID.PLANT_BASIL_0));

        game.Press("PETAK", 3f);

        Assert.True(Basil.IsDied);
        Assert.Equal(2, BasilInBag);
        Assert.True(WorldMapManager.GET_MAP_RESOURCE_STATE_BY_ID(MapResourceEnum.MapResourceID.PLANT_BASIL_0));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Cut_basil_is_gone_for_the_day_and_grows_back_the_next_day_after_sleeping_or_passing_out_in_the_plains(bool passOut)
    {
        using var game = new GameRun();
        BattleTests.GoToTheField(game);
        game.Press("PETAK", 3f);

        TravelTests.BackToTown(game);
        TravelTests.ToThePlains(game);
        Assert.Null(Basil);

        if (passOut)
        {
            // The passing-out path sets the clock and waits for the navigation tutorial of the new
            // day.
            TimeManager.SET_TIME(1.95f);
            Assert.True(game.WaitFor("TUTORIAL_NAVIGATION", 20f), game.Screen);
            game.Press("CONFIRM_BUTTON", 1f);
        }
        else
        {
            TravelTests.BackToTown(game);
            TravelTests.Sleep(game);
        }
        // Both paths must land on day 2.
        Assert.Equal(2, TimeManager.GET_DAY_COUNT);

        TravelTests.ToThePlains(game);
        Assert.False(Basil.IsDied);
        game.Press("PETAK", 3f);
        // 2 from the first day plus 2 from the regrown plant makes 4.
        Assert.Equal(4, BasilInBag);
    }

    [Fact]
    public void The_sickle_does_nothing_to_a_tree_in_the_plains_and_the_axe_fells_it_into_wood()
    {
        using var game = new GameRun();
        BattleTests.GoToTheField(game);
        BattleTests.SlayTheBlob(game);
        var tree = UnderTheTree(game, 2900);

        // Two sickle swings leave the tool unchanged and the tree's health at 20.
        game.Press("PETAK", 1f);
        game.Press("PETAK", 1f);
        Assert.Equal(GlobalEnum.WeaponTypeEnum.SICKLE, PlayerCharacter.Instance.WeaponType);
        Assert.Equal(20, tree.GetStatus.Health);

        Tool(game, GlobalEnum.WeaponTypeEnum.AXE);
        BattleTests.Attack(game, () => tree.IsDied);
        game.Wait(3f);
        // A felled tree gives 10 wood, which the HUD shows as well.
        Assert.Equal(10, PlayerData.GetWood);
        Assert.Contains("[numberText] 10", game.Screen);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class GatherTests
{
    static ResourcesObject Basil => Object.FindObjectsOfType<ResourcesObject>().SingleOrDefault(r => r.RESOURCES_ID == ResourcesEnum.ResourcesID.PLANT_BASIL);

    static int BasilInBag => PlayerData.GetInventoryData.Where(x => x.itemID == ItemEnum.ItemID.MATERIAL_BASIL).Sum(x => x.itemQty);

    [Fact]
    public void In_the_field_the_sickle_cuts_the_basil_which_goes_into_the_bag_and_onto_the_map()
    {
        using var game = new GameRun();
        BattleTests.GoToTheField(game);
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
            TimeManager.SET_TIME(1.95f);
            Assert.True(game.WaitFor("TUTORIAL_NAVIGATION", 20f), game.Screen);
            game.Press("CONFIRM_BUTTON", 1f);
        }
        else
        {
            TravelTests.BackToTown(game);
            TravelTests.Sleep(game);
        }
        Assert.Equal(2, TimeManager.GET_DAY_COUNT);

        TravelTests.ToThePlains(game);
        Assert.False(Basil.IsDied);
        game.Press("PETAK", 3f);
        Assert.Equal(4, BasilInBag);
    }
}

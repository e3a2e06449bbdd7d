using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class GatherTests
{
    static ResourcesObject Basil => Object.FindObjectsOfType<ResourcesObject>().SingleOrDefault(r => r.RESOURCES_ID == ResourcesEnum.ResourcesID.PLANT_BASIL);

    static int BasilInBag => PlayerData.GetInventoryData.Where(x => x.itemID == ItemEnum.ItemID.MATERIAL_BASIL).Sum(x => x.itemQty);

    static void Travel(GameRun game, GlobalEnum.MapRegion region)
    {
        RegionDataManager.SET_NEW_REGION(region);
        game.Wait(1.5f);
    }

    /// <summary>Sleeps, closes the morning's tutorial, then walks from the bed to the portal and into the plains.</summary>
    static void NextDayInTheField(GameRun game)
    {
        UIManager.SLEEP_UI.Call();
        game.Wait(0.2f);
        game.Press("CONFIRM_BUTTON", 4f);
        Assert.True(game.WaitFor("TUTORIAL_NAVIGATION", 1f), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        var player = PlayerCharacter.Instance.transform;
        HostInput.Hold("Right");
        for (int i = 0; i < 80 && player.position.x < -9700; i++) game.Wait(0.25f);
        HostInput.Release("Right");
        HostInput.Hold("Down");
        for (int i = 0; i < 60 && RegionDataManager.SelectedMapRegion != GlobalEnum.MapRegion.PLAINS; i++) game.Wait(0.25f);
        HostInput.Release("Down");
        game.Wait(1.2f);
    }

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

    [Fact]
    public void Cut_basil_is_gone_for_the_day_and_grows_back_the_next_day()
    {
        using var game = new GameRun();
        BattleTests.GoToTheField(game);
        game.Press("PETAK", 3f);

        Travel(game, GlobalEnum.MapRegion.CITY);
        Travel(game, GlobalEnum.MapRegion.PLAINS);
        Assert.Null(Basil);

        Travel(game, GlobalEnum.MapRegion.CITY);
        NextDayInTheField(game);
        Assert.False(Basil.IsDied);
        game.Press("PETAK", 3f);
        Assert.Equal(4, BasilInBag);
    }
}

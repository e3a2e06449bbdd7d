/*
 * Drives a running game and checks that state it saved comes back after a restart or a reload.
 * SavedJson passes a slot's save file through SaveSystemManager.Rot39, so two saves can be
 * compared as plain text. The checks read manager statics and the text of game.Screen, and use the
 * TravelTests and MenusTests helpers for moving between regions, sleeping and restarting.
 */
using System.IO;
using ChemistEventEnum;
using UnityEngine;
using Xunit;

public class SavingTests
{
    /// <summary>
    /// The slot number is part of the file name, so slot 1 reads GameSave1.rjson.
    /// </summary>
    static string SavedJson(GameRun game, int slot)
        => SaveSystemManager.Rot39(File.ReadAllText(Path.Combine(game.Save, "GameSave" + slot + ".rjson")));

    /// <summary>Along the south lane to the way down, and into the plains, where the basil grows.</summary>
    static void WalkToTheBasil(GameRun game)
    {
        // Both moves keep the same x and go south, and the wait lets the region change finish
        // before the region is checked.
        game.WalkTo(-9700, 4290);
        game.WalkTo(-9700, 4000);
        game.Wait(1.2f);
        Assert.Equal(GlobalEnum.MapRegion.PLAINS, RegionDataManager.SelectedMapRegion);
    }

    [Fact]
    public void A_game_saved_by_sleeping_continues_from_its_slot_after_a_restart_with_its_day_gold_bag_and_field()
    {
        using var game = new GameRun();
        Assert.True(game.WaitFor("Play"), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 2f);
        game.Press("Up");
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 16f);
        WalkToTheBasil(game);
        // One PETAK press here gives two basil, and the same press after loading brings the total
        // to four.
        game.Press("PETAK", 3f);
        // Starting gold is 500, so adding 77 gives the 577 expected on the slot card and after
        // loading.
        PlayerData.AddGold(77, false);
        TravelTests.BackToTown(game);
        TravelTests.Sleep(game);
        Assert.Equal(2, TimeManager.GET_DAY_COUNT);

        MenusTests.Restart(game);
        Assert.True(game.WaitFor("Play"), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[characterName] Logan", game.Screen);
        Assert.Contains("[goldTxt] 577", game.Screen);
        Assert.Contains("[playtimeTxt] 00:00:", game.Screen);
        // Playtime must be under an hour but not zero, which shows that the time played before
        // sleeping was kept.
        Assert.DoesNotContain("[playtimeTxt] 00:00:00", game.Screen);
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 4f);

        // The game is saved in slot 2 and slot 1 stays empty.
        Assert.Equal(2, PlayerPrefs.GetInt(SaveSystemManager.SLOT));
        Assert.True(SaveSystemManager.LOAD(1).Result.isEmptyData);
        Assert.Equal(577, PlayerData.GetGold);
        Assert.Equal(2, PlayerData.GetTotalItem(ItemEnum.ItemID.MATERIAL_BASIL));
        Assert.Equal(2, TimeManager.GET_DAY_COUNT);
        Assert.Equal(EventState.COMPLETED, ChemistEventManager.GET_EVENT_STATE(ChemistEventID.EVENT_NEUTRAL_OPENING_TRAININTERIOR));
        game.Press("CONFIRM_BUTTON", 1f);
        TravelTests.ToThePlains(game);
        Assert.Equal(GlobalEnum.MapRegion.PLAINS, RegionDataManager.SelectedMapRegion);
        game.Press("PETAK", 3f);
        Assert.Equal(4, PlayerData.GetTotalItem(ItemEnum.ItemID.MATERIAL_BASIL));
    }

    [Fact]
    public void Every_manager_loads_back_the_state_that_it_saved()
    {
        using var game = new GameRun();
        game.NewGame();
        PlayerData.AddGold(123, false);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.MATERIAL_BASIL, 4), false);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.FOOD_APPLE, 2), false);
        NPCManager.SET_FP_LEVEL(NPCEnum.NpcID.RUE, 3);
        ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CAULDRON_00, true);
        TutorialManager.SET_TUTORIAL_STATE(TutorialEnum.TutorialID.QUEST, TutorialEnum.TutorialState.PLAYED);
        WorldMapManager.DISCOVER_MAP_RESOURCE(MapResourceEnum.MapResourceID.PLANT_BASIL_0);
        SaveSystemManager.SAVE();
        string saved = SavedJson(game, 1);
        Assert.DoesNotContain("\"itemIconName\": \"CURRENCY_STONE_PIECE_A\"", saved);

        // Resetting must move the gold away from 123 plus the starting 500, or the round trip
        // below could pass without loading anything.
        World.GAME.RESET_MANAGER();
        Assert.NotEqual(123 + 500, PlayerData.GetGold);
        SaveSystemManager.PlayFromLoadData(SaveSystemManager.LOAD(1).Result);
        // A second save after loading must write the same text, so any state that a manager loads
        // differently from how it saved shows up as a mismatch.
        SaveSystemManager.SAVE();

        Assert.Equal(saved, SavedJson(game, 1));
    }

    [Theory]
    [InlineData("CONFIRM_BUTTON", true)]
    [InlineData("CANCEL_BUTTON", false)]
    public void A_slot_is_emptied_only_when_its_deletion_is_confirmed(string answer, bool emptied)
    {
        using var game = new GameRun();
        Assert.True(game.WaitFor("Play"), game.Screen);
        SaveSystemManager.SAVE();
        MenusTests.Restart(game);
        Assert.True(game.WaitFor("Play"), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.DoesNotContain("Delete this save?", game.Screen);
        // On a filled slot, this button opens the delete prompt.
        game.Press("ACTION_1_BUTTON");
        Assert.Contains("Delete this save?", game.Screen);

        game.Press(answer);

        Assert.Equal(emptied, SaveSystemManager.LOAD(1).Result.isEmptyData);
        // Split returns one more piece than there are matches, so three New Game labels mean the
        // saved slot now reads as empty as well.
        Assert.Equal(emptied ? 3 : 2, game.Screen.Split("New Game").Length - 1);
        Assert.Equal(!emptied, game.Screen.Contains("[goldTxt]"));
    }
}

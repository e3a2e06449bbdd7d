/*
 * Checks fishing. One test plays a cast, a bite and the reel-in with button presses; the others
 * call the fish data directly and check the catch record, the best weight, the rod's experience
 * and a chest's reward. Until is the shared polling helper, also used by the dog tests.
 */
using System;
using System.Globalization;
using System.Linq;
using InControl;
using MiniGameEnum;
using ItemEnum;
using Xunit;

public class FishingTests
{
    /// <summary>Runs until the condition holds (or the time is up); true when it holds.</summary>
    public static bool Until(GameRun game, Func<bool> condition, float seconds = 10f)
    {
        // Polls in 0.1-second steps and reads the condition once more after the loop: with seconds
        // 0 it is read once, and a change on the last step still counts.
        for (float t = 0; t < seconds && !condition(); t += 0.1f) game.Wait(0.1f);
        return condition();
    }

    static void Give(ItemID id, int qty) => PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(id, qty));

    [Fact]
    public void At_the_spot_the_player_casts_a_fish_bites_is_reeled_in_and_recorded()
    {
        using var game = new GameRun();
        game.NewGame();
        game.Hold("Right", 1.5f);
        var interactions = PlayerCharacter.Instance.characterInteractible;
        Assert.DoesNotContain("FISHING", interactions.GetInteractStringList);
        Give(ItemID.KEY_ITEM_WORM, 3);
        // Worms alone don't offer fishing; FISHING appears only once the rod is in the bag as
        // well.
        Assert.DoesNotContain("FISHING", interactions.GetInteractStringList);
        Give(ItemID.KEY_ITEM_BASIC_FISHING_ROD, 1);
        Assert.Contains("FISHING", interactions.GetInteractStringList);

        game.Press("CONFIRM_BUTTON", 1f);
        Assert.True(game.WaitFor("TUTORIAL_FISHING_MINI"), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.FISHING, ControllerManager.CURRENT_ACTIVE_CONTROL);
        game.Press("CONFIRM_BUTTON");
        Assert.True(Until(game, () => FishingController.Instance.STATE == FishingState.STRUGGLE));
        // Confirm stays held through the struggle until the weight text shows, and is then let go.
        HostInput.Hold("CONFIRM_BUTTON");
        Assert.True(game.WaitFor("[weightTxt]", 10f), game.Screen);
        HostInput.Release("CONFIRM_BUTTON");
        game.Wait(1f);

        var record = FishingManager.GetFishRecord(FishID.FISH_ANCHOVY);
        Assert.Equal(1, record.TOTAL);
        Assert.Contains("[weightTxt] " + record.BEST_LBS.ToString("0.00"), game.Screen);
        Assert.Contains("FISH_ANCHOVY", game.Screen);
        // One of three worms was used as bait: 3 - 1 = 2.
        Assert.Equal(2, PlayerData.GetTotalItem(ItemID.KEY_ITEM_WORM));
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void A_record_counts_every_catch_keeps_the_best_weight_and_the_rod_exp_stops_at_its_target()
    {
        using var game = new GameRun();
        game.WaitFor("Play");
        Give(ItemID.KEY_ITEM_BASIC_FISHING_ROD, 1);
        var fish = FishingManager.GetFishData(FishID.FISH_ANCHOVY);
        float best = 0;
        for (int i = 0; i < 12; i++)
        {
            var caught = fish.GetFish();
            // IS_BEST is true exactly when this weight beats every earlier one; the first catch is
            // compared against 0.
            Assert.Equal(caught.LBS > best, caught.IS_BEST);
            best = Math.Max(best, caught.LBS);
            Assert.Equal(best, caught.LBS_BEST);
        }
        var record = FishingManager.GetFishRecord(FishID.FISH_ANCHOVY);
        Assert.Equal(12, record.TOTAL);
        Assert.Equal(best, record.BEST_LBS);
        // Twelve catches reach the basic rod's experience target, and the experience stays at it.
        Assert.Equal(FishingManager.GetFishExpTargetDict(ItemID.KEY_ITEM_BASIC_FISHING_ROD), FishingManager.GetFishExp(ItemID.KEY_ITEM_BASIC_FISHING_ROD));
    }

    [Fact]
    public void A_chest_caught_puts_its_item_in_the_inventory()
    {
        using var game = new GameRun();
        game.WaitFor("Play");
        var chest = FishingManager.GetFishData(FishID.FISH_SMALL_CHEST);
        // The chest result goes straight to the got-fish screen without a cast; confirm collects
        // its item.
        UIManager.GOT_FISH_UI.Call(chest.GetFish());
        game.Wait(1f);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_GRILLED_FISH));
        Assert.Equal(1, FishingManager.GetFishRecord(FishID.FISH_SMALL_CHEST).TOTAL);
    }
}

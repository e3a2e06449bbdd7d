/*
 * Plays a new game's first steps while no one is signed in to the platform, and checks that the
 * new-game, coin and fish-type achievement groups stay at zero and that the unlock event never
 * fires.
 */
using AchievementEnum;
using ItemEnum;
using MiniGameEnum;
using Xunit;

public class AchievementTests
{
    [Fact]
    public void With_no_one_signed_in_to_the_platform_a_new_game_gold_and_a_new_fish_count_nothing_and_unlock_nothing()
    {
        using var game = new GameRun();
        int unlocked = 0;
        // The handler is kept in a variable so that the finally block can remove that same
        // delegate. Left on the static event, it would go on counting unlocks in later tests.
        System.Action<ACHIEVEMENT_ID> onUnlock = _ => unlocked++;
        AchievementManager.OnUnlock += onUnlock;
        try
        {
            game.NewGame();
            PlayerData.AddGold(40, false);
            PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemID.KEY_ITEM_BASIC_FISHING_ROD, 1));
            FishingManager.GetFishData(FishID.FISH_ANCHOVY).GetFish();

            Assert.Equal(1, FishingManager.GetFishRecord(FishID.FISH_ANCHOVY).TOTAL);
            Assert.False(GogGalaxyManager.Instance.IsSignedIn(false));
            foreach (var group in new[] { ACHIEVEMENT_GROUP.NEW_GAME, ACHIEVEMENT_GROUP.COLLECT_COINS, ACHIEVEMENT_GROUP.COLLECT_FISH_TYPE })
                Assert.Equal(0, PlayerData.GetAchievement(group));
            Assert.Equal(0, unlocked);
        }
        finally { AchievementManager.OnUnlock -= onUnlock; }
    }
}

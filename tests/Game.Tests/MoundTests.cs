/*
 * Checks that a friendly dog digs up the town's mound only when the player has enough dog
 * friendship points. Each test starts a new game, sets the points and walks the player toward the
 * mound with WalkToTheMound. It then checks three things: whether the mound object is still
 * active, how much basil the bag holds, and how many mound positions GetPositionByRegion still
 * reports. Mound and BasilInBag are read again on each use, so they show the state after the walk.
 */
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class MoundTests
{
    static MoundObject Mound => MoundManager.Instance.moundObjectList[0];

    /// <summary>
    /// Sums every inventory entry with the basil ID, so several stacks of basil count together.
    /// </summary>
    static int BasilInBag => PlayerData.GetInventoryData.Where(x => x.itemID == ItemEnum.ItemID.MATERIAL_BASIL).Sum(x => x.itemQty);

    /// <summary>From the new game's start, walks right until the town's mound is in the dog's finding range, then lets time pass.</summary>
    static void WalkToTheMound(GameRun game)
    {
        var player = PlayerCharacter.Instance;
        HostInput.Hold("Right");
        // The loop holds Right for at most 40 waits of 0.05 s, which is 2 s in all. It stops early
        // once the player is within 40 units of the mound, so a shorter walk does not overshoot.
        for (int i = 0; i < 40 && Vector2.Distance(player.POSITION, Mound.transform.position) > 40f; i++) game.Wait(0.05f);
        HostInput.Release("Right");
        game.Wait(10f);
    }

    [Fact]
    public void A_friendly_dog_finds_the_mound_near_the_player_and_digs_up_its_loot_which_goes_into_the_bag()
    {
        using var game = new GameRun();
        game.NewGame();
        Assert.True(Mound.gameObject.activeSelf);
        // Together with the next test this marks the boundary: exactly POINT_FP_1 points lead to
        // digging, and one point fewer does not.
        PlayerData.ADD_DOGIE_FP_POINT(PlayerData.DOGIE_SETTING.POINT_FP_1);

        WalkToTheMound(game);

        Assert.False(Mound.gameObject.activeSelf);
        Assert.Equal(1, BasilInBag);
        Assert.Empty(MoundManager.Instance.GetPositionByRegion());
    }

    [Fact]
    public void A_dog_not_yet_friends_with_the_player_leaves_the_mound_alone()
    {
        using var game = new GameRun();
        game.NewGame();
        PlayerData.ADD_DOGIE_FP_POINT(PlayerData.DOGIE_SETTING.POINT_FP_1 - 1);

        WalkToTheMound(game);

        Assert.True(Mound.gameObject.activeSelf);
        Assert.False(DogieManager.Instance.isDigging);
        Assert.Equal(0, BasilInBag);
        Assert.Single(MoundManager.Instance.GetPositionByRegion());
    }
}

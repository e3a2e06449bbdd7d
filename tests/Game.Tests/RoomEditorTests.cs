using System.Linq;
using ItemEnum;
using UnityEngine;
using Xunit;

public class RoomEditorTests
{
    const ItemID Chair = ItemID.FURNITURE_CHAIR_BASIC_01;

    /// <summary>Chairs bought at the carpenter's as a user comes to them: a day's gathering, the clinic opened and its first
    /// upgrade bought (its event raises the carpenter's level, so the carpenter's list, opened again, holds the chair, third);
    /// then walked up to the room editor's spot (east lane, north lane, up) and pressed: the editor open on the chairs, the
    /// first one picked up.</summary>
    static GameRun PickChair(int chairs)
    {
        var game = ShopsTests.GatheredAtTheCounter(ShopsTests.Carpenter, ShopsTests.ClinicDoor);
        // Down to the clinic's first upgrade; its event takes about 6 s and raises the carpenter's
        // level.
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 6f);
        game.Press("CANCEL_BUTTON", 1f);
        // The list is opened again so it is rebuilt with the chair, which lies two rows down.
        game.Press("CONFIRM_BUTTON", 1.5f);
        game.Press("Down");
        game.Press("Down");
        for (int i = 0; i < chairs; i++) game.Press("CONFIRM_BUTTON", 1f);
        // For 2 chairs: 500 - 100 for the upgrade - 2 * 100 = 200 gold, and 2 chairs in the bag.
        Assert.Equal((500 - 100 - 100 * chairs, chairs), (PlayerData.GetGold, PlayerData.GetTotalItem(Chair)));
        game.Press("CANCEL_BUTTON", 1f);
        game.WalkTo(ShopsTests.Carpenter, 4290); game.WalkTo(-8950, 4290); game.WalkTo(-8950, 4650); game.WalkTo(-9440, 4650); game.WalkTo(-9440, 4715);
        Assert.Contains("DECORATE", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON");
        Assert.True(game.WaitFor("UI_LEGEND_SELECT", 10f));
        // The editor is given time to settle before its first selection.
        game.Wait(1.5f);
        game.Press("CONFIRM_BUTTON");
        game.Press("Down");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("[objectNameTxt] Furniture/" + Chair + "_NAME", game.Screen);
        game.Press("CONFIRM_BUTTON");
        Assert.Equal(ControllerEnum.ControlType.ROOM_EDITOR, ControllerManager.CURRENT_ACTIVE_CONTROL);
        return game;
    }

    [Fact]
    public void Chairs_bought_at_the_carpenters_are_placed_in_the_house_not_on_one_cell_moved_and_kept_after_a_save()
    {
        using var game = PickChair(2);

        // the first put down; the second not on its cell, then one cell right
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        Assert.Single(RoomEditor.Instance.storedRoomObjectList);
        Assert.Equal(1, PlayerData.GetTotalItem(Chair));
        game.Press("Right");
        game.Press("CONFIRM_BUTTON");
        Assert.Equal(2, RoomEditor.Instance.storedRoomObjectList.Count);
        Assert.Equal(0, PlayerData.GetTotalItem(Chair));

        // moved: the edit mode's cursor finds the second chair, which is picked up, carried one cell down and put down
        game.Press("ACTION_1_BUTTON");
        game.Press("CONFIRM_BUTTON");
        game.Press("Down");
        game.Press("CONFIRM_BUTTON");
        game.Press("CANCEL_BUTTON");
        game.Press("CANCEL_BUTTON");
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);

        // a night slept in the bed saves the day; the game started again and the slot continued
        TravelTests.Sleep(game);
        MenusTests.Restart(game);
        Assert.True(game.WaitFor("Play"), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 4f);
        Assert.Equal(2, TimeManager.GET_DAY_COUNT);
        // The first chair stays at (6, 5); the second, put one cell right at (7, 5) and moved one
        // cell down, ends at (7, 6).
        Assert.Equal(new[] { (Chair.ToString(), new Vector2Int(6, 5)), (Chair.ToString(), new Vector2Int(7, 6)) },
            RoomEditor.Instance.storedRoomObjectList.Select(c => (c.roomObjectStr, c.position)).OrderBy(c => c.position.x));
        // After loading, every stored entry has its scene object built again, not just its name
        // and cell.
        Assert.All(RoomEditor.Instance.storedRoomObjectList, c => Assert.NotNull(c.roomObject));
        // Placed chairs stay out of the bag after loading as well.
        Assert.Equal(0, PlayerData.GetTotalItem(Chair));
    }
}

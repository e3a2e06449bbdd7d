using ItemEnum;
using UnityEngine;
using Xunit;

public class RoomEditorTests
{
    const ItemID Chair = ItemID.FURNITURE_CHAIR_BASIC_01;

    /// <summary>A new game with chairs in the bag, walked up to the room editor's spot (east lane, north lane, up)
    /// and pressed: the editor open on the chairs, the first one picked up.</summary>
    static void PickChair(GameRun game, int chairs)
    {
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(Chair, chairs));
        game.WalkTo(-9700, 4290); game.WalkTo(-8950, 4290); game.WalkTo(-8950, 4650); game.WalkTo(-9440, 4650); game.WalkTo(-9440, 4715);
        Assert.Contains("DECORATE", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON");
        Assert.True(game.WaitFor("UI_LEGEND_SELECT", 10f));
        game.Wait(1.5f);
        game.Press("CONFIRM_BUTTON");
        game.Press("Down");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("[objectNameTxt] Furniture/" + Chair + "_NAME", game.Screen);
        game.Press("CONFIRM_BUTTON");
        Assert.Equal(ControllerEnum.ControlType.ROOM_EDITOR, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void A_chair_placed_in_the_house_and_moved_leaves_the_bag_and_comes_back_from_the_save()
    {
        using var game = new GameRun();
        PickChair(game, 1);
        game.Press("Right");
        game.Press("CONFIRM_BUTTON");
        Assert.Equal(0, PlayerData.GetTotalItem(Chair));

        // moved: the edit mode's cursor finds the chair, which is picked up, carried one cell down and put down
        game.Press("ACTION_1_BUTTON");
        game.Press("CONFIRM_BUTTON");
        game.Press("Down");
        game.Press("CONFIRM_BUTTON");
        game.Press("CANCEL_BUTTON");
        game.Press("CANCEL_BUTTON");
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.Equal(0, PlayerData.GetTotalItem(Chair));

        SaveSystemManager.SAVE();
        World.GAME.RESET_MANAGER();
        Assert.Empty(RoomEditor.Instance.storedRoomObjectList);
        SaveSystemManager.PlayFromLoadData(SaveSystemManager.LOAD(1).Result);
        var chair = Assert.Single(RoomEditor.Instance.storedRoomObjectList);
        Assert.Equal((Chair.ToString(), new Vector2Int(7, 6)), (chair.roomObjectStr, chair.position));
        Assert.NotNull(chair.roomObject);
    }

    [Fact]
    public void A_chair_is_not_placed_on_a_cell_that_another_holds()
    {
        using var game = new GameRun();
        PickChair(game, 2);
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        Assert.Single(RoomEditor.Instance.storedRoomObjectList);
        Assert.Equal(1, PlayerData.GetTotalItem(Chair));

        game.Press("Right");
        game.Press("CONFIRM_BUTTON");
        Assert.Equal(2, RoomEditor.Instance.storedRoomObjectList.Count);
        Assert.Equal(0, PlayerData.GetTotalItem(Chair));
    }
}

using ItemEnum;
using UnityEngine;
using Xunit;

public class RoomEditorTests
{
    const ItemID Chair = ItemID.FURNITURE_CHAIR_BASIC_01;

    /// <summary>A new game with chairs in the bag, the room editor open on the chairs, the first one picked up.</summary>
    static void PickChair(GameRun game, int chairs)
    {
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(Chair, chairs));
        UIManager.ROOM_EDITOR_UI.Call();
        game.Wait(1.5f);
        game.Press("CONFIRM_BUTTON");
        game.Press("Down");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("[objectNameTxt] Furniture/" + Chair + "_NAME", game.Screen);
        game.Press("CONFIRM_BUTTON");
        Assert.Equal(ControllerEnum.ControlType.ROOM_EDITOR, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void A_chair_placed_in_the_house_leaves_the_bag_and_comes_back_from_the_save()
    {
        using var game = new GameRun();
        PickChair(game, 1);
        game.Press("Right");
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
        Assert.Equal((Chair.ToString(), new Vector2Int(7, 5)), (chair.roomObjectStr, chair.position));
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

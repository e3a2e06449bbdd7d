/*
 * Tests the row of objects whose tops sit at y 4200 above the south lane at y 4290. From left to
 * right they are the board at -9600, the delivery box at -9520, the chest at -9440, the
 * collectible at -9360, the badge info at -9280, the album at -9200, the chair at -9120 and the
 * elevator at -9040. Each test starts a new game, moves between objects with WalkUpTo and presses
 * buttons. It then asserts on screen text, Interactions, inventory, gold and the active controller
 * type. The caller owns the GameRun that NewGameAt returns and disposes it through using.
 */
using Xunit;
using static ChemistQuestEnum.ChemistQuestID;

public class ObjectsTests
{
    /// <summary>From the start down to the south lane, along it and up to the object of the row at y 4200.</summary>
    static void WalkUpTo(GameRun game, float x)
    {
        var at = PlayerCharacter.Instance.transform.position;
        // The exact comparison skips the first move only when the player is already on the lane.
        // Coming from another object at y 4235, the player first steps down to 4290, so the
        // sideways walk stays on the lane.
        if (at.y != 4290f) game.WalkTo(at.x, 4290);
        game.WalkTo(x, 4290);
        // Stops at y 4235, below the object. The chair test shows this is also where the player
        // stands after getting up.
        game.WalkTo(x, 4235);
    }

    static GameRun NewGameAt(float x)
    {
        var game = new GameRun();
        game.NewGame();
        WalkUpTo(game, x);
        return game;
    }

    static void Give(ItemEnum.ItemID id, int count)
    {
        var item = new ItemData();
        item.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(id));
        // The quantity comes from the caller, so a test can give exactly what a request asks or
        // one less.
        item.itemQty = count;
        PlayerData.AddItem(item, false);
    }

    /// <summary>
    /// Reads only the first item of the first delivery target, so these tests assume a one-item
    /// request.
    /// </summary>
    static QuestDeliveryItem Asked(QuestData quest) => quest.questDeliveryReq.TARGET_DELIVERY[0].deliveryItemList[0];

    /// <summary>
    /// Joins the offered interactions with commas. It is an empty string when nothing can be
    /// interacted with.
    /// </summary>
    static string Interactions => string.Join(",", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);

    /// <summary>At the board: its tutorial read, the first request shown and taken.</summary>
    internal static QuestData TakeTheFirstRequest(GameRun game)
    {
        // The first press shows the board's tutorial and the next ones close it and the request.
        // The request is then looked up by ID, so it is null if it was not taken.
        game.Press("CONFIRM_BUTTON", 2f);
        Assert.Contains("Take a request from the board", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CANCEL_BUTTON", 1f);
        return QuestDataManager.GET_QUEST_BY_ID(QUEST_BOARD_DELIVERY_MATERIAL_01);
    }

    [Fact]
    public void A_request_taken_at_the_board_and_delivered_at_the_box_is_paid()
    {
        using var game = NewGameAt(-9600);
        // The board starts with 3 requests; the paid delivery later leaves 2.
        Assert.Equal(3, QuestDataManager.GET_QUEST_BOARD.Count);
        game.Press("CONFIRM_BUTTON", 2f);
        game.Press("CONFIRM_BUTTON", 1f);
        // While the board is open, input goes to the UI rather than the game.
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.Contains("[buttonTxt] Quest/QUEST_BOARD_PUBLIC_SERVICE_01", game.Screen);
        var quest = QuestDataManager.GET_QUEST_BY_ID(QUEST_BOARD_DELIVERY_MATERIAL_01);
        // The expected sentence is built from Asked(quest).count, so the check follows whatever
        // count the data sets.
        Assert.Contains("[questRequirementText] Bring " + Asked(quest).count + "x <#a27dde>Item/MATERIAL_BASIL_NAME</color> to <#008087> the delivery box</color>", game.Screen);
        Assert.Contains("[questStateTxt] UI/UI_QUEST_AVAILABLE", game.Screen);

        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(QuestEnum.QuestState.TAKEN, quest.GetQuestState);
        Assert.Contains("[questStateTxt] UI/UI_QUEST_TAKEN", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);

        Give(ItemEnum.ItemID.MATERIAL_BASIL, Asked(quest).count);
        WalkUpTo(game, -9520);
        // A taken request makes the box offer REPORT. Before that it offers nothing, as the next
        // test shows.
        Assert.Equal("REPORT", Interactions);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[questTitleTxt] Quest/QUEST_BOARD_DELIVERY_MATERIAL_01", game.Screen);
        // Waits 7 s to let the delivery and payment finish.
        game.Press("CONFIRM_BUTTON", 7f);

        // 700 gold is the starting 500, which the next test shows unchanged, plus 200 for this
        // request.
        Assert.Equal(700, PlayerData.GetGold);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.MATERIAL_BASIL));
        Assert.Null(QuestDataManager.GET_QUEST_BY_ID(QUEST_BOARD_DELIVERY_MATERIAL_01));
        Assert.Equal(2, QuestDataManager.GET_QUEST_BOARD.Count);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        // After delivery the box offers nothing, and walking down to the lane proves the player
        // moves again.
        Assert.Equal("", Interactions);
        game.WalkTo(-9520, 4290);
        Assert.Equal(4290, PlayerCharacter.Instance.transform.position.y, 2f);
    }

    [Fact]
    public void The_delivery_box_opens_only_for_a_taken_request_and_takes_no_short_delivery()
    {
        using var game = NewGameAt(-9520);
        // With no taken request the box offers nothing. Pressing Confirm keeps the game control
        // and opens no UI.
        Assert.Equal("", Interactions);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);

        WalkUpTo(game, -9600);
        var quest = TakeTheFirstRequest(game);
        // One basil short of the count the request asks for.
        Give(ItemEnum.ItemID.MATERIAL_BASIL, Asked(quest).count - 1);
        WalkUpTo(game, -9520);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 2f);

        // The short delivery is refused whole. The quest stays TAKEN, every basil stays in the bag
        // and the gold stays at 500.
        Assert.Equal(QuestEnum.QuestState.TAKEN, quest.GetQuestState);
        Assert.Equal(Asked(quest).count - 1, PlayerData.GetTotalItem(ItemEnum.ItemID.MATERIAL_BASIL));
        Assert.Equal(500, PlayerData.GetGold);
        game.Press("CANCEL_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_requests_on_the_board_are_written_again_in_a_language_chosen_later()
    {
        using var game = new GameRun();
        game.NewGame();
        // The language is set before the board is opened. The board's text is then expected in
        // German, which shows the requests are written again in the new language.
        SettingsManager.SET_LANGUAGE(1);
        WalkUpTo(game, -9600);
        game.Press("CONFIRM_BUTTON", 2f);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[questRequirementText] Bringe ", game.Screen);
        Assert.Contains("der Lieferkiste", game.Screen);
    }

    [Fact]
    public void A_chest_is_opened_and_a_collectible_picked_up_into_the_bag_once()
    {
        using var game = NewGameAt(-9440);
        Assert.Equal("OPEN", Interactions);
        game.Press("CONFIRM_BUTTON", 1f);
        // Opening the chest adds 3 apples to the bag.
        Assert.Equal(3, PlayerData.GetTotalItem(ItemEnum.ItemID.FOOD_APPLE));

        WalkUpTo(game, -9360);
        Assert.Equal("COLLECT", Interactions);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_CLOVE));
        Assert.Contains("Item/GIFT_MOON_CLOVE_NAME", game.Screen);

        // This closes the pickup notice. Back at the chest, nothing is offered any more and both
        // counts stay the same, so each object gives its items only once.
        game.Press("CONFIRM_BUTTON", 1f);
        WalkUpTo(game, -9440);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal("", Interactions);
        Assert.Equal(3, PlayerData.GetTotalItem(ItemEnum.ItemID.FOOD_APPLE));
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_CLOVE));
    }

    [Fact]
    public void The_badge_info_and_the_album_open_and_the_album_turns_its_pages()
    {
        using var game = NewGameAt(-9280);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[BadgeInfoTitle] Approval badge", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.DoesNotContain("Approval badge", game.Screen);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);

        WalkUpTo(game, -9200);
        game.Press("CONFIRM_BUTTON", 5f);
        // The album opens on page 1 of 2, and Right turns it to page 2.
        Assert.Contains("[currentTxt] 1", game.Screen);
        Assert.Contains("[totalTxt] 2", game.Screen);
        game.Press("Right");
        Assert.Contains("[currentTxt] 2", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);
        Assert.DoesNotContain("[totalTxt]", game.Screen);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);

        // Opened again, the album starts back at page 1, not at the page it was closed on.
        game.Press("CONFIRM_BUTTON", 5f);
        Assert.Contains("[currentTxt] 1", game.Screen);
    }

    [Fact]
    public void The_album_scene_skipped_while_the_player_is_in_its_forced_animation_ends_as_the_step_leaves_it()
    {
        using var game = NewGameAt(-9200);
        var player = PlayerCharacter.Instance;
        // After 1.5 s the player is still inside the album scene's forced animation, which is the
        // case this test needs.
        game.Press("CONFIRM_BUTTON", 1.5f);
        Assert.True(player.playerEvent.IsForcedAnim);

        // Holding Cancel for 1.2 s skips the scene. One more second lets the step finish.
        game.Hold("CANCEL_BUTTON", 1.2f);
        game.Wait(1f);

        Assert.False(ChemistEventManager.ON_EVENT);
        // After the skip, the player faces right and is out of the forced animation, and the
        // shadow is shown again. The event state is reset to NONE while the album still opens.
        Assert.Equal(GlobalEnum.Direction.Right, player.CurrentDirection);
        Assert.False(player.playerEvent.IsForcedAnim);
        Assert.True(player.GetShadow.activeSelf);
        Assert.Contains("[currentTxt] 1", game.Screen);
        Assert.Equal(EventState.NONE, ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_RECUR_ALBUM));
    }

    [Fact]
    public void The_player_sits_on_the_chair_and_rides_the_elevator_there_and_back()
    {
        using var game = NewGameAt(-9120);
        var player = PlayerCharacter.Instance;
        Assert.Equal("SIT", Interactions);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(GlobalEnum.TypeAnimation.Sit, player.characterAnimation.CurrentAnimation);
        // Sitting snaps the player onto the chair's point at (-9120, 4200).
        Assert.Equal(new UnityEngine.Vector2(-9120, 4200), (UnityEngine.Vector2)player.transform.position);
        // Holding Left while seated must not move the player more than 0.5 units.
        game.Hold("Left", 0.5f);
        Assert.Equal(-9120, player.transform.position.x, 0.5f);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(GlobalEnum.TypeAnimation.Idle, player.characterAnimation.CurrentAnimation);
        // Standing up puts the player back at y 4235, in front of the chair.
        Assert.Equal(4235, player.transform.position.y, 2f);

        WalkUpTo(game, -9040);
        game.Press("CONFIRM_BUTTON", 4f);
        // Within 4 s the elevator carries the player to (-8700, 4035). Control is back with the
        // game and the player's transform has no parent, so the player is not left attached to
        // another object.
        Assert.Equal(-8700, player.transform.position.x, 2f);
        Assert.Equal(4035, player.transform.position.y, 2f);
        Assert.Null(player.transform.parent);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        // A second press rides back to the starting spot at (-9040, 4235). Walking down to the
        // lane then proves the player can move again.
        game.Press("CONFIRM_BUTTON", 4f);
        Assert.Equal(-9040, player.transform.position.x, 2f);
        Assert.Equal(4235, player.transform.position.y, 2f);
        game.WalkTo(-9040, 4290);
        Assert.Equal(4290, player.transform.position.y, 2f);
    }
}

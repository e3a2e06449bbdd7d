/*
 * Drives a new game to objects standing in one column east of the east lane and checks the screen
 * each one opens: the chemist's note in a capsule, the news board, the landslide's repair service,
 * the event cheat screen and the credits. Every test starts through NewGameAt, which walks the
 * fixed route of WalkToColumn to the row y it is given. The test then presses CONFIRM and checks
 * the screen text, the player data and which control is active. The landslide test also leaves the
 * column for two days in the plains and a brew at the cauldron, then comes back through
 * WalkToColumn.
 */
using ItemEnum;
using Xunit;

public class ScreensTests
{
    /// <summary>Walks from the start to a place of the column right of the east lane: down to the south lane, along it,
    /// up the east lane, then right until the thing stands just ahead.</summary>
    internal static void WalkToColumn(GameRun game, float x, float y)
    {
        // Every leg moves along one axis, so the route keeps to the lanes: x to the lane's column
        // first, then y, then x again.
        game.WalkTo(-9700, 4290);
        game.WalkTo(-8950, 4290);
        game.WalkTo(-8950, y);
        // Stopping 30 short of x leaves the object just right of the player; the y passed in
        // chooses which object of the column is reached.
        game.WalkTo(x - 30, y);
    }

    /// <summary>
    /// Each caller disposes the returned run with using.
    /// </summary>
    static GameRun NewGameAt(float x, float y)
    {
        var game = new GameRun();
        game.NewGame();
        WalkToColumn(game, x, y);
        return game;
    }

    [Fact]
    public void The_chemists_letter_in_the_capsule_is_read_and_kept_in_the_bag()
    {
        using var game = NewGameAt(-8840, 4350);
        game.Press("CONFIRM_BUTTON", 1f);
        // Right turns to a page not yet found, which is shown as missing.
        Assert.Contains("[noteTxt] Note/NOTE_CHEMIST_JOURNAL_PLAINS_01", game.Screen);
        Assert.Contains("[totalTxt] 5", game.Screen);
        game.Press("Right", 0.3f);
        Assert.Contains("[noteTxt] UI/UI_PAGE_MISSING", game.Screen);

        // Closing the note gives control back to the game, with time at normal speed, the note in
        // the bag and the capsule marked open in its dictionary.
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.False(UIManager.NOTE_UI.isActive);
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.NOTE_CHEMIST_JOURNAL_PLAINS));
        Assert.True(ChemistObjectManager.capsuleDict[GlobalEnum.CapsuleID.NOTE_CHEMIST_JOURNAL_PLAINS_01]);
        // the capsule is open: nothing is left to take
        Assert.Empty(PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_news_board_says_there_is_no_news_until_an_event_posts_some()
    {
        using var game = NewGameAt(-8760, 4390);
        game.Press("CONFIRM_BUTTON", 1f);
        // The board's tutorial may come first; it is closed only when shown, so the test runs
        // either way.
        if (game.Screen.Contains("TUTORIAL_BULLETIN_BOARD")) game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("No news today.", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);

        // the basic rod's fishing experience full (as fishing earns it) posts the rod's news
        FishingManager.AddFishExp(ItemID.KEY_ITEM_BASIC_FISHING_ROD, FishingManager.GetFishExpTargetDict(ItemID.KEY_ITEM_BASIC_FISHING_ROD));
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[titleTxt] Bulletin/BULLETIN_TITLE_EVENT_NEUTRAL_FISHINGROD1_A", game.Screen);
        Assert.Contains("[contentTxt] Bulletin/BULLETIN_CONTENT_EVENT_NEUTRAL_FISHINGROD1_A", game.Screen);
        Assert.DoesNotContain("No news today.", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);
        Assert.False(UIManager.NEWS_BOARD_UI.isActive);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_landslide_is_cleared_as_a_community_service_with_two_days_gathering_and_the_plains_potion_brewed_at_the_cauldron()
    {
        using var game = NewGameAt(-8840, 4430);
        Assert.Contains("REPAIR", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 3f);
        // The costs are shown as held / needed: 500 gold against 300, and wood 0 against 30,
        // coloured as short.
        Assert.Contains("[goldTxt] 500 / 300", game.Screen);
        Assert.Contains("[woodTxt] <color #DF4E5C>0</color> / 30", game.Screen);

        // without wood, stone and the plains potion the service is refused
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.True(UIManager.CLEAR_OBSTACLE_UI.isActive);
        game.Press("CANCEL_BUTTON", 1f);
        // The refusal spends nothing and leaves the landslide's upgrade unset.
        Assert.Equal(500, PlayerData.GetGold);
        Assert.False(ChemistUpgradeManager.GET_UPGRADE_STATE(UpgradeEnum.UpgradeID.IRE_LANDSLIDE));

        // a day in the plains; at the cauldron the plains potion (third, on the list since the landslide was seen) brewed
        // from the day's two basil (the earth page of the materials); a night slept, another day in the plains
        TravelTests.ToThePlains(game);
        GatherTests.GatherTheDay(game);
        TravelTests.BackToTown(game);
        CraftingTests.WalkToTheCauldron(game);
        game.Press("CONFIRM_BUTTON", 1f);
        foreach (var a in new[] { "CONFIRM_BUTTON", "Down", "Down", "CONFIRM_BUTTON", "CONFIRM_BUTTON", "CHANGE_PAGE_RIGHT", "CHANGE_PAGE_RIGHT",
            "CONFIRM_BUTTON", "Right", "CONFIRM_BUTTON", "CONFIRM_BUTTON", "Right", "Right", "CONFIRM_BUTTON", "CONFIRM_BUTTON" })
            game.Press(a, 1f);
        game.Wait(8f);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CANCEL_BUTTON", 1f);
        // One potion is made and both basil are used, so none are left.
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.KEY_ITEM_EXPLOIT_PLAINS));
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.MATERIAL_BASIL));
        TravelTests.Sleep(game);
        TravelTests.ToThePlains(game);
        GatherTests.GatherTheDay(game);
        TravelTests.BackToTown(game);

        // The same route as NewGameAt, now starting from where the town's portal leaves the
        // player.
        WalkToColumn(game, -8840, 4430);
        game.Press("CONFIRM_BUTTON", 3f);
        // Two days of gathering at 20 wood each give 40 against the 30 needed.
        Assert.Contains("[woodTxt] 40 / 30", game.Screen);
        game.Press("CONFIRM_BUTTON", 2f);

        Assert.False(UIManager.CLEAR_OBSTACLE_UI.isActive);
        Assert.True(ChemistUpgradeManager.GET_UPGRADE_STATE(UpgradeEnum.UpgradeID.IRE_LANDSLIDE));
        // The service took its costs: 500 - 300 = 200 gold, 40 - 30 = 10 wood, 10 stone left, and
        // the plains potion.
        Assert.Equal((200, 10, 10), (PlayerData.GetGold, PlayerData.GetWood, PlayerData.GetStone));
        Assert.Equal(0, PlayerData.GetTotalItem(ItemID.KEY_ITEM_EXPLOIT_PLAINS));
        // the landslide is gone from the way
        Assert.Empty(PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void An_event_played_from_the_event_cheat_screen_runs_to_its_end_and_the_screen_comes_back()
    {
        using var game = NewGameAt(-8840, 4510);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Contains("[eventHeaderTxt] NEUTRAL", game.Screen);

        // The state is read before the play so that it can be compared afterwards.
        var interior = ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAININTERIOR;
        var stateBefore = ChemistEventManager.GET_EVENT_STATE(interior);
        // Down then CONFIRM picks the second entry of the neutral list, the one whose ID the
        // screen shows once the event ends.
        game.Press("Down", 0.3f);
        game.Press("CONFIRM_BUTTON", 0.5f);
        Assert.True(ChemistEventManager.ON_EVENT);
        Assert.Equal(ControllerEnum.ControlType.EVENT, ControllerManager.CURRENT_ACTIVE_CONTROL);

        // The event must end within the 10 seconds given to Until; the extra second lets the cheat
        // screen return before its text and the active control are checked.
        Assert.True(FishingTests.Until(game, () => !ChemistEventManager.ON_EVENT, 10f));
        game.Wait(1f);
        Assert.Contains("[eventIDTxt] EVENT_NEUTRAL_OPENING_TRAININTERIOR", game.Screen);
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        // a cheat's play leaves the event's own state as it was
        Assert.Equal(stateBefore, ChemistEventManager.GET_EVENT_STATE(interior));
        // The active stack holds a single entry for this event, not a second one added by the
        // play.
        Assert.Equal(1, ChemistEventManager.ChemistEventActiveStack.FindAll(x => x.eventID == interior.ToString()).Count);

        game.Press("CANCEL_BUTTON", 1f);
        Assert.False(UIManager.EVENT_CHEAT_UI.isActive);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_ending_rolls_the_credits_and_gives_the_town_back()
    {
        using var game = NewGameAt(-8760, 4550);
        game.Press("CONFIRM_BUTTON", 2f);
        Assert.True(UIManager.CREDITS_ROLL_UI.isActive);
        Assert.Contains("Thank you for playing!", game.Screen);
        Assert.True(ChemistEventManager.IS_ENDING);

        // The credits must close by themselves within 15 seconds; this ends the ending and
        // completes the credits event.
        Assert.True(FishingTests.Until(game, () => !UIManager.CREDITS_ROLL_UI.isActive, 15f));
        Assert.DoesNotContain("Thank you for playing!", game.Screen);
        Assert.False(ChemistEventManager.IS_ENDING);
        Assert.Equal(EventState.COMPLETED, ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_CREDITS));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }
}

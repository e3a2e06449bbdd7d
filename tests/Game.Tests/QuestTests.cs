using Xunit;
using static ChemistQuestEnum.ChemistQuestID;

public class QuestTests
{
    /// <summary>A new game where the town already trusts the chemist (as curing and the story earn), so that people talk.</summary>
    static GameRun TrustedGame()
    {
        var game = new GameRun();
        game.NewGame();
        // Without this trust Dan gives no quest, so every test here starts from it.
        PlayerData.TrustUp(1);
        return game;
    }

    static void GiveHoney(int count)
    {
        var honey = new ItemData();
        honey.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(ItemEnum.ItemID.FOOD_HONEY));
        honey.itemQty = count;
        PlayerData.AddItem(honey);
    }

    /// <summary>Walks to Dan, at home on the first day at (-10320, 5110), and meets him: his introduction plays, read
    /// to its end; he asks for honey.</summary>
    static void MeetDan(GameRun game)
    {
        NpcTalkTests.WalkToThePeople(game, -10320, 5080);
        // Three presses read the introduction to its end; the last waits 3 s for the quest to be
        // given.
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 3f);
    }

    /// <summary>Talks to Dan, picks the quest (third of Talk, Gift, Quest, Leave) and hands the items over.</summary>
    static void ReportToDan(GameRun game)
    {
        game.Press("CONFIRM_BUTTON", 1f);
        // Two presses right move from Talk to the third choice, Quest.
        game.Press("Right");
        game.Press("Right");
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 2f);
    }

    [Fact]
    public void Dan_asks_for_honey_when_met_and_pays_for_it_when_it_is_brought()
    {
        using var game = TrustedGame();
        MeetDan(game);
        Assert.Equal(QuestEnum.QuestState.TAKEN, QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_01).GetQuestState);
        Assert.Contains("Quest/QUEST_DAN_FP2", game.Screen);

        // Two honey are what the quest takes; one is refused by the next test.
        GiveHoney(2);
        ReportToDan(game);

        // A finished quest leaves the active list, while questProgressList keeps it as COMPLETE.
        Assert.Null(QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_01));
        Assert.Contains("UI_HUD_INFO_QUEST_COMPLETE", game.Screen);
        // 500 starting gold plus the quest's 300.
        Assert.Equal(800, PlayerData.GetGold);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.FOOD_HONEY));
        Assert.Equal(4, NPCManager.GET_NPC_FP_DATA(NPCEnum.NpcID.DAN).fpPoint);
        Assert.Equal("COMPLETE", QuestDataManager.questProgressList.Find(x => x.questID == "QUEST_DAN_FP2_01").questState);
        Assert.False(RecipeDataManager.GET_RECIPE_LOCK_STATE(ItemEnum.ItemID.FOOD_APPLE_JUICE));

        // the quest-complete notice holds the player a while, then the player walks on and Dan is free again
        game.Wait(8f);
        game.Hold("Up", 0.3f);
        // The player stood at y 5080, so passing 5090 proves the player walked.
        Assert.True(PlayerCharacter.Instance.transform.position.y > 5090f, "the player stands still at " + PlayerCharacter.Instance.transform.position);
        Assert.False(NPCManager.GET_NPC(NPCEnum.NpcID.DAN).onInteract);
    }

    [Fact]
    public void Too_little_honey_is_not_taken_and_the_quest_stays_open()
    {
        using var game = TrustedGame();
        MeetDan(game);
        GiveHoney(1);
        ReportToDan(game);

        Assert.Equal(QuestEnum.QuestState.TAKEN, QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_01).GetQuestState);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.FOOD_HONEY));
        Assert.Equal(500, PlayerData.GetGold);
    }

    [Fact]
    public void Dans_next_request_waits_for_the_next_day()
    {
        using var game = TrustedGame();
        MeetDan(game);
        GiveHoney(2);
        ReportToDan(game);
        // Three seconds after the report, still on the same day, the next request must not be
        // given yet.
        game.Wait(3f);
        Assert.Null(QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_02));

        TimeManager.StartANewDay(false, false);
        game.Wait(1f);
        Assert.Equal(QuestEnum.QuestState.TAKEN, QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_02).GetQuestState);
    }
}

using Xunit;
using static ChemistQuestEnum.ChemistQuestID;

public class QuestTests
{
    /// <summary>A new game where the town already trusts the chemist (as curing and the story earn), so that people talk.</summary>
    static GameRun TrustedGame()
    {
        var game = new GameRun();
        game.NewGame();
        PlayerData.TrustUp(1);
        return game;
    }

    static void TalkToDan(GameRun game)
    {
        NPCManager.GET_NPC(NPCEnum.NpcID.DAN).Interact(PlayerCharacter.Instance);
        game.Wait(1f);
    }

    static void GiveHoney(int count)
    {
        var honey = new ItemData();
        honey.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(ItemEnum.ItemID.FOOD_HONEY));
        honey.itemQty = count;
        PlayerData.AddItem(honey);
    }

    /// <summary>Meets Dan: his introduction plays, read to its end; he asks for honey.</summary>
    static void MeetDan(GameRun game)
    {
        TalkToDan(game);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 3f);
    }

    /// <summary>Talks to Dan, picks the quest (third of Talk, Gift, Quest, Leave) and hands the items over.</summary>
    static void ReportToDan(GameRun game)
    {
        TalkToDan(game);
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

        GiveHoney(2);
        ReportToDan(game);

        Assert.Null(QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_01));
        Assert.Contains("UI_HUD_INFO_QUEST_COMPLETE", game.Screen);
        Assert.Equal(800, PlayerData.GetGold);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.FOOD_HONEY));
        Assert.Equal(4, NPCManager.GET_NPC_FP_DATA(NPCEnum.NpcID.DAN).fpPoint);
        Assert.Equal("COMPLETE", QuestDataManager.questProgressList.Find(x => x.questID == "QUEST_DAN_FP2_01").questState);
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
        game.Wait(3f);
        Assert.Null(QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_02));

        TimeManager.StartANewDay(false, false);
        game.Wait(1f);
        Assert.Equal(QuestEnum.QuestState.TAKEN, QuestDataManager.GET_QUEST_BY_ID(QUEST_DAN_FP2_02).GetQuestState);
    }
}

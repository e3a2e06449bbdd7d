/*
 * Drives the player to Hannah and Dan with lane-following walks and button presses, then reads
 * dialogue keys from game.Screen. The tests check friendship points, items, trust, quest state and
 * whether control returns to the player. WalkToThePeople is internal; QuestTests also uses it to
 * reach Dan. Most tests call PlayerData.TrustUp first, because without trust Hannah only answers
 * angrily, as the second test shows.
 */
using UnityEngine;
using Xunit;
using static ChemistQuestEnum.ChemistQuestID;

public class NpcTalkTests
{
    /// <summary>
    /// This is the y of the people's lower lane. Both WalkToThePeople and Dan's test walk along it.
    /// </summary>
    const float Lane = 5050;

    /// <summary>From the start to the town's people: down to the south lane, along it and up the west lane to the
    /// people's lower lane, then along it to x and up or down to y.</summary>
    internal static void WalkToThePeople(GameRun game, float x, float y)
    {
        // Each WalkTo changes only one coordinate, so the player follows the lanes in this order.
        // Skipping a step would cut across the map.
        game.WalkTo(-9700, 4290);
        game.WalkTo(-10450, 4290);
        game.WalkTo(-10450, Lane);
        game.WalkTo(x, Lane);
        game.WalkTo(x, y);
    }

    /// <summary>Hannah stands at (-10160, 4990) on the first day: reached from the lane above her.</summary>
    static void ToHannah(GameRun game) => WalkToThePeople(game, -10160, 5020);

    /// <summary>
    /// Read fresh on each use, so it shows the points after each step.
    /// </summary>
    static int Friendship => NPCManager.GET_NPC_FP_DATA(NPCEnum.NpcID.HANNAH).fpPoint;

    /// <summary>
    /// Holds Up for 0.3 s and requires the player to rise by more than 10 units. This proves the
    /// game handed movement back to the player.
    /// </summary>
    static void Walks(GameRun game)
    {
        float y = PlayerCharacter.Instance.transform.position.y;
        game.Hold("Up", 0.3f);
        Assert.True(PlayerCharacter.Instance.transform.position.y > y + 10f, "the player stands still at " + PlayerCharacter.Instance.transform.position);
    }

    [Fact]
    public void Hannah_talks_takes_a_gift_for_friendship_and_refuses_a_second_gift_the_same_day()
    {
        using var game = new GameRun();
        game.NewGame();
        PlayerData.TrustUp(1);
        // Two cloves are given so that one is left after the accepted gift, and the second gift
        // can still be offered and refused.
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.GIFT_MOON_CLOVE, 2), false);
        ToHannah(game);

        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("UI/UI_ANIM_INTERACTION_TALK", game.Screen);
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("HANNAH/TALK_FP1_A_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 2f);
        // Talking once brings her friendship from 0 to 1.
        Assert.Equal(1, Friendship);

        // Gift, the next of Talk, Gift, Leave: she takes a moon clove and answers
        game.Press("Right");
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("HANNAH/GIFT_FP1_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 2f);
        // The accepted clove raises friendship from 1 to 5, a gain of 4, and leaves one clove in
        // the bag.
        Assert.Equal(5, Friendship);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_CLOVE));

        // A second gift on the same day is refused. The friendship and the clove count stay
        // unchanged.
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("HANNAH/GIFT_REJECTION_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 2f);
        Assert.Equal(5, Friendship);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_CLOVE));

        game.Press("CANCEL_BUTTON", 1f);
        // Cancel closes every UI, so no UI stays counted as open.
        Assert.Equal(0, UIManager.ACTIVE_UI_COUNT);
        Walks(game);
    }

    [Fact]
    public void The_first_cure_earns_the_towns_trust_and_the_mayors_errand_ends_when_hannah_is_talked_to()
    {
        using var game = new GameRun();
        game.NewGame();
        ToHannah(game);

        // no trust yet: she turns the chemist away
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        // With no trust, talking gives only her angry line, and the conversation then closes
        // entirely.
        Assert.Contains("HANNAH/ANGRY_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(0, UIManager.ACTIVE_UI_COUNT);

        // the first patient cured: the game plays the cure's event, then the mayor's word
        ChemistEventManager.PLAY_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04);
        // WaitFor returns false if the key never appears within 10 s. The screen text is passed as
        // the failure message.
        Assert.True(game.WaitFor("MYER/EVENT_NEUTRAL_SOCIAL_INTRO_01", 10f), game.Screen);
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON", 2f);
        // The mayor's word gives the trust and puts the social errand in the TAKEN state.
        Assert.True(PlayerData.GetTrustLevel);
        Assert.Equal(QuestEnum.QuestState.TAKEN, QuestDataManager.GET_QUEST_BY_ID(QUEST_MAIN_SOCIAL_INTRO_01).GetQuestState);
        game.Wait(2f);

        // Now trusted, the same talk opens her normal friendship line instead of the angry one.
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("HANNAH/TALK_FP1_A_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        // Once done, the quest is no longer returned by ID, but the progress list records it as
        // COMPLETE.
        Assert.Null(QuestDataManager.GET_QUEST_BY_ID(QUEST_MAIN_SOCIAL_INTRO_01));
        Assert.Equal("COMPLETE", QuestDataManager.questProgressList.Find(x => x.questID == "QUEST_MAIN_SOCIAL_INTRO_01").questState);
        Assert.Contains("UI/UI_HUD_INFO_QUEST_COMPLETE", game.Screen);
    }

    [Fact]
    public void Dan_met_at_home_before_work_goes_to_his_counter_when_his_plan_says()
    {
        using var game = new GameRun();
        game.NewGame();
        PlayerData.TrustUp(1);
        // Starting a new day shows the navigation tutorial first, and it has to be closed before
        // the player can move.
        TimeManager.StartANewDay(false, false);
        Assert.True(game.WaitFor("TUTORIAL_NAVIGATION", 2f), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);

        // from the bed's side up the west lane to Dan's home, (-10320, 5110)
        game.WalkTo(-10450, PlayerCharacter.Instance.transform.position.y);
        game.WalkTo(-10450, Lane);
        game.WalkTo(-10320, Lane);
        game.WalkTo(-10320, 5080);
        // Dan must be reached before hour 6.5, while he is still at home. The message prints the
        // hour that was reached instead.
        Assert.True(TimeManager.GET_TIME_IN_HOUR_FLOAT < 6.5f, "6.5 passed: " + TimeManager.GET_TIME_IN_HOUR_FLOAT);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("DAN/EVENT_DAN_INTRODUCTION_01", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.False(ChemistEventManager.ON_EVENT);

        // Runs the clock to hour 6.8 with the same formula NpcDayTests.Until uses.
        game.Wait((6.8f - TimeManager.GET_TIME_IN_HOUR_FLOAT) * TimeManager.GET_HOUR_PER_SEC);
        // This is the same counter spot that NpcDayTests calls DanCounter.
        Assert.True(Vector2.Distance(NPCManager.GET_NPC(NPCEnum.NpcID.DAN).transform.position, new Vector2(-10240, 4990)) < 2f,
            "Dan is at " + NPCManager.GET_NPC(NPCEnum.NpcID.DAN).transform.position);
    }
}

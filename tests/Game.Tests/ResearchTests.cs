using InControl;
using PotionEnum;
using UnityEngine;
using Xunit;

public class ResearchTests
{
    const PotionID Potion = PotionID.KEY_ITEM_DEAN_FP1_01;

    /// <summary>A new game, walked to the research table (by the south, west and north lanes) and pressed: its event gives
    /// the research (RESEARCH#) and opens the research screen (UI#ResearchUI).</summary>
    static GameRun AtTheResearchTable()
    {
        var game = new GameRun();
        game.NewGame();
        game.WalkTo(-9700, 4290);
        game.WalkTo(-10450, 4290);
        game.WalkTo(-10450, 4650);
        game.WalkTo(-9800, 4650);
        game.WalkTo(-9800, 4715);
        // Four seconds lets the table's event give the research and open the research screen.
        game.Press("CONFIRM_BUTTON", 4f);
        Assert.Contains("[buttonTxt] Quest/QUEST_DEAN_FP1", game.Screen);
        return game;
    }

    /// <summary>The research chosen, the experiment's tutorial closed and the magnifier moved down until it snaps onto the
    /// research point.</summary>
    static void AtTheResearchPoint(GameRun game)
    {
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Contains("TUTORIAL_RESEARCH_MINIGAME_TITLE", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);

        var magnifier = UIManager.EXPERIMENT_GAME.GetComponentInChildren<ResearchMagnifier>();
        // Held frame by frame for at most 300 frames, and released once a point is found so the
        // magnifier stays on it.
        HostInput.Hold("Down");
        for (int f = 0; f < 300 && magnifier.GetCurrentResearchPoint == null; f++) PlayerLoop.Frame();
        HostInput.Release("Down");
        Assert.NotNull(magnifier.GetCurrentResearchPoint);
        game.Wait(0.5f);
    }

    static void Presses(GameRun game, int times)
    {
        for (int i = 0; i < times; i++) game.Press("CONFIRM_BUTTON");
    }

    [Fact]
    public void The_right_element_on_the_research_point_completes_the_research_and_unlocks_its_recipe()
    {
        using var game = AtTheResearchTable();
        Assert.True(PotionDataManager.GET_POTION_LOCK_STATE(Potion));
        AtTheResearchPoint(game);

        // the point's element turned through fire and water to earth
        Presses(game, 3);
        Assert.Contains("[PinInfo] UI/UI_ICON_EARTH", game.Screen);
        Assert.True(game.WaitFor("UI/UI_FEATURE_UNLOCK_RESEARCH", 10f));
        game.Wait(3f);
        game.Press("CONFIRM_BUTTON", 3f);

        Assert.False(PotionDataManager.GET_POTION_LOCK_STATE(Potion));
        // The completed research leaves the list, which is why the table offers nothing when
        // pressed again.
        Assert.Empty(PotionDataManager.GET_RESEARCH_LIST);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        // Within one unit of the table's spot: the screen hands the player back where the research
        // started.
        Assert.True(Vector2.Distance(PlayerCharacter.Instance.transform.position, new Vector2(-9800, 4715)) < 1f);

        // the table pressed again: the completed research is not offered again
        game.Press("CONFIRM_BUTTON", 4f);
        Assert.Empty(PotionDataManager.GET_RESEARCH_LIST);
        Assert.DoesNotContain("QUEST_DEAN_FP1", game.Screen);
    }

    [Fact]
    public void A_wrong_element_completes_nothing_and_a_quit_experiment_keeps_the_research_and_the_recipe_locked()
    {
        using var game = AtTheResearchTable();

        // closed and opened again at the table: the research is given once
        game.Press("CANCEL_BUTTON", 3f);
        Assert.DoesNotContain("QUEST_DEAN_FP1", game.Screen);
        game.Press("CONFIRM_BUTTON", 4f);
        Assert.Single(PotionDataManager.GET_RESEARCH_LIST);
        AtTheResearchPoint(game);

        Presses(game, 2);
        Assert.Contains("[PinInfo] UI/UI_ICON_WATER", game.Screen);
        // Eight seconds with a wrong element and no unlock notice.
        Assert.False(game.WaitFor("UI_FEATURE_UNLOCK_RESEARCH", 8f));

        game.Press("CANCEL_BUTTON");
        Assert.Contains("Quit the research?", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);

        Assert.DoesNotContain("Quit the research?", game.Screen);
        Assert.Contains("[buttonTxt] Quest/QUEST_DEAN_FP1", game.Screen);
        Assert.True(PotionDataManager.GET_POTION_LOCK_STATE(Potion));
        Assert.Equal(new[] { Potion }, PotionDataManager.GET_RESEARCH_LIST);
    }
}

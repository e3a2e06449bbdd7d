using MiniGameEnum;
using Xunit;

public class PartTimeTests
{
    /// <summary>A new game, walked up to the church's part time job (east lane, north lane, up) and pressed: its
    /// confirmation asked.</summary>
    static GameRun AtTheChurchJob()
    {
        var game = new GameRun();
        game.NewGame();
        game.WalkTo(-9700, 4290); game.WalkTo(-8950, 4290); game.WalkTo(-8950, 4650); game.WalkTo(-9200, 4650); game.WalkTo(-9200, 4715);
        Assert.Contains("PLAY", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[partTimeInfoTxt] Confirmation/PART_TIME_CHURCH", game.Screen);
        return game;
    }

    /// <summary>The job taken: the confirmation answered yes, the mash tutorial closed, the score board's target shown.</summary>
    static void TakeTheJob(GameRun game)
    {
        game.Press("CONFIRM_BUTTON");
        Assert.True(game.WaitFor("TUTORIAL_PART_TIME_CHURCH_TITLE", 5f));
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.PART_TIME_MASH, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.Contains("[targetTxt] 5", game.Screen);
    }

    [Fact]
    public void The_church_job_mashed_to_its_target_pays_and_gives_the_control_back()
    {
        using var game = AtTheChurchJob();
        TakeTheJob(game);
        Assert.True(game.WaitFor("[timerTxt] 09", 10f));

        // the grinder mashed fast until the five goods are made, then the pay shown and taken
        for (int i = 0; i < 100 && !game.Screen.Contains("[currentTxt] 5"); i++) game.Press("SILANG", 0.1f);
        Assert.True(game.WaitFor("[rewardTxt] 100", 10f));
        game.Press("CONFIRM_BUTTON", 3f);

        Assert.Equal(500 + 100, PlayerData.GetGold);
        Assert.Equal(1, PlayerData.GetPartTimeCount(MiniGameID.MASH));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_church_job_declined_or_left_unfinished_pays_nothing()
    {
        using var game = AtTheChurchJob();
        game.Press("CANCEL_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.DoesNotContain("[targetTxt]", game.Screen);

        // taken, and the time left to run out without a mash
        game.Press("CONFIRM_BUTTON", 1f);
        TakeTheJob(game);
        Assert.True(game.WaitFor("[rewardTxt] -", 25f));
        game.Press("CONFIRM_BUTTON", 3f);

        Assert.Equal(500, PlayerData.GetGold);
        Assert.Equal(0, PlayerData.GetPartTimeCount(MiniGameID.MASH));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }
}

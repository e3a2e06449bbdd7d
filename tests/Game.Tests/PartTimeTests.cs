using MiniGameEnum;
using UnityEngine;
using Xunit;

public class PartTimeTests
{
    /// <summary>A new game, walked up to a part time job on the north lane (east lane, north lane, up) and pressed: its
    /// confirmation asked.</summary>
    static GameRun AtTheJob(float x, string place)
    {
        var game = new GameRun();
        game.NewGame();
        // Each lane is walked in turn; a diagonal walk could catch on the buildings between them.
        game.WalkTo(-9700, 4290); game.WalkTo(-8950, 4290); game.WalkTo(-8950, 4650); game.WalkTo(x, 4650); game.WalkTo(x, 4715);
        // PLAY in the interact list proves the player stands on the job's spot before the press.
        Assert.Contains("PLAY", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[partTimeInfoTxt] Confirmation/PART_TIME_" + place, game.Screen);
        return game;
    }

    static GameRun AtTheChurchJob() => AtTheJob(-9200, "CHURCH");

    /// <summary>A new game at a job, taken: its confirmation answered yes, its tutorial closed.</summary>
    static GameRun JobTaken(float x, string place, string tutorial)
    {
        var game = AtTheJob(x, place);
        game.Press("CONFIRM_BUTTON");
        // The tutorial takes time to come up after the yes, so it is waited for rather than
        // pressed at once.
        Assert.True(game.WaitFor("TUTORIAL_PART_TIME_" + tutorial + "_TITLE", 5f));
        game.Press("CONFIRM_BUTTON", 1f);
        return game;
    }

    /// <summary>The job taken again (its confirmation asked and answered yes), played by the given press until the
    /// time is up unpaid, the board closed: the gold and the job's count as they were.</summary>
    static void FailTheJob(GameRun game, MiniGameID job, System.Func<string> press)
    {
        // The first press asks the confirmation again and the second answers yes; no tutorial
        // press follows, so the tutorial is expected only on the first taking.
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON");
        // Capped at 200 presses so a board that never shows the unpaid reward fails the asserts
        // instead of hanging.
        for (int i = 0; i < 200 && !game.Screen.Contains("[rewardTxt] -"); i++) game.Press(press(), 0.3f);
        game.Press("CONFIRM_BUTTON", 3f);
        // Still 500 + 100 = 600 from the paid run: a failed run adds no gold and no count.
        Assert.Equal(500 + 100, PlayerData.GetGold);
        Assert.Equal(1, PlayerData.GetPartTimeCount(job));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    /// <summary>The pay shown and taken: the gold, the job's count, the control back.</summary>
    static void Paid(GameRun game, MiniGameID job)
    {
        Assert.True(game.WaitFor("[rewardTxt] 100", 10f));
        game.Press("CONFIRM_BUTTON", 3f);
        // 500 starting gold plus the pay of 100 gives 600.
        Assert.Equal(500 + 100, PlayerData.GetGold);
        Assert.Equal(1, PlayerData.GetPartTimeCount(job));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    /// <summary>The job taken: the confirmation answered yes, the mash tutorial closed, the score board's target shown.</summary>
    static void TakeTheJob(GameRun game)
    {
        game.Press("CONFIRM_BUTTON");
        Assert.True(game.WaitFor("TUTORIAL_PART_TIME_CHURCH_TITLE", 5f));
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.PART_TIME_MASH, ControllerManager.CURRENT_ACTIVE_CONTROL);
        // The board asks for five goods, the same five the test loops stop at.
        Assert.Contains("[targetTxt] 5", game.Screen);
    }

    [Fact]
    public void The_church_job_mashed_to_its_target_pays_and_gives_the_control_back()
    {
        using var game = AtTheChurchJob();
        TakeTheJob(game);
        // The timer must be running before mashing, or the presses could be spent before the run
        // starts.
        Assert.True(game.WaitFor("[timerTxt] 09", 10f));

        // the grinder mashed fast until the five goods are made, then the pay shown and taken
        for (int i = 0; i < 100 && !game.Screen.Contains("[currentTxt] 5"); i++) game.Press("SILANG", 0.1f);
        Paid(game, MiniGameID.MASH);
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
        // 25 s leaves room for the whole run's time to run out without a single press.
        Assert.True(game.WaitFor("[rewardTxt] -", 25f));
        game.Press("CONFIRM_BUTTON", 3f);

        // Gold unchanged from the start and the count still zero.
        Assert.Equal(500, PlayerData.GetGold);
        Assert.Equal(0, PlayerData.GetPartTimeCount(MiniGameID.MASH));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_police_station_job_sorted_to_its_target_pays_and_sorted_wrong_until_the_time_is_up_pays_nothing()
    {
        using var game = JobTaken(-9080, "POLICE_STATION", "POLICE");

        // each object sent to the side its look belongs to, until the five are sorted
        var look = GameObject.Find("PartTime-PoliceStation").GetComponentInChildren<SeparateObject>().GetComponentInChildren<tk2dSprite>(true);
        // The sprite is read before each press because every new object can change its look.
        for (int i = 0; i < 100 && !game.Screen.Contains("[currentTxt] 5"); i++) game.Press(look.spriteName == "SEPARATE_LEFT" ? "Left" : "Right", 0.3f);
        Paid(game, MiniGameID.SEPARATE);

        // each one sent to the other side: a second lost each time
        FailTheJob(game, MiniGameID.SEPARATE, () => look.spriteName == "SEPARATE_LEFT" ? "Right" : "Left");
    }

    [Fact]
    public void The_post_office_job_keyed_in_sequence_pays_and_keyed_wrong_until_the_time_is_up_pays_nothing()
    {
        using var game = JobTaken(-9680, "POST_OFFICE", "POST");

        // the first input of the parcel's sequence on the screen pressed, until five parcels are done
        for (int i = 0; i < 200 && !game.Screen.Contains("[currentTxt] 5"); i++)
        {
            // The marker "sequence: " is 10 characters long, so Substring(at + 10) starts at the
            // first input of the shown line.
            int at = game.Screen.IndexOf("sequence: ");
            // Between parcels no sequence is shown, so the loop waits instead of pressing a stale
            // input.
            if (at < 0) game.Wait(0.1f);
            else game.Press(game.Screen.Substring(at + 10).Split('\n')[0].Trim(), 0.1f);
        }
        Paid(game, MiniGameID.SEQUENCE);

        // an input that no sequence holds
        FailTheJob(game, MiniGameID.SEQUENCE, () => "Down");
    }
}

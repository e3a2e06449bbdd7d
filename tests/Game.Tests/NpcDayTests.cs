using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class NpcDayTests
{
    static readonly Vector2 DanHome = new Vector2(-10320, 5110), DanCounter = new Vector2(-10240, 4990), Plaza = new Vector2(-10320, 4990), HannahHome = new Vector2(-10160, 4990);

    static void Sleep(GameRun game)
    {
        UIManager.SLEEP_UI.Call();
        game.Wait(0.2f);
        game.Press("CONFIRM_BUTTON", 4f);
    }

    static void Until(GameRun game, float hour) => game.Wait((hour - TimeManager.GET_TIME_IN_HOUR_FLOAT) * TimeManager.GET_HOUR_PER_SEC);

    static void At(NPCEnum.NpcID id, Vector2 place)
        => Assert.True(Vector2.Distance(NPCManager.GET_NPC(id).transform.position, place) < 2f, id + " is at " + NPCManager.GET_NPC(id).transform.position + ", not " + place);

    [Fact]
    public void Town_npcs_follow_their_plans_as_the_clock_runs_and_the_next_day_brings_its_own_plans()
    {
        using var game = new GameRun();
        game.NewGame();
        Sleep(game);
        Assert.True(game.WaitFor("TUTORIAL_NAVIGATION", 1f), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);

        Assert.Equal(TimeEnum.DayID.TUESDAY, TimeManager.GET_DAY_ID);
        At(NPCEnum.NpcID.DAN, DanHome);
        Until(game, 6.8f);
        At(NPCEnum.NpcID.DAN, DanCounter);
        At(NPCEnum.NpcID.HANNAH, HannahHome);

        Sleep(game);
        Assert.Equal(TimeEnum.DayID.WEDNESDAY, TimeManager.GET_DAY_ID);
        At(NPCEnum.NpcID.DAN, DanHome);
        Until(game, 6.8f);
        At(NPCEnum.NpcID.DAN, Plaza);
    }

    [Fact]
    public void Skipped_time_puts_the_npcs_where_their_plan_for_the_new_hour_ends()
    {
        using var game = new GameRun();
        game.NewGame();
        Sleep(game);
        game.Press("CONFIRM_BUTTON", 1f);

        TimeManager.SKIP_TIME(4);
        At(NPCEnum.NpcID.DAN, DanCounter);
        TimeManager.SKIP_TIME(11);
        At(NPCEnum.NpcID.DAN, DanHome);
    }
}

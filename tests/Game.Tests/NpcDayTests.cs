using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>A test that boots the game as a new process would: the game's static fields (which Unity starts afresh at each
/// run, and which the boot adds to but does not clear: event handlers, the UI list, the event states) are set back to what
/// they held before any run, before the test and after it.</summary>
public abstract class FreshGame : IDisposable
{
    static readonly List<(FieldInfo field, object value, object[] items)> start = new List<(FieldInfo, object, object[])>();

    [ModuleInitializer]
    internal static void Snapshot()
    {
        foreach (var t in typeof(UIManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral))
            {
                var v = f.GetValue(null);
                start.Add((f, v, v is IDictionary d ? d.Keys.Cast<object>().Select(k => (object)new DictionaryEntry(k, d[k])).ToArray()
                    : v is IList l ? l.Cast<object>().ToArray() : null));
            }
        }
    }

    protected FreshGame() => Restore();
    public void Dispose() => Restore();

    static void Restore()
    {
        foreach (var (f, v, items) in start)
        {
            if (!f.IsInitOnly) f.SetValue(null, v);
            if (v is IList list && !list.IsFixedSize) { list.Clear(); foreach (var i in items) list.Add(i); }
            else if (v is IDictionary map) { map.Clear(); foreach (DictionaryEntry i in items) map.Add(i.Key, i.Value); }
        }
    }
}

public class NpcDayTests : FreshGame
{
    static readonly Vector2 DanHome = new Vector2(-10208, 4560), DanCounter = new Vector2(-9980, 4480), Plaza = new Vector2(-10100, 4380), HannahHome = new Vector2(-9632, 4560);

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

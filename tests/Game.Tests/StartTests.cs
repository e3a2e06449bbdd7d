/*
 * Boots the game and its host program. The first test goes from the main menu into a new game and
 * checks that holding Right moves the player and advances the clock. The second runs the
 * assembly's own entry point with a relative data folder and a scripted console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void The_game_boots_to_its_main_menu_starts_a_new_game_and_the_day_runs()
    {
        using var game = new GameRun();
        Assert.True(game.WaitFor("Play"), game.Screen);
        Assert.Contains("Settings", game.Screen);

        game.NewGame();

        Assert.NotNull(PlayerCharacter.Instance);
        Assert.Equal(EventState.COMPLETED, ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAININTERIOR));
        float hour = TimeManager.GET_TIME_IN_HOUR_FLOAT;
        var before = PlayerCharacter.Instance.transform.position;
        game.Hold("Right", 1f);
        Assert.True(PlayerCharacter.Instance.transform.position.x > before.x);
        Assert.True(TimeManager.GET_TIME_IN_HOUR_FLOAT > hour);
    }

    [Fact]
    public void The_host_boots_to_the_main_menu_from_a_data_folder_given_relative_to_where_it_starts()
    {
        using var game = new GameRun();
        // The working folder and console input are kept so that the finally block can restore them
        // for the tests that follow.
        string folder = Directory.GetCurrentDirectory();
        var input = Console.In;
        // The relative "--data data" argument resolves against this folder, and the "quit" line
        // fed to the console lets the host return.
        Directory.SetCurrentDirectory(GameRun.RepositoryRoot());
        Console.SetIn(new StringReader("quit\n"));
        try
        {
            Host.Reset();
            typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "--data", "data", "--save", game.Save } });
            Assert.True(game.WaitFor("Play"), game.Screen);
        }
        finally
        {
            Directory.SetCurrentDirectory(folder);
            Console.SetIn(input);
        }
    }
}

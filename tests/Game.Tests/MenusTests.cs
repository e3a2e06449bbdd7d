/*
 * Exercises the main menu, the settings, the key bindings and the in-game journal and bag through
 * named actions and the rendered screen text. Restart rebuilds the game over the same save folder,
 * so the tests that use it check what was written to disk before the restart. Keys are rebound in
 * two ways: Type hands a typed line to the host program's non-public Run, and HostInput.Bind
 * passes a single key. Both start from the listening state that ListenForAttackKey reaches.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenusTests
{
    /// <summary>The game closed and started again on the same save folder.</summary>
    internal static void Restart(GameRun game)
    {
        // Repeats the GameRun constructor's boot steps but keeps the run's own save folder, so its
        // saved files are read back; the GameRun still deletes that folder on dispose.
        Host.Reset();
        Host.DataFolder = Path.Combine(GameRun.RepositoryRoot(), "data");
        Host.SaveFolder = game.Save;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        PlayerLoop.Frame();
    }

    static void OpenGameSettings(GameRun game)
    {
        Assert.True(game.WaitFor("Play"), game.Screen);
        // Down from Play, then two confirms, reach the game settings page.
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);
    }

    [Fact]
    public void Settings_chosen_in_the_main_menu_are_saved_and_read_back_after_a_restart()
    {
        using var game = new GameRun();
        OpenGameSettings(game);
        game.Press("Down");
        game.Press("Right");
        game.Press("Down");
        game.Press("Right");
        game.Press("Up");
        game.Press("Up");
        Assert.Contains("[languageSettingTxt] English", game.Screen);
        // Right on the language row switches to German, and the title turns German at once.
        game.Press("Right");
        Assert.Contains("Spieleinstellungen", game.Screen);
        Assert.Contains("[languageSettingTxt] German", game.Screen);
        Assert.Contains("[resolutionTxt] 1920x1080", game.Screen);
        Assert.Contains("[fullscreenTxt] UI/UI_OFF", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);

        Restart(game);
        OpenGameSettings(game);

        Assert.Contains("[buttonTxt] Spieleinstellungen", game.Screen);
        Assert.Contains("[languageSettingTxt] German", game.Screen);
        Assert.Contains("[resolutionTxt] 1920x1080", game.Screen);
        Assert.Contains("[fullscreenTxt] UI/UI_OFF", game.Screen);
    }

    [Fact]
    public void The_main_menu_rolls_the_credits_and_back_and_quits_only_when_confirmed()
    {
        using var game = new GameRun();
        Assert.True(game.WaitFor("Play"), game.Screen);
        game.Press("Down");
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("Thank you for playing!", game.Screen);
        Assert.DoesNotContain("Play", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);
        Assert.Contains("Play", game.Screen);

        // From the credits entry, one more Down reaches Quit.
        game.Press("Down");
        game.Press("CONFIRM_BUTTON");
        Assert.Contains("Quit the game?", game.Screen);
        game.Press("CANCEL_BUTTON");
        Assert.DoesNotContain("Quit the game?", game.Screen);
        Assert.False(Host.QuitRequested);
        // Cancel left the cursor on Quit: the first confirm reopens the dialog and the second
        // accepts it.
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON");
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// The first binding name of every keyboard action, in order, so array equality compares the
    /// whole layout.
    /// </summary>
    static string[] KeyboardBindings() => ControllerManager.GET_ALL_KEYBOARD_ACTION.Select(a => a.Bindings[0].Name).ToArray();

    static void ListenForAttackKey(GameRun game)
    {
        Assert.True(game.WaitFor("Play"), game.Screen);
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("Down");
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 1f);
        // On the bindings screen, two BINDING_DOWN presses reach the attack action, held by PETAK,
        // and BINDING_CONFIRM starts listening.
        game.Press("BINDING_DOWN");
        game.Press("BINDING_DOWN");
        game.Press("BINDING_CONFIRM");
        Assert.Contains("Press a key.", game.Screen);
    }

    /// <summary>A line typed to the host program (start/Program.cs), as a user types it.</summary>
    static void Type(string line)
        => typeof(Scenes).Assembly.GetType("Program").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { line.Split(' ') });

    [Fact]
    public void A_key_typed_to_the_host_rebinds_an_action_after_a_refused_one_and_every_binding_is_read_back_after_a_restart()
    {
        using var game = new GameRun();
        ListenForAttackKey(game);
        var before = KeyboardBindings();

        // Type splits the line on spaces, here into bind and Return, and calls Run by reflection;
        // Return is refused, so the screen keeps listening and no binding changes.
        Type("bind Return");
        game.Wait(0.5f);
        Assert.Contains("Press a key.", game.Screen);
        Assert.Equal(before, KeyboardBindings());
        // X is accepted: PETAK gets it and SILANG keeps C.
        Type("bind X");
        game.Wait(0.5f);
        Assert.DoesNotContain("Press a key.", game.Screen);
        var controller = ControllerManager.GET_CONTROLLER;
        Assert.Equal("X", controller.PETAK.Bindings[0].Name);
        Assert.Equal("C", controller.SILANG.Bindings[0].Name);
        // Cancelling after a change asks to save; confirming writes the bindings that are read
        // back after the restart.
        game.Press("BINDING_CANCEL");
        Assert.Contains("Save the key bindings?", game.Screen);
        game.Press("BINDING_CONFIRM");
        var bound = KeyboardBindings();

        Restart(game);
        Assert.True(game.WaitFor("Play"), game.Screen);

        // After the restart the controller is a new object, so the equal bindings come from the
        // save and not from the old instance.
        Assert.NotSame(controller, ControllerManager.GET_CONTROLLER);
        Assert.Equal(bound, KeyboardBindings());
    }

    [Fact]
    public void A_movement_key_is_refused_and_the_action_keeps_listening()
    {
        using var game = new GameRun();
        ListenForAttackKey(game);
        var before = KeyboardBindings();

        // W is refused and the screen keeps listening, so the next Bind call still takes K and
        // returns true.
        HostInput.Bind("W");
        game.Wait(1f);

        Assert.Equal(before, KeyboardBindings());
        Assert.True(HostInput.Bind("K"));
        Assert.Equal("K", ControllerManager.GET_CONTROLLER.PETAK.Bindings[0].Name);
    }

    [Fact]
    public void In_game_the_journal_pages_switch_and_the_inventory_shows_and_uses_the_items()
    {
        using var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.MATERIAL_BASIL, 3));
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.FOOD_APPLE, 2));
        game.Wait(1f);

        // START opens the journal; each CHANGE_PAGE_RIGHT turns one page, and the third turn
        // reaches the bag with basil listed.
        game.Press("START_BUTTON", 1f);
        Assert.Contains("UI/UI_LEGEND_CHANGE_PAGE", game.Screen);
        Assert.DoesNotContain("UI/UI_JOURNAL_NPC_LOCK", game.Screen);
        game.Press("CHANGE_PAGE_RIGHT", 1f);
        Assert.Contains("UI/UI_JOURNAL_NPC_LOCK", game.Screen);
        game.Press("CHANGE_PAGE_RIGHT", 1f);
        game.Press("CHANGE_PAGE_RIGHT", 1f);
        Assert.Contains("[buttonTxt] Item/MATERIAL_BASIL_NAME", game.Screen);
        Assert.DoesNotContain("EMPTY", game.Screen);
        // Four Left presses from the bag page reach the options page, and cancel closes the
        // journal.
        for (int i = 0; i < 4; i++) game.Press("CHANGE_PAGE_LEFT", 1f);
        Assert.Contains("UI/UI_OPTIONS_BACK_TO_MAIN_MENU", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);
        Assert.DoesNotContain("UI/UI_OPTIONS_BACK_TO_MAIN_MENU", game.Screen);

        // SEGITIGA opens the inventory on the materials page; one page right shows the food.
        game.Press("SEGITIGA", 1f);
        Assert.Contains("[itemNameTxt] Item/MATERIAL_BASIL_NAME", game.Screen);
        Assert.Contains("[itemQtyText] 3", game.Screen);
        game.Press("CHANGE_PAGE_RIGHT", 1f);
        Assert.Contains("[itemNameTxt] Item/FOOD_APPLE_NAME", game.Screen);
        Assert.Contains("[itemQtyText] 2", game.Screen);
        // Two confirms use one apple: 2 - 1 = 1, on screen and in the data.
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[itemQtyText] 1", game.Screen);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.FOOD_APPLE));
    }

    /// <summary>
    /// Every quantity on the screen, in order, joined by commas: materials 3, 5 and 1 give "3,5,1".
    /// </summary>
    static string MaterialQuantities(GameRun game) => string.Join(",", Regex.Matches(game.Screen, @"\[itemQtyText\] (\d+)").Select(m => m.Groups[1].Value));

    [Fact]
    public void The_bag_sorts_its_items_by_each_order_of_the_sort_screen()
    {
        using var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.MATERIAL_BASIL, 3), false);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.FOOD_APPLE, 2), false);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.MATERIAL_FEVERFEW, 5), false);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.MATERIAL_STICKY_JELLY, 1), false);
        game.Press("SEGITIGA", 1f);
        // Unsorted, the materials keep the order they were added in: basil 3, feverfew 5, sticky
        // jelly 1.
        Assert.Equal("3,5,1", MaterialQuantities(game));

        // the materials' page: basil (earth) 3, feverfew (fire) 5, sticky jelly (fire) 1; no water or wind material
        string[] sorted = { "1,3,5", "5,3,1", "1,3,5", "5,3,1", "1,5,3", "5,1,3", "1,3,5", "5,3,1", "3,1,5", "3,5,1" };
        // Each order opens the sort screen, whose first entry is Earth (descending), moves Down as
        // many times as the order's index and confirms: order 2 takes two presses and expects
        // "1,3,5".
        for (int order = 0; order < sorted.Length; order++)
        {
            game.Press("ACTION_2_BUTTON");
            Assert.Contains("[Text] Earth (descending)", game.Screen);
            for (int i = 0; i < order; i++) game.Press("Down", 0.1f);
            game.Press("CONFIRM_BUTTON");
            Assert.Equal(sorted[order], MaterialQuantities(game));
        }
        // Sorting only reorders the list; the apples on the food page stay at 2.
        Assert.Equal(2, PlayerData.GetTotalItem(ItemEnum.ItemID.FOOD_APPLE));
    }
}

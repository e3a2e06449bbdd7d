using System;
using System.IO;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The game started from its own start, as the host starts it: the repository's data, a fresh save
/// folder, the boot scene; the controller's actions pressed by name; game time let pass.</summary>
public sealed class GameRun : IDisposable
{
    /// <summary>
    /// Each run gets its own folder under the temp folder, so saves never carry over between runs;
    /// Dispose deletes it.
    /// </summary>
    public readonly string Save = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    public GameRun()
    {
        // These steps match MenusTests.Restart except for the save folder; change both together.
        Host.Reset();
        Host.DataFolder = Path.Combine(RepositoryRoot(), "data");
        Host.SaveFolder = Save;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        PlayerLoop.Frame();
    }

    public static string RepositoryRoot()
    {
        // Climbs from the test binary's folder until one holds Game.csproj, and throws if none of
        // its ancestors do.
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "Game.csproj"))) return dir.FullName;
        throw new DirectoryNotFoundException("Game.csproj");
    }

    public string Screen => Host.Screen();
    public void Wait(float seconds) => PlayerLoop.Run(seconds);
    public void Press(string action, float then = 0.5f) { HostInput.Press(action); Wait(then); }
    public void Hold(string action, float seconds) { HostInput.Hold(action); Wait(seconds); HostInput.Release(action); }

    /// <summary>Walks the player to the place as a user does: holds Left or Right until its x, then Up or Down until its y.</summary>
    public void WalkTo(float x, float y)
    {
        Walk(x, true);
        Walk(y, false);
    }

    void Walk(float to, bool horizontal)
    {
        var player = PlayerCharacter.Instance.transform;
        float At() => horizontal ? player.position.x : player.position.y;
        // The direction is chosen once, from where the player stands at the start.
        bool down = to < At();
        string action = horizontal ? (down ? "Left" : "Right") : (down ? "Down" : "Up");
        HostInput.Hold(action);
        // Stops within 0.5 of the target, or after 6000 frames so a blocked player cannot hang the
        // test. Nothing checks that the place was reached.
        for (int i = 0; i < 6000 && (down ? At() > to + 0.5f : At() < to - 0.5f); i++) PlayerLoop.Frame();
        HostInput.Release(action);
        Wait(0.1f);
    }

    /// <summary>Runs until the screen shows the text (or the time is up); true when it shows.</summary>
    public bool WaitFor(string text, float seconds = 30f)
    {
        // Polls every 0.25 s of game time. The check after the loop catches text that appears
        // during the last wait.
        for (float t = 0; t < seconds; t += 0.25f)
        {
            if (Screen.Contains(text)) return true;
            Wait(0.25f);
        }
        return Screen.Contains(text);
    }

    /// <summary>From the main menu to the world: Play, the first slot, the character as it stands, confirmed.</summary>
    public void NewGame()
    {
        WaitFor("Play");
        Press("CONFIRM_BUTTON", 1f);
        Press("CONFIRM_BUTTON", 2f);
        Press("Up");
        Press("CONFIRM_BUTTON", 1f);
        Press("CONFIRM_BUTTON", 16f);
    }

    public void Dispose()
    {
        // Releases held actions before the reset. Failures to delete the save folder are ignored
        // so they never fail a test.
        HostInput.ReleaseAll();
        Host.Reset();
        try { Directory.Delete(Save, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }
}

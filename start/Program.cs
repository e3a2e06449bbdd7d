// The host program: it plays Unity's part for the game's scripts. It registers the game's three scenes
// by name with their root objects and components (Scenes.cs), loads the boot scene, runs the player loop
// and reads commands from its input, one a line:
//   press <action> | hold <action> [value] | release <action>   the controller (InControl action names)
//   frames <n> | wait <seconds>                                   let time pass
//   bind <key>                                                    a key (or control) for the action that listens for a binding
//   screen                                                        print the texts on the screen
//   actions                                                       list the action names
//   quit
// It prints what Debug.Log says. Options: --data <folder> (default: data/ of the repository),
// --save <folder> (default: a folder in the temporary directory).
using System;
using System.IO;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Always returns 0, whether input ran out, the game asked to quit or "quit" was typed.
    /// </summary>
    static int Main(string[] args)
    {
        // An explicit --data wins; otherwise the folder is searched for upward from the
        // executable.
        Host.DataFolder = Option(args, "--data") ?? FindData();
        Host.SaveFolder = Option(args, "--save") ?? Path.Combine(Path.GetTempPath(), "chemist-save");
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        // One frame runs before the first command is read.
        PlayerLoop.Frame();

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with '#' are skipped.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            // A number that does not parse prints "? " and the line, and reading goes on; other
            // exceptions leave Main.
            try { if (!Run(words)) break; }
            catch (FormatException) { Console.WriteLine("? " + line); }
        }
        return 0;
    }

    static bool Run(string[] w)
    {
        // A missing argument is "", so "press" alone reports that no action is named ''.
        string arg = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "press": Report(arg, HostInput.Press(arg)); break;
            case "hold": Report(arg, w.Length > 2 ? HostInput.Hold(arg, float.Parse(w[2])) : HostInput.Hold(arg)); break;
            case "release": Report(arg, HostInput.Release(arg)); break;
            case "frames": PlayerLoop.Run(int.Parse(arg)); break;
            // The invariant culture reads "0.5" as half a second on any locale.
            case "wait": PlayerLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "bind": if (!HostInput.Bind(arg)) Console.WriteLine("no action listens for a key, or no key named '" + arg + "'"); break;
            case "screen": Console.Write("--- screen ---\n" + Host.Screen() + "--------------\n"); break;
            case "actions": Console.WriteLine(string.Join(" ", HostInput.ActionNames())); break;
            case "quit": return false;
            default: Console.WriteLine("? " + string.Join(" ", w)); break;
        }
        return true;
    }

    static void Report(string action, int count)
    {
        if (count == 0) Console.WriteLine("no action named '" + action + "' (see: actions)");
    }

    static string Option(string[] args, string name)
    {
        int i = Array.IndexOf(args, name);
        // An option given last with no value gives null, as if it were absent.
        return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
    }

    static string FindData()
    {
        // Walks up from the executable's folder to the first one holding Game.csproj, e.g. from
        // bin/Debug to the repository root.
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "Game.csproj"))) return Path.Combine(dir.FullName, "data");
        // When nothing is found, "data" is resolved against the current directory.
        return "data";
    }
}

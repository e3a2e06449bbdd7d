/*
 * Gives each test its own temporary data folder with a save subfolder, points the static Host at
 * it, writes JSON assets into it, and on dispose resets Host and deletes the folder. Test
 * parallelization is disabled because Host's folders are shared static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh data and save folder for a test, and the frames that it runs.</summary>
public sealed class Engine : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    public Engine()
    {
        Directory.CreateDirectory(Data);
        Host.DataFolder = Data;
        Host.SaveFolder = Path.Combine(Data, "save");
    }

    public void WriteAsset(string path, string json)
    {
        var file = Path.Combine(Data, path + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, json);
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}

// The game's scenes as the host knows them: each scene's root objects and the game's components on each.
// Scene data (art, layout, the values set in the editor) is not in the repository: the engine stand-in
// fills the serialized fields that it would have set with blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Scenes
{
    public const string Boot = "Boot";

    static readonly Dictionary<string, (string name, string[] components)[]> scenes = new()
    {
        [Boot] = new[]
        {
            ("AssetsManager", new[] { "AddressablesManager", "ManagerHelper", "ChemistTextureAtlasPool", "AssetsManager" }),
        },
        ["MainMenu"] = new[]
        {
            ("UI", new[] { "UIController", "UIPrefabPool" }),
        },
        ["PermitScene"] = new[]
        {
            ("Game", new[] { "WorldPrefabPool", "RegionDataPool", "CampTentPool", "Game" }),
            ("PlayerCharacter", new[] { "PlayerCharacter" }),
            ("GameCamera", new[] { "GameCamera" }),
            ("RoomEditor", new[] { "RoomEditor" }),
            ("BattleController", new[] { "BattleController" }),
            ("DogieManager", new[] { "DogieManager", "DogieAI", "DogieStateController" }),
            ("FishingController", new[] { "FishingController" }),
            ("ChemistEventPlayer", new[] { "ChemistEventPlayer" }),
            ("ChemistEventHelper", new[] { "ChemistEventHelper" }),
            ("BirdManager", new[] { "BirdManager" }),
            ("MoundManager", new[] { "MoundManager" }),
            ("DuckManager", new[] { "DuckManager" }),
            ("ButterflyManager", new[] { "ButterflyManager" }),
            ("VibrationManager", new[] { "VibrationManager" }),
            ("AStar", new[] { "AstarPath", "AStarScanner" }),
            ("MCHouse", new[] { "MCHouseProps" }),
            ("MCHouseDoor", new[] { "Door" }),
        },
    };

    public static void Register()
    {
        var game = System.Reflection.Assembly.Load("Game");
        var engine = typeof(GameObject).Assembly;
        foreach (var (scene, roots) in scenes)
            SceneManager.Register(scene, () =>
            {
                foreach (var (name, components) in roots)
                {
                    var go = new GameObject(name);
                    foreach (var c in components)
                    {
                        var type = game.GetType(c) ?? engine.GetType(c);
                        if (type == null) Debug.LogWarning("scene " + scene + ": the class " + c + " is not in the build");
                        else go.AddComponent(type);
                    }
                }
            });
    }
}

// The game's scenes as the host knows them: each scene's root objects and the game's components on each.
// What the scenes held (layout, the values set in the editor) is read from data/Scenes/<scene>/ where the
// game needs it; the engine stand-in fills the other serialized fields with blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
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
            ("PlayerCharacter", new[] { "UnityEngine.CircleCollider2D", "PlayerCharacter" }),
            ("GameCamera", new[] { "GameCamera" }),
            ("WeatherManager", new[] { "WeatherManagerHelper" }),
            ("RoomEditor", new[] { "RoomEditor" }),
            ("BattleController", new[] { "BattleController" }),
            ("DogieManager", new[] { "DogieManager", "DogieAI", "DogieStateController" }),
            ("FishingController", new[] { "FishingController" }),
            ("Spot-City", new[] { "FishingSpot", "FishingInteractable" }),
            ("Cashier-Farmhouse", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("Cashier-Tailor", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("ArcadeMachine", new[] { "UnityEngine.BoxCollider2D", "ArcadeMachine" }),
            ("Cauldron", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("ResearchTable", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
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
            ("DLCObject", new[] { "DLCObject" }),
        }.Concat(TownNpcs()).ToArray(),
    };

    // The town's people: each stands in the scene as an object named after its NpcID, with its NPC class.
    static IEnumerable<(string, string[])> TownNpcs()
    {
        var own = new Dictionary<string, string> { ["DAN"] = "Dan", ["DEV"] = "Dev", ["FORREST"] = "Forrest", ["KIPPS"] = "Kipps",
            ["MYER"] = "Myer", ["RUE"] = "Rue", ["RUSSO"] = "Russo", ["YORN"] = "Yorn" };
        foreach (var id in new[] { "BUBBLE", "CASSANDRA", "DAN", "DEAN", "DERREK", "DEV", "FORREST", "GARRET", "HANNAH", "HELENE",
            "KIPPS", "LAURA", "LEANO", "LUCKE", "MARIELE", "MARTHA", "MATHEO", "MERCY", "MYER", "NOVA", "OLIVE", "OPALHEART",
            "OSMAN", "OTTMAR", "REYNER", "RUE", "RUNEHEART", "RUSSO", "SOCELLIA", "VICTOR", "XIAO", "YORN", "ZEKE" })
            yield return (id, new[] { own.TryGetValue(id, out var c) ? c : "NPC" });
    }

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

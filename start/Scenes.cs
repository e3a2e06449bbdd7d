// The game's scenes as the host knows them: each scene's root objects and the game's components on each.
// What the scenes held (layout, the values set in the editor) is read from data/Scenes/<scene>/ where the
// game needs it; the engine stand-in fills the other serialized fields with blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Register turns each entry of the table below into a callback, handed to SceneManager.Register
/// under the scene's name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Boot is the only scene name exposed as a constant; the others appear only as keys in the
    /// table.
    /// </summary>
    public const string Boot = "Boot";

    /// <summary>
    /// Each scene maps to its roots in creation order, and each root to component class names added
    /// in the listed order. Names starting with UnityEngine. are found in the engine's assembly,
    /// the rest in Game. PermitScene's fixed roots are followed by one root per town NPC from
    /// TownNpcs, turned into an array when the table is built.
    /// </summary>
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
            ("Cashier-RangerPost", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("Cashier-Blacksmith", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("Cashier-Carpenter", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("Cashier-TownHall", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("Cashier-MoonBrooch", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("Cashier-Bathhouse", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("Cashier-FishShop", new[] { "UnityEngine.BoxCollider2D", "Cashier" }),
            ("UpgradeObjects", new[] { "ClinicUpgradeObject", "CauldronUpgradeObject" }),
            ("ArcadeMachine", new[] { "UnityEngine.BoxCollider2D", "ArcadeMachine" }),
            ("Cauldron", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("ResearchTable", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("Clinic", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("ChemistEventPlayer", new[] { "ChemistEventPlayer" }),
            ("ChemistEventHelper", new[] { "ChemistEventHelper" }),
            ("BirdManager", new[] { "BirdManager" }),
            ("MoundManager", new[] { "MoundManager" }),
            ("DuckManager", new[] { "DuckManager" }),
            ("ButterflyManager", new[] { "ButterflyManager" }),
            ("VibrationManager", new[] { "VibrationManager" }),
            ("AStar", new[] { "AstarPath", "AStarScanner" }),
            ("MCHouse", new[] { "UnityEngine.BoxCollider2D", "MCHouseProps" }),
            ("MCHouseDoor", new[] { "Door" }),
            ("DLCObject", new[] { "DLCObject" }),
            ("QuestBoard", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("DeliveryBox", new[] { "UnityEngine.BoxCollider2D", "DeliveryBoxObject" }),
            ("Chest", new[] { "UnityEngine.BoxCollider2D", "ChestObject" }),
            ("Collectible", new[] { "UnityEngine.BoxCollider2D", "CollectibleObject" }),
            ("BadgeInfo", new[] { "UnityEngine.BoxCollider2D", "BadgeInfoObject" }),
            ("Album", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("Chair", new[] { "UnityEngine.BoxCollider2D", "ChairObject" }),
            ("Elevator", new[] { "UnityEngine.BoxCollider2D", "ElevatorObject" }),
            ("Stove", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("RoomEditorSpot", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("VendingMachine", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("PartTime-Church", new[] { "UnityEngine.BoxCollider2D", "PartTimeInteractObject" }),
            ("PartTime-PoliceStation", new[] { "UnityEngine.BoxCollider2D", "PartTimeInteractObject" }),
            ("PartTime-PostOffice", new[] { "UnityEngine.BoxCollider2D", "PartTimeInteractObject" }),
            ("Capsule-Note", new[] { "UnityEngine.BoxCollider2D", "CapsuleObject" }),
            ("BulletinBoard", new[] { "UnityEngine.BoxCollider2D", "BulletinBoard" }),
            ("EventObject-DogName", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("IRE_LANDSLIDE", new[] { "UpgradeObject" }),
            ("EventObject-EventCheat", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("EventObject-Credits", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("MC_HOUSE", new[] { "InteriorLocator" }),
            ("Portal_MC_HOME", new[] { "UnityEngine.BoxCollider2D", "AreaChangeTriggerObject" }),
            ("Bed", new[] { "UnityEngine.BoxCollider2D", "EventObject" }),
            ("FAST_TRAVEL_MOONBURY_TOWN_01", new[] { "UnityEngine.BoxCollider2D", "FastTravelActivePoint" }),
        }.Concat(TownNpcs()).ToArray(),
    };

    // The town's people: each stands in the scene as an object named after its NpcID, with its trigger and its NPC class.
    static IEnumerable<(string, string[])> TownNpcs()
    {
        // IDs listed here get their own class, and every other ID gets NPC: KIPPS resolves to
        // Kipps, BUBBLE to NPC. Each key of this map also appears in the list below.
        var own = new Dictionary<string, string> { ["DAN"] = "Dan", ["DEV"] = "Dev", ["FORREST"] = "Forrest", ["KIPPS"] = "Kipps",
            ["MYER"] = "Myer", ["RUE"] = "Rue", ["RUSSO"] = "Russo", ["YORN"] = "Yorn" };
        // The iterator runs once, when the static table is built and ToArray consumes it.
        foreach (var id in new[] { "BUBBLE", "CASSANDRA", "DAN", "DEAN", "DERREK", "DEV", "FORREST", "GARRET", "HANNAH", "HELENE",
            "KIPPS", "LAURA", "LEANO", "LUCKE", "MARIELE", "MARTHA", "MATHEO", "MERCY", "MYER", "NOVA", "OLIVE", "OPALHEART",
            "OSMAN", "OTTMAR", "REYNER", "RUE", "RUNEHEART", "RUSSO", "SOCELLIA", "VICTOR", "XIAO", "YORN", "ZEKE" })
            yield return (id, new[] { "UnityEngine.BoxCollider2D", own.TryGetValue(id, out var c) ? c : "NPC" });
    }

    /// <summary>
    /// Registers every scene in the table; no object is created until a callback runs.
    /// </summary>
    public static void Register()
    {
        // Assembly.Load uses the simple name Game and throws if that assembly cannot be found,
        // before any scene is registered.
        var game = System.Reflection.Assembly.Load("Game");
        // The assembly holding GameObject, searched for names that Game does not contain.
        var engine = typeof(GameObject).Assembly;
        // Each iteration declares fresh scene and roots variables, so every callback builds its
        // own scene's roots.
        foreach (var (scene, roots) in scenes)
            SceneManager.Register(scene, () =>
            {
                foreach (var (name, components) in roots)
                {
                    // Every run of the callback creates new objects; nothing here checks for roots
                    // made by an earlier run.
                    var go = new GameObject(name);
                    foreach (var c in components)
                    {
                        // GetType(string) needs the namespace-qualified name and returns null
                        // instead of throwing. A Game class with the same full name would win over
                        // the engine's.
                        var type = game.GetType(c) ?? engine.GetType(c);
                        // A class that cannot be found is reported and skipped. The root is still
                        // created and keeps the components that were found, so Cashier-Tailor
                        // without Cashier would hold only its BoxCollider2D.
                        if (type == null) Debug.LogWarning("scene " + scene + ": the class " + c + " is not in the build");
                        else go.AddComponent(type);
                    }
                }
            });
    }
}

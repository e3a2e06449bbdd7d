/*
 * Routes the player between the town, the plains and the bed in the house; other tests use these
 * routes too, and this file also checks the travel itself. ToThePlains, BackToTown and Sleep read
 * the live position through Player and take the current field into account. From inside the house
 * they first leave by walking to y 4500, and Sleep enters the house only when the player is
 * outside. The tests cover the portals and the dog, the bed's confirmation and the saved day, an
 * enemy's chase limit and the town's animals.
 */
using System.Linq;
using GlobalEnum;
using UnityEngine;
using Xunit;

public class TravelTests
{
    /// <summary>
    /// A property read again at each use, so it gives the position after the latest walk.
    /// </summary>
    static Vector3 Player => PlayerCharacter.Instance.POSITION;

    /// <summary>From the south lane or the house, down the town's road into the portal that leads to the plains.</summary>
    internal static void ToThePlains(GameRun game)
    {
        // Inside the house, walking to y 4500 leaves by its door, as the house test shows by
        // ending on the city field.
        if (RegionDataManager.GET_CURRENT_FIELD_ID == FieldID.MC_HOUSE) game.WalkTo(Player.x, 4500);
        game.WalkTo(Player.x, 4290);
        game.WalkTo(-9700, 4290);
        game.WalkTo(-9700, 4050);
        // The wait lets the change of field finish before the caller's next step.
        game.Wait(1.2f);
    }

    /// <summary>From where the plains' portal leaves the player, up into the portal back to town.</summary>
    internal static void BackToTown(GameRun game)
    {
        game.WalkTo(3000, 3120);
        game.Wait(1.2f);
    }

    /// <summary>To the bed (through the house's door when outside), a press on it, a press on "Go to sleep?"; the morning's tutorial closed.</summary>
    internal static void Sleep(GameRun game)
    {
        if (RegionDataManager.GET_CURRENT_FIELD_ID != FieldID.MC_HOUSE)
        {
            game.WalkTo(Player.x, 4290);
            game.WalkTo(-10650, 4290);
            game.WalkTo(-10650, 4565);
            // CONFIRM at the door takes the player inside, where the bed is reached.
            game.Press("CONFIRM_BUTTON", 1.5f);
        }
        game.WalkTo(-10650, 4760);
        game.Press("CONFIRM_BUTTON", 1.5f);
        game.Press("CONFIRM_BUTTON", 5f);
        // The navigation tutorial is closed only if it appears within half a second.
        if (game.WaitFor("TUTORIAL_NAVIGATION", 0.5f)) game.Press("CONFIRM_BUTTON", 1f);
    }

    [Fact]
    public void The_player_goes_to_the_plains_and_back_by_portals_and_the_dog_comes_along()
    {
        using var game = new GameRun();
        game.NewGame();
        var dog = DogieManager.Instance;

        ToThePlains(game);
        game.Wait(2f);
        Assert.Equal((MapRegion.PLAINS, FieldID.GENERAL_FIELD_1), (RegionDataManager.SelectedMapRegion, RegionDataManager.GET_CURRENT_FIELD_ID));
        // The dog must be within 60 units of the player after the change of field.
        Assert.InRange(Vector2.Distance(dog.POSITION, Player), 0f, 60f);

        BackToTown(game);
        game.Wait(2f);
        Assert.Equal((MapRegion.CITY, FieldID.MAP_CITY), (RegionDataManager.SelectedMapRegion, RegionDataManager.GET_CURRENT_FIELD_ID));
        // Back in town, the portal leaves the player between y 4150 and the south lane.
        Assert.InRange(Player.y, 4150f, 4290f);
        Assert.InRange(Vector2.Distance(dog.POSITION, Player), 0f, 60f);
    }

    [Fact]
    public void The_house_door_leads_to_the_bed_which_sleeps_only_when_confirmed_and_the_new_day_is_saved()
    {
        using var game = new GameRun();
        game.NewGame();
        game.WalkTo(-9700, 4290);
        game.WalkTo(-10650, 4290);
        game.WalkTo(-10650, 4565);
        game.Press("CONFIRM_BUTTON", 1.5f);
        Assert.Equal(FieldID.MC_HOUSE, RegionDataManager.GET_CURRENT_FIELD_ID);

        game.WalkTo(-10650, 4760);
        game.Press("CONFIRM_BUTTON", 1.5f);
        Assert.Contains("Go to sleep?", game.Screen);
        game.Press("CANCEL_BUTTON", 1f);
        Assert.DoesNotContain("Go to sleep?", game.Screen);
        Assert.Equal(1, TimeManager.GET_DAY_COUNT);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);

        game.Press("CONFIRM_BUTTON", 1.5f);
        game.Press("CONFIRM_BUTTON", 5f);
        Assert.Equal(2, TimeManager.GET_DAY_COUNT);
        // Save slot 1 holds day 2, so sleeping saved the new day.
        Assert.Equal(2, SaveSystemManager.LOAD(1).Result.dayCount);
        Assert.Equal(FieldID.MC_HOUSE, RegionDataManager.GET_CURRENT_FIELD_ID);

        game.Press("CONFIRM_BUTTON", 1f);
        game.WalkTo(Player.x, 4500);
        Assert.Equal(FieldID.MAP_CITY, RegionDataManager.GET_CURRENT_FIELD_ID);
    }

    [Fact]
    public void An_enemy_gives_up_the_chase_at_its_fields_edge_and_takes_it_up_again_inside()
    {
        using var game = new GameRun();
        BattleTests.GoToTheField(game);
        // The single enemy of the field that is active in the hierarchy.
        var blob = Object.FindObjectsOfType<Enemy>().Single(e => e.gameObject.activeInHierarchy);

        game.WalkTo(3660, 3000);
        game.Wait(1f);
        var stopped = blob.POSITION;
        game.Wait(3f);
        Assert.Equal(stopped, blob.POSITION);
        // It stopped west of x 3600 and more than 160 from the player, so the chase was given up
        // rather than ended by reaching the player.
        Assert.True(stopped.x < 3600f && Vector2.Distance(stopped, Player) > 160f);

        game.WalkTo(3560, 3000);
        game.Wait(2f);
        // Back inside the field, it moves more than 20 to the east of where it stopped.
        Assert.True(blob.POSITION.x > stopped.x + 20f);
    }

    [Fact]
    public void Birds_ducks_butterflies_and_farm_animals_appear_in_the_west_of_the_town_and_move()
    {
        using var game = new GameRun();
        game.NewGame();
        game.WalkTo(-9700, 4290);
        game.WalkTo(-10650, 4290);

        var animals = Object.FindObjectsOfType<AnimalSimple>();
        Assert.Equal(new[] { "Animal_Bird", "Animal_Butterfly", "Animal_Chicken", "Animal_Cow", "Animal_Duck", "Animal_Sheep" },
            animals.Select(a => a.GetType().Name).Distinct().OrderBy(n => n));
        // The positions are listed in the array's order, so each animal is later compared with its
        // own starting place.
        var before = animals.Select(a => a.transform.position).ToList();
        game.Wait(3f);
        Assert.All(animals.Select((a, i) => Vector2.Distance(a.transform.position, before[i])), d => Assert.True(d > 1f));
    }
}

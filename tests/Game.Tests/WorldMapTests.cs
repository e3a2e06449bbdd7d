/*
 * Runs the map travel path twice: once after the town's fast travel point has been opened by
 * walking to it and confirming, and once without. The map opens with SELECT, the cursor is steered
 * left until the town's label appears, and confirming either moves the player there and returns
 * game control or leaves them in place with the map still up.
 */
using FastTravelEnum;
using InControl;
using Xunit;

public class WorldMapTests
{
    const FastTravelID Town = FastTravelID.FAST_TRAVEL_MOONBURY_TOWN_01;

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void From_the_map_the_player_travels_to_a_fast_travel_point_only_once_it_is_open(bool open)
    {
        using var game = new GameRun();
        game.NewGame();
        if (open)
        {
            game.WalkTo(-9700, 4290);
            game.WalkTo(-10650, 4290);
            game.WalkTo(-10650, 4415);
            game.Press("CONFIRM_BUTTON", 1f);
            Assert.True(WorldMapManager.GET_FAST_TRAVEL_STATE_BY_ID(Town));
            Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
            game.Press("CANCEL_BUTTON", 1f);
            game.WalkTo(-10650, 4290);
            game.WalkTo(-9700, 4290);
            game.WalkTo(-9700, 4380);
        }
        Assert.Equal(open, WorldMapManager.GET_FAST_TRAVEL_STATE_BY_ID(Town));
        var start = PlayerCharacter.Instance.transform.position;

        game.Press("SELECT_BUTTON");
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        string pin = "[infoTxt] Location/" + Town;
        HostInput.Hold("Left");
        // Polls in 0.05 s steps for at most 1.5 s and stops as soon as the label shows, so a
        // closed point, which never shows it, runs the full time.
        for (float t = 0; t < 1.5f && !game.Screen.Contains(pin); t += 0.05f) game.Wait(0.05f);
        HostInput.Release("Left");
        Assert.Equal(open, game.Screen.Contains(pin));
        if (open)
        {
            // off the pin and back: its name goes and comes back
            game.Hold("Up", 0.3f);
            Assert.DoesNotContain(pin, game.Screen);
            HostInput.Hold("Down");
            for (float t = 0; t < 1.5f && !game.Screen.Contains(pin); t += 0.05f) game.Wait(0.05f);
            HostInput.Release("Down");
        }
        game.Press("CONFIRM_BUTTON", 3f);

        var at = PlayerCharacter.Instance.transform.position;
        var expected = open ? WorldMapManager.GET_FAST_TRAVEL_POSITION(Town) : start;
        // Only x and y are compared, so depth may differ.
        Assert.Equal((expected.x, expected.y), (at.x, at.y));
        Assert.Equal(open ? ControllerEnum.ControlType.GAME : ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.True(UIManager.GAME_HUD.isActive);
    }
}

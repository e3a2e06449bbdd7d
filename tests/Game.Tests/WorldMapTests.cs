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
            WorldMapManager.SAVE();
            SaveSystemManager.saveObject.fastTravelState[Town.ToString()] = true;
            WorldMapManager.LOAD(SaveSystemManager.saveObject);
        }
        var start = PlayerCharacter.Instance.transform.position;

        game.Press("SELECT_BUTTON");
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        string pin = "[infoTxt] Location/" + Town;
        HostInput.Hold("Right");
        for (float t = 0; t < 1f && !game.Screen.Contains(pin); t += 0.05f) game.Wait(0.05f);
        HostInput.Release("Right");
        Assert.Equal(open, game.Screen.Contains(pin));
        game.Press("CONFIRM_BUTTON", 3f);

        var at = PlayerCharacter.Instance.transform.position;
        var expected = open ? WorldMapManager.GET_FAST_TRAVEL_POSITION(Town) : start;
        Assert.Equal((expected.x, expected.y), (at.x, at.y));
        Assert.Equal(open ? ControllerEnum.ControlType.GAME : ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }
}

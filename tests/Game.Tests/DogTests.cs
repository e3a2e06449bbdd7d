using ItemEnum;
using UnityEngine;
using Xunit;

public class DogTests
{
    static float FP => PlayerData.GET_DOGIE_FP_POINT_PERCENT;

    /// <summary>Whistles the dog to sit and talks to it: the first time, its tutorial of four pages opens.</summary>
    static void TalkToTheDog(GameRun game)
    {
        game.Press("R2_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>Talks to the dog and reads the first-time tutorial to its last page and closes it: the dog's menu is open.</summary>
    static void OpenDogMenu(GameRun game)
    {
        TalkToTheDog(game);
        if (!game.Screen.Contains("TUTORIAL_DOG_INTRO")) return;
        for (int i = 0; i < 3; i++) game.Press("Right");
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>Picks Feed in the dog's menu; true when the dog's food list opens.</summary>
    static bool AskToFeed(GameRun game)
    {
        OpenDogMenu(game);
        game.Press("Right");
        game.Press("CONFIRM_BUTTON", 2f);
        return UIManager.DOG_FEEDING_UI.isActive;
    }

    /// <summary>Feeds the dog the first food of the list.</summary>
    static void Feed(GameRun game)
    {
        Assert.True(AskToFeed(game));
        game.Press("CONFIRM_BUTTON", 8f);
    }

    static void GiveFood(int qty) => PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemID.FOOD_GRILLED_FISH, qty));

    [Fact]
    public void The_dog_follows_the_player_gets_hungry_and_is_fed()
    {
        using var game = new GameRun();
        game.NewGame();
        var dog = DogieManager.Instance;
        game.Hold("Right", 3f);
        game.Wait(2f);
        Assert.InRange(Vector2.Distance(dog.POSITION, PlayerCharacter.Instance.POSITION), 0f, 60f);
        Assert.True(dog.POSITION.x > -9650f);

        GiveFood(2);
        dog.dogieHungry.SET();
        Time.timeScale = 10f;
        Assert.True(FishingTests.Until(game, () => dog.StateController.STATE == DOGIE_ENUM.DOGIE_STATE.HUNGRY, 30f));
        Time.timeScale = 1f;

        Feed(game);
        Assert.Equal(DOGIE_ENUM.DOGIE_STATE.NORMAL, dog.StateController.STATE);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_GRILLED_FISH));
        Assert.Equal((float)PlayerData.DOGIE_SETTING.COMMON_FEED_FP_POINT / PlayerData.DOGIE_SETTING.POINT_FP_1, FP);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void The_dog_takes_two_meals_a_day_and_refuses_a_third()
    {
        using var game = new GameRun();
        game.NewGame();
        GiveFood(3);
        Feed(game);
        Feed(game);
        float fp = FP;
        Assert.False(AskToFeed(game));
        game.Wait(4f);
        Assert.Equal(fp, FP);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_GRILLED_FISH));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void Petting_the_dog_adds_FP_once_a_day()
    {
        using var game = new GameRun();
        game.NewGame();
        for (int i = 0; i < 2; i++)
        {
            OpenDogMenu(game);
            game.Press("CONFIRM_BUTTON", 5f);
        }
        Assert.Equal((float)PlayerData.DOGIE_SETTING.PET_FP_POINT / PlayerData.DOGIE_SETTING.POINT_FP_1, FP);
        Assert.True(DogieManager.Instance.isPetToday);
    }

    [Fact]
    public void The_dog_answers_to_the_name_typed_in_the_dog_name_screen()
    {
        using var game = new GameRun();
        game.NewGame();
        UIManager.DOG_NAME_UI.Call(true);
        game.Wait(1f);
        // erase "Noxe", type B (row 0) and O (row 1), go down to OK, confirm the name
        foreach (var key in "EEEE RRRRRRRRRRR C DLL C DDDD C C".Replace(" ", ""))
            game.Press(key switch { 'E' => "ACTION_1_BUTTON", 'R' => "Right", 'L' => "Left", 'D' => "Down", _ => "CONFIRM_BUTTON" }, 0.2f);
        game.Wait(1f);
        Assert.Equal("BO", PlayerData.GetDogNameNoColor);
        game.Press("R2_BUTTON", 1f);
        Assert.Contains("[interactTextInfo] BO", game.Screen);
    }

    [Fact]
    public void The_dogs_first_time_tutorial_turns_its_pages_and_closes_only_on_the_last()
    {
        using var game = new GameRun();
        game.NewGame();
        TalkToTheDog(game);
        Assert.Contains("[Page1] This is Mika, your dog.", game.Screen);
        Assert.Contains("[totalTxt] 4", game.Screen);

        game.Press("Right");
        Assert.Contains("[Page2]", game.Screen);
        Assert.DoesNotContain("[Page1]", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[currentTxt] 2", game.Screen);
        game.Press("Right");
        game.Press("Right");
        Assert.Contains("[Page4]", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);

        Assert.DoesNotContain("TUTORIAL_DOG_INTRO", game.Screen);
        Assert.Contains("UI/UI_ANIM_INTERACTION_DOG_PET", game.Screen);
    }
}

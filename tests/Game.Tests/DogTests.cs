/*
 * Drives a fresh new game through the dog's interactions with the player's own button presses,
 * then checks game state and the text the host renders. The helpers build on each other:
 * TalkToTheDog whistles and talks, OpenDogMenu also gets past the first-time tutorial, AskToFeed
 * picks the feed entry, and Feed confirms the first food. Each step expects the one before it to
 * leave the dog's menu on its starting entry. Food goes into the bag directly through PlayerData.
 */
using ItemEnum;
using UnityEngine;
using Xunit;

public class DogTests
{
    /// <summary>
    /// Fraction of the dog's FP, compared below against one meal's or one petting's points divided
    /// by POINT_FP_1.
    /// </summary>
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
        // The tutorial shows only on the first talk; on later calls the menu is already open and
        // nothing more is pressed.
        if (!game.Screen.Contains("TUTORIAL_DOG_INTRO")) return;
        // Three Right presses turn page 1 to page 4, the last, where confirm closes it.
        for (int i = 0; i < 3; i++) game.Press("Right");
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>Picks Feed in the dog's menu; true when the dog's food list opens.</summary>
    static bool AskToFeed(GameRun game)
    {
        OpenDogMenu(game);
        // One Right from the menu's starting entry reaches Feed; the result is the feeding UI's
        // active flag, so a refusal returns false instead of failing here.
        game.Press("Right");
        game.Press("CONFIRM_BUTTON", 2f);
        return UIManager.DOG_FEEDING_UI.isActive;
    }

    /// <summary>Feeds the dog the first food of the list.</summary>
    static void Feed(GameRun game)
    {
        // Asserting here makes a refused meal fail at the feed step; the eight-second wait lets
        // the eating play out.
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
        // Raising Unity's time scale to 10 speeds up game time while the 30-second poll for hunger
        // runs; it is reset to 1 before feeding.
        Time.timeScale = 10f;
        Assert.True(FishingTests.Until(game, () => dog.StateController.STATE == DOGIE_ENUM.DOGIE_STATE.HUNGRY, 30f));
        Time.timeScale = 1f;

        Feed(game);
        Assert.Equal(DOGIE_ENUM.DOGIE_STATE.NORMAL, dog.StateController.STATE);
        // Two fish given, one eaten: 2 - 1 = 1.
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_GRILLED_FISH));
        // The float cast keeps the expected ratio fractional; FP holds exactly one common meal's
        // points.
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
        // Three given, two eaten, the refused third leaves 1.
        Assert.Equal(1, PlayerData.GetTotalItem(ItemID.FOOD_GRILLED_FISH));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void Petting_the_dog_adds_FP_once_a_day()
    {
        using var game = new GameRun();
        game.NewGame();
        // The first pass also closes the tutorial; confirm on the menu's starting entry pets, so
        // the dog is petted twice.
        for (int i = 0; i < 2; i++)
        {
            OpenDogMenu(game);
            game.Press("CONFIRM_BUTTON", 5f);
        }
        // Equal to one petting's points only: the second petting on the same day adds nothing.
        Assert.Equal((float)PlayerData.DOGIE_SETTING.PET_FP_POINT / PlayerData.DOGIE_SETTING.POINT_FP_1, FP);
        Assert.True(DogieManager.Instance.isPetToday);
    }

    [Fact]
    public void The_dog_answers_to_the_name_typed_in_the_dog_name_screen()
    {
        using var game = new GameRun();
        game.NewGame();
        // the dog's post right of the east lane plays the naming event
        ScreensTests.WalkToColumn(game, -8760, 4470);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.True(UIManager.DOG_NAME_UI.isActive);
        Assert.Contains("[targetText] B", game.Screen);
        // erase "Noxe", type B (row 0) and O (row 1), go down to OK, confirm the name
        foreach (var key in "EEEE RRRRRRRRRRR C DLL C DDDD C C".Replace(" ", ""))
            game.Press(key switch { 'E' => "ACTION_1_BUTTON", 'R' => "Right", 'L' => "Left", 'D' => "Down", _ => "CONFIRM_BUTTON" }, 0.2f);
        // The spaces in the key string are removed before pressing, and any letter other than E,
        // R, L or D maps to confirm; this wait lets the naming screen close and store the name.
        game.Wait(1f);
        Assert.Equal("BO", PlayerData.GetDogNameNoColor);
        Assert.Equal(EventState.COMPLETED, ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DOG_NAME));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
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
        // Confirm on a page before the last leaves the tutorial open, still on page 2.
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[currentTxt] 2", game.Screen);
        game.Press("Right");
        game.Press("Right");
        Assert.Contains("[Page4]", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);

        Assert.DoesNotContain("TUTORIAL_DOG_INTRO", game.Screen);
        Assert.Contains("UI/UI_ANIM_INTERACTION_DOG_PET", game.Screen);
    }

    [Fact]
    public void The_dog_finds_a_person_the_chemist_has_met_and_not_a_stranger()
    {
        using var game = new GameRun();
        game.NewGame();
        // Completing the introduction event directly marks Dan as met without playing his quest.
        ChemistEventManager.COMPLETE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_DAN_INTRODUCTION); // Dan met (as the quest tests meet him)
        var dog = DogieManager.Instance;
        OpenDogMenu(game);
        game.Press("Right");
        game.Press("Right");
        // Two Right presses from the starting entry reach the find entry; its list shows met
        // people by name and the others as question marks.
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[buttonTxt] NPC/DAN", game.Screen);
        Assert.Contains("[buttonTxt] ????????", game.Screen);

        // the first of the list, not met yet, can't be looked for
        game.Press("CONFIRM_BUTTON", 0.5f);
        Assert.True(UIManager.DOG_FIND_NPC_UI.isActive);
        Assert.False(dog.findingNPC);

        // The cursor starts on the first entry, so Dan's index in the active list gives the Down
        // presses: index 3 means three presses.
        for (int i = NPCManager.GET_ACTIVE_NPC_LIST.IndexOf(NPCEnum.NpcID.DAN); i > 0; i--) game.Press("Down", 0.2f);
        game.Press("CONFIRM_BUTTON", 0.5f);
        Assert.False(UIManager.DOG_FIND_NPC_UI.isActive);
        Assert.True(dog.findingNPC);

        // the player follows the dog until it has found the one it looks for (Dan, or Dev when Dan is out)
        var target = dog.targetNpc.transform.position;
        for (float t = 0; t < 30f && dog.findingNPC; t += 0.1f)
        {
            var at = PlayerCharacter.Instance.POSITION;
            // Within 120 units the player waits; otherwise x is closed first while it is more than
            // 30 off, then y. E.g. player (200,0), target (0,50): distance about 206, x gap 200,
            // player on the right, so Left.
            string key = Vector2.Distance(at, target) < 120f ? null : Mathf.Abs(at.x - target.x) > 30f ? (at.x > target.x ? "Left" : "Right") : (at.y > target.y ? "Down" : "Up");
            if (key == null) game.Wait(0.1f); else game.Hold(key, 0.1f);
        }
        Assert.False(dog.findingNPC);
        Assert.InRange(Vector2.Distance(dog.POSITION, target), 0f, 45f);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }
}

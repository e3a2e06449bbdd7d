using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class DiagnoseTests
{
    /// <summary>
    /// Same order as Arrows: index i of one is the same arrow as index i of the other, which the
    /// rhythm game's lookup relies on.
    /// </summary>
    static readonly string[] Directions = { "Down", "Right", "Up", "Left" };
    static readonly MiniGameEnum.MiniGameInputID[] Arrows = { MiniGameEnum.MiniGameInputID.DOWN, MiniGameEnum.MiniGameInputID.RIGHT,
        MiniGameEnum.MiniGameInputID.TOP, MiniGameEnum.MiniGameInputID.LEFT };

    /// <summary>A new game with two of each potion in the bag: the clinic opened at its door (by the south, west and north
    /// lanes), a night slept in the bed, and the next day its patients lie in the camp beds. The patients are drawn at
    /// random, and on a new game's second day Rue, not yet gone out of town, may be drawn and lie in no bed: such a game is
    /// started again.</summary>
    static GameRun ClinicOpenedAndSlept()
    {
        var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.POTION_WOUND_CLEANSER, 2), false);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.POTION_NEUTRALIZING_HERBAL, 2), false);
        game.WalkTo(-9700, 4290);
        game.WalkTo(-10450, 4290);
        game.WalkTo(-10450, 4650);
        // The clinic's door is at x -10040, west of the cauldron's -9880 on the same north lane.
        game.WalkTo(-10040, 4650);
        game.WalkTo(-10040, 4715);
        game.Press("CONFIRM_BUTTON", 2f);
        // The press at the door opens the clinic, level 1, with the player left standing at the
        // door.
        Assert.Equal(1, ChemistUpgradeManager.GET_CLINIC_LEVEL);
        Assert.True(Vector2.Distance(PlayerCharacter.Instance.transform.position, new Vector2(-10040, 4715)) < 1f);
        TravelTests.Sleep(game);
        // A drawn Rue has disease data but no bed; the run is thrown away and a new game drawn
        // until none is.
        if (DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(NPCEnum.NpcID.RUE) != null)
        {
            game.Dispose();
            return ClinicOpenedAndSlept();
        }
        // Every patient the tests may look for lies in a bed.
        Assert.All(DiseaseDataManager.GET_ALL_ACTIVE_DISEASE_DATA, d => Assert.NotNull(CampTentManager.GetBed(d.npcID)));
        return game;
    }

    /// <summary>From the house to a camp bed, and its patient talked to: the complaints (each shown whole, then gone
    /// on), the body (the diagnose tutorial closed the first time).</summary>
    static DiseaseData ToThePatient(GameRun game, string bedName)
    {
        var bed = Object.FindObjectsOfType<CampBedObject>().Single(b => b.name == bedName);
        NPC patient = bed.GetNpcOnBed;
        Assert.NotNull(patient);
        var disease = DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(patient.GetNpcID);

        // To the north lane from wherever the player stands, along it to the bed's x, then 35
        // below the bed to face it.
        game.WalkTo(PlayerCharacter.Instance.POSITION.x, 4650);
        game.WalkTo(bed.transform.position.x, 4650);
        game.WalkTo(bed.transform.position.x, bed.transform.position.y - 35);
        // Read before the talk: CloseTutorial waits for the tutorial only when it had not been
        // played before the screen opened.
        bool played = Played(TutorialEnum.TutorialID.DIAGNOSE);
        game.Press("CONFIRM_BUTTON", 2f);
        // Two presses a complaint: the first shows its text whole, the second goes on to the next.
        for (int i = 0; i < disease.symptomDataList.Count; i++)
        {
            game.Press("CONFIRM_BUTTON");
            game.Press("CONFIRM_BUTTON", 1f);
        }
        CloseTutorial(game, TutorialEnum.TutorialID.DIAGNOSE, played);
        return disease;
    }

    /// <summary>The first camp bed (by name) whose patient, not cured yet, has a symptom of the minigame.</summary>
    static string Bed(MiniGameEnum.MiniGameID miniGame) => Object.FindObjectsOfType<CampBedObject>().OrderBy(b => b.name)
        .First(b => b.GetNpcOnBed != null && DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(b.GetNpcOnBed.GetNpcID)?.symptomDataList.Any(s => s.miniGameID == miniGame) == true).name;

    static bool Played(TutorialEnum.TutorialID tutorial) => TutorialManager.GET_TUTORIAL_STATE(tutorial) == TutorialEnum.TutorialState.PLAYED;

    /// <summary>A tutorial that shows the first time only (not played before the screen opened): closed.</summary>
    static void CloseTutorial(GameRun game, TutorialEnum.TutorialID tutorial, bool playedBefore)
    {
        if (playedBefore) return;
        Assert.True(game.WaitFor("TUTORIAL_" + tutorial + "_TITLE", 10f), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>The magnifier down the body until it snaps onto the symptom, then pressed: the minigame of the symptom.</summary>
    static void ToTheSymptom(GameRun game, SymptomPointData symptom)
    {
        var magnifier = UIManager.DIAGNOSE_UI.GetComponentInChildren<DiagnoseMagnifier>(true);
        HostInput.Hold("Down");
        // At most 600 frames of holding Down; Assert.Same then checks the very symptom object, not
        // one alike.
        for (int f = 0; f < 600 && magnifier.GetCurrentSymptomPoint?.symptomPointData != symptom; f++) PlayerLoop.Frame();
        HostInput.Release("Down");
        Assert.Same(symptom, magnifier.GetCurrentSymptomPoint?.symptomPointData);
        game.Wait(0.5f);
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>The memory game (its tutorial closed): the blinking inputs watched on the screen and answered.</summary>
    static void PlayTheMemoryGame(GameRun game, bool playedBefore)
    {
        CloseTutorial(game, TutorialEnum.TutorialID.DIAGNOSE_MEMORY, playedBefore);
        var seen = new List<string>();
        string lit = null;
        // At most 600 looks of 0.1 s, about a minute, while the memory game is open.
        for (int g = 0; g < 600 && UIManager.DIAGNOSE_MEMORY_GAME.gameObject.activeSelf; g++)
        {
            game.Wait(0.1f);
            string screen = game.Screen, now = System.Array.Find(Directions, d => screen.Contains("memory: " + d));
            // A direction counts when it differs from the one lit at the last look, so one blink
            // seen over several looks counts once.
            if (now != null && now != lit) seen.Add(now);
            lit = now;
            // Answered in threes: after three blinks a pause for the sequence to end, then each
            // pressed with 0.6 s between.
            if (seen.Count < 3) continue;
            game.Wait(1.5f);
            foreach (var d in seen) game.Press(d, 0.6f);
            seen.Clear();
        }
        game.Wait(5f);
    }

    /// <summary>The dodge game (its tutorial closed): the player's row moved up out of the middle row that the objects
    /// come along, or left there.</summary>
    static void PlayTheDodgeGame(GameRun game, bool dodge, bool playedBefore)
    {
        CloseTutorial(game, TutorialEnum.TutorialID.DIAGNOSE_DODGE, playedBefore);
        // Without this press the player stays in the middle row and every object hits.
        if (dodge) game.Press("Up", 0.2f);
        Assert.Contains("dodge: life", game.Screen);
        for (int g = 0; g < 600 && UIManager.DIAGNOSE_DODGE_GAME.gameObject.activeSelf; g++) game.Wait(0.1f);
        game.Wait(5f);
    }

    /// <summary>The rhythm game (its tutorial closed): each note that reaches the cue pressed by its arrow (the first
    /// one by another arrow), or none pressed.</summary>
    static void PlayTheRhythmGame(GameRun game, bool press, bool playedBefore)
    {
        CloseTutorial(game, TutorialEnum.TutorialID.DIAGNOSE_RHYTHM, playedBefore);
        var rhythm = UIManager.DIAGNOSE_RHYTHM_GAME;
        var notes = rhythm.GetComponentsInChildren<RhythmObject>(true);
        int pressed = 0;
        // The game opens only after its tutorial; up to 300 frames are waited for that.
        for (int f = 0; f < 300 && !rhythm.gameObject.activeSelf; f++) PlayerLoop.Frame();
        Assert.True(rhythm.gameObject.activeSelf);
        for (int f = 0; f < 6000 && rhythm.gameObject.activeSelf; f++)
        {
            // A note counts as at the cue once it is active and its x has reached -6.
            var note = System.Array.Find(notes, n => n.isActive && n.GetObjectX >= -6);
            if (press && note != null)
                HostInput.Press(Directions[(System.Array.IndexOf(Arrows, note.GetInputID) + (pressed++ == 0 ? 1 : 0)) % 4]);
            PlayerLoop.Frame();
        }
        game.Wait(5f);
    }

    /// <summary>Each symptom found, diagnosed by its minigame (memory, dodge) and given its potion.</summary>
    static void Cure(GameRun game, DiseaseData disease)
    {
        var memory = disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.MEMORY);
        var dodge = disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.DODGE);

        bool played = Played(TutorialEnum.TutorialID.DIAGNOSE_MEMORY);
        ToTheSymptom(game, memory);
        PlayTheMemoryGame(game, played);
        // The won minigame leaves the symptom SICK; the confirm gives the potion and makes it
        // CURE.
        Assert.Equal(DiseaseEnum.SymptomState.SICK, memory.symptomState);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Equal(DiseaseEnum.SymptomState.CURE, memory.symptomState);

        played = Played(TutorialEnum.TutorialID.DIAGNOSE_DODGE);
        ToTheSymptom(game, dodge);
        PlayTheDodgeGame(game, true, played);
        Assert.Equal(DiseaseEnum.SymptomState.SICK, dodge.symptomState);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Equal(DiseaseEnum.SymptomState.CURE, dodge.symptomState);
    }

    [Fact]
    public void Patients_of_the_opened_clinic_are_diagnosed_through_two_minigames_and_cured_the_first_earns_trust_the_next_pays()
    {
        using var game = ClinicOpenedAndSlept();
        // A new game starts without the town's trust.
        Assert.False(PlayerData.GetTrustLevel);

        // the first patient cured: the prologue's event, then the mayor's word, the town's trust; no gold yet
        var first = ToThePatient(game, Bed(MiniGameEnum.MiniGameID.DODGE));
        Cure(game, first);
        Assert.True(game.WaitFor("UI/UI_DIAGNOSE_CURE_SUCCESS", 5f), game.Screen);
        // At most six presses through the cure screens until the mayor's line shows.
        for (int i = 0; i < 6 && !game.Screen.Contains("MYER/EVENT_NEUTRAL_SOCIAL_INTRO_01"); i++) game.Press("CONFIRM_BUTTON", 2f);
        Assert.True(game.WaitFor("MYER/EVENT_NEUTRAL_SOCIAL_INTRO_01", 10f), game.Screen);
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON", 2f);
        Assert.True(NPCManager.GET_NPC_DATA(first.npcID).GetHealthData.isCure);
        Assert.Null(DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(first.npcID));
        Assert.True(PlayerData.GetTrustLevel);
        // Still the 500 a new game's player has, as in the lost-game test: the first cure pays
        // nothing.
        Assert.Equal(500, PlayerData.GetGold);

        // the next one: the diagnosis complete, the patient's thanks, the reward
        var second = ToThePatient(game, Bed(MiniGameEnum.MiniGameID.DODGE));
        Cure(game, second);
        Assert.True(game.WaitFor("UI/UI_DIAGNOSE_CURE_SUCCESS", 5f), game.Screen);
        for (int i = 0; i < 4; i++) game.Press("CONFIRM_BUTTON", 2f);
        game.Wait(2f);

        Assert.True(NPCManager.GET_NPC_DATA(second.npcID).GetHealthData.isCure);
        // Two of each potion were in the bag and each of the two cures used one of each.
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_WOUND_CLEANSER));
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_NEUTRALIZING_HERBAL));
        Assert.True(PlayerData.GetGold > 500, "gold " + PlayerData.GetGold);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_CLOVE));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void A_lost_dodge_game_leaves_the_symptom_undiagnosed_and_the_patient_sick_in_the_journal()
    {
        using var game = ClinicOpenedAndSlept();
        var disease = ToThePatient(game, Bed(MiniGameEnum.MiniGameID.DODGE));
        var dodge = disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.DODGE);

        // every object of the middle row hits: the lives run out
        ToTheSymptom(game, dodge);
        PlayTheDodgeGame(game, false, false);
        game.Press("CANCEL_BUTTON", 1f);

        // A lost game leaves the symptom at DIAGNOSE, shown but not found out, and no potion is
        // taken.
        Assert.Equal(DiseaseEnum.SymptomState.DIAGNOSE, dodge.symptomState);
        Assert.False(dodge.isHidden);
        Assert.Contains(disease, DiseaseDataManager.GET_ALL_NPC_DIAGNOSE_DATA);
        Assert.False(NPCManager.GET_NPC_DATA(disease.npcID).GetHealthData.isCure);
        Assert.Equal(2, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_NEUTRALIZING_HERBAL));
        Assert.Equal(500, PlayerData.GetGold);
        // The cancel has closed every screen.
        Assert.Equal(0, UIManager.ACTIVE_UI_COUNT);
    }

    [Fact]
    public void Without_the_clinic_a_new_day_makes_no_one_sick()
    {
        using var game = new GameRun();
        game.NewGame();
        TimeManager.StartANewDay(false);
        game.Wait(1f);

        // One new day after a new game is Tuesday.
        Assert.Equal(TimeEnum.DayID.TUESDAY, TimeManager.GET_DAY_ID);
        Assert.Empty(DiseaseDataManager.GET_ALL_ACTIVE_DISEASE_DATA);
        Assert.All(Object.FindObjectsOfType<CampBedObject>(), b => Assert.Null(b.GetNpcOnBed));
    }

    [Fact]
    public void A_racing_heart_is_diagnosed_through_the_rhythm_game_the_notes_let_pass_miss_a_note_missed_then_the_rest_hit_succeed_and_the_balm_cures_it()
    {
        using var game = ClinicOpenedAndSlept();
        var disease = ToThePatient(game, Bed(MiniGameEnum.MiniGameID.RHYTHM));
        var heart = disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.RHYTHM);

        ToTheSymptom(game, heart);
        // No arrow pressed: every note passes, and the symptom stays at DIAGNOSE.
        PlayTheRhythmGame(game, false, false);
        Assert.Equal(DiseaseEnum.SymptomState.DIAGNOSE, heart.symptomState);

        // the magnifier still on it: pressed again
        game.Press("CONFIRM_BUTTON", 1f);
        // Its tutorial was closed on the first play, so it is not waited for now.
        PlayTheRhythmGame(game, true, true);
        Assert.Equal(DiseaseEnum.SymptomState.SICK, heart.symptomState);
        // The diagnose screen is still open for the potion to be given.
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);

        // given its potion, the relaxing balm
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.POTION_RELAXING_BALM, 1), false);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Equal(DiseaseEnum.SymptomState.CURE, heart.symptomState);
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_RELAXING_BALM));
    }

    [Fact]
    public void The_cauldron_counts_only_the_potions_that_a_diagnosed_patient_still_needs()
    {
        // the racing heart diagnosed, with no balm in the bag; two of each other potion in it, that no patient needs yet
        using var game = ClinicOpenedAndSlept();
        var disease = ToThePatient(game, Bed(MiniGameEnum.MiniGameID.RHYTHM));
        ToTheSymptom(game, disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.RHYTHM));
        PlayTheRhythmGame(game, true, false);
        game.Press("CANCEL_BUTTON", 1f);
        game.Press("CANCEL_BUTTON", 1f);
        game.WalkTo(PlayerCharacter.Instance.POSITION.x, 4650);
        CraftingTests.WalkToTheCauldron(game);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);

        // One count line only: the potions already in the bag, that no patient needs yet, are not
        // counted.
        var counts = game.Screen.Split('\n').Where(l => l.Contains("[potionCnt]"));
        Assert.Equal("[potionCnt] 1", Assert.Single(counts));
        Assert.Contains("[potionCnt] 1\n[buttonTxt] Item/POTION_RELAXING_BALM_NAME", game.Screen);
    }

    [Fact]
    public void The_journal_lists_the_requests_below_the_patients_and_their_title_and_tracks_the_request_chosen()
    {
        // a patient talked to, and two requests taken at the board: the first taken is tracked
        using var game = ClinicOpenedAndSlept();
        ToThePatient(game, Bed(MiniGameEnum.MiniGameID.DODGE));
        game.Press("CANCEL_BUTTON", 1f);
        game.WalkTo(PlayerCharacter.Instance.POSITION.x, 4650);
        game.WalkTo(-10450, 4650);
        game.WalkTo(-10450, 4290);
        game.WalkTo(-9600, 4290);
        game.WalkTo(-9600, 4235);
        ObjectsTests.TakeTheFirstRequest(game);
        game.Press("CONFIRM_BUTTON", 2f);
        game.Press("Down");
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CONFIRM_BUTTON", 1f);
        game.Press("CANCEL_BUTTON", 1f);
        // Of the two requests taken, the first is the one tracked.
        Assert.Equal(ChemistQuestEnum.ChemistQuestID.QUEST_BOARD_DELIVERY_MATERIAL_01, QuestDataManager.GET_TARGET_QUEST.GetQuestIDEnum);

        // the journal: past the patients and the requests' title to the second request, which is shown and tracked
        game.Press("START_BUTTON", 1f);
        // Counted from the first patient's row: one press a patient, one for the requests' title,
        // one for the first request; with three patients, five presses reach the second request.
        for (int i = 0; i < DiseaseDataManager.GET_ALL_NPC_DIAGNOSE_DATA.Count + 2; i++) game.Press("Down");
        Assert.Contains("[questDetailTxt] Quest/QUEST_BOARD_PUBLIC_SERVICE_01_DETAIL", game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Equal(ChemistQuestEnum.ChemistQuestID.QUEST_BOARD_PUBLIC_SERVICE_01, QuestDataManager.GET_TARGET_QUEST.GetQuestIDEnum);
    }
}

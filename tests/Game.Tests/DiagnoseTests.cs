using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class DiagnoseTests
{
    static readonly string[] Directions = { "Down", "Right", "Up", "Left" };

    /// <summary>A new game with the clinic built (the carpenter's upgrade) and the two potions in the bag; the next day
    /// starts and the clinic's patients lie in the camp beds. The player walks (by the south, west and north lanes) to
    /// the first bed and talks to its patient: the complaints (each shown whole, then gone on), the body (the diagnose
    /// tutorial closed). The first patient's cure (the prologue's) has been played, as its event shows.</summary>
    static GameRun AtThePatient(out DiseaseData disease)
    {
        var game = new GameRun();
        game.NewGame();
        ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CLINIC_00, true);
        ChemistEventManager.COMPLETE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.POTION_WOUND_CLEANSER, 1), false);
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.POTION_NEUTRALIZING_HERBAL, 1), false);
        TimeManager.StartANewDay(false);
        game.Wait(1f);
        game.Press("CONFIRM_BUTTON", 1f);

        var bed = Object.FindObjectsOfType<CampBedObject>().Single(b => b.name == "CampBed_1");
        NPC patient = bed.GetNpcOnBed;
        Assert.NotNull(patient);
        disease = DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(patient.GetNpcID);
        GiveTheNpcItsTrigger(patient);

        game.WalkTo(-9700, 4290);
        game.WalkTo(-10450, 4290);
        game.WalkTo(-10450, 4650);
        game.WalkTo(bed.transform.position.x, 4650);
        game.WalkTo(bed.transform.position.x, bed.transform.position.y - 35);
        game.Press("CONFIRM_BUTTON", 2f);
        for (int i = 0; i < disease.symptomDataList.Count; i++)
        {
            game.Press("CONFIRM_BUTTON");
            game.Press("CONFIRM_BUTTON", 1f);
        }
        CloseTutorial(game, "DIAGNOSE");
        return game;
    }

    /// <summary>The town's people get their colliders with the NPC issue (14); until then the patient gets the same
    /// trigger here, so that the player's interaction finds it.</summary>
    static void GiveTheNpcItsTrigger(NPC npc)
    {
        if (npc.GetComponent<Collider2D>() != null) return;
        var box = npc.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(32, 32);
    }

    static void CloseTutorial(GameRun game, string tutorial)
    {
        Assert.True(game.WaitFor("TUTORIAL_" + tutorial + "_TITLE", 10f), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>The magnifier down the body until it snaps onto the symptom, then pressed: the minigame of the symptom.</summary>
    static void ToTheSymptom(GameRun game, SymptomPointData symptom)
    {
        var magnifier = UIManager.DIAGNOSE_UI.GetComponentInChildren<DiagnoseMagnifier>(true);
        HostInput.Hold("Down");
        for (int f = 0; f < 600 && magnifier.GetCurrentSymptomPoint?.symptomPointData != symptom; f++) PlayerLoop.Frame();
        HostInput.Release("Down");
        Assert.Same(symptom, magnifier.GetCurrentSymptomPoint?.symptomPointData);
        game.Wait(0.5f);
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>The memory game (its tutorial closed): the blinking inputs watched on the screen and answered.</summary>
    static void PlayTheMemoryGame(GameRun game)
    {
        CloseTutorial(game, "DIAGNOSE_MEMORY");
        var seen = new List<string>();
        string lit = null;
        for (int g = 0; g < 600 && UIManager.DIAGNOSE_MEMORY_GAME.gameObject.activeSelf; g++)
        {
            game.Wait(0.1f);
            string screen = game.Screen, now = System.Array.Find(Directions, d => screen.Contains("memory: " + d));
            if (now != null && now != lit) seen.Add(now);
            lit = now;
            if (seen.Count < 3) continue;
            game.Wait(1.5f);
            foreach (var d in seen) game.Press(d, 0.6f);
            seen.Clear();
        }
        game.Wait(5f);
    }

    /// <summary>The dodge game (its tutorial closed): the player's row moved up out of the middle row that the objects
    /// come along, or left there.</summary>
    static void PlayTheDodgeGame(GameRun game, bool dodge)
    {
        CloseTutorial(game, "DIAGNOSE_DODGE");
        if (dodge) game.Press("Up", 0.2f);
        Assert.Contains("dodge: life", game.Screen);
        for (int g = 0; g < 600 && UIManager.DIAGNOSE_DODGE_GAME.gameObject.activeSelf; g++) game.Wait(0.1f);
        game.Wait(5f);
    }

    [Fact]
    public void A_clinic_patient_is_diagnosed_through_two_minigames_cured_with_the_potions_of_her_symptoms_and_pays()
    {
        using var game = AtThePatient(out var disease);
        var memory = disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.MEMORY);
        var dodge = disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.DODGE);
        Assert.False(PlayerData.GetTrustLevel);

        // each symptom: found, diagnosed by its minigame, then given its potion
        ToTheSymptom(game, memory);
        PlayTheMemoryGame(game);
        Assert.Equal(DiseaseEnum.SymptomState.SICK, memory.symptomState);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Equal(DiseaseEnum.SymptomState.CURE, memory.symptomState);

        ToTheSymptom(game, dodge);
        PlayTheDodgeGame(game, true);
        Assert.Equal(DiseaseEnum.SymptomState.SICK, dodge.symptomState);
        game.Press("CONFIRM_BUTTON", 3f);
        Assert.Equal(DiseaseEnum.SymptomState.CURE, dodge.symptomState);

        // the diagnosis complete, the patient's thanks, the reward
        Assert.True(game.WaitFor("UI/UI_DIAGNOSE_CURE_SUCCESS", 5f), game.Screen);
        for (int i = 0; i < 4; i++) game.Press("CONFIRM_BUTTON", 2f);
        game.Wait(2f);

        Assert.True(NPCManager.GET_NPC_DATA(disease.npcID).GetHealthData.isCure);
        Assert.Null(DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(disease.npcID));
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_WOUND_CLEANSER));
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_NEUTRALIZING_HERBAL));
        Assert.True(PlayerData.GetGold > 500, "gold " + PlayerData.GetGold);
        Assert.True(PlayerData.GetTrustLevel);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_CLOVE));
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
    }

    [Fact]
    public void A_lost_dodge_game_leaves_the_symptom_undiagnosed_and_the_patient_sick_in_the_journal()
    {
        using var game = AtThePatient(out var disease);
        var dodge = disease.symptomDataList.Single(s => s.miniGameID == MiniGameEnum.MiniGameID.DODGE);

        // every object of the middle row hits: the lives run out
        ToTheSymptom(game, dodge);
        PlayTheDodgeGame(game, false);
        game.Press("CANCEL_BUTTON", 1f);

        Assert.Equal(DiseaseEnum.SymptomState.DIAGNOSE, dodge.symptomState);
        Assert.False(dodge.isHidden);
        Assert.Contains(disease, DiseaseDataManager.GET_ALL_NPC_DIAGNOSE_DATA);
        Assert.False(NPCManager.GET_NPC_DATA(disease.npcID).GetHealthData.isCure);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_NEUTRALIZING_HERBAL));
        Assert.Equal(500, PlayerData.GetGold);
        Assert.Equal(0, UIManager.ACTIVE_UI_COUNT);
    }

    [Fact]
    public void Without_the_clinic_a_new_day_makes_no_one_sick()
    {
        using var game = new GameRun();
        game.NewGame();
        TimeManager.StartANewDay(false);
        game.Wait(1f);

        Assert.Equal(TimeEnum.DayID.TUESDAY, TimeManager.GET_DAY_ID);
        Assert.Empty(DiseaseDataManager.GET_ALL_ACTIVE_DISEASE_DATA);
        Assert.All(Object.FindObjectsOfType<CampBedObject>(), b => Assert.Null(b.GetNpcOnBed));
    }
}

using System.Collections.Generic;
using InControl;
using UnityEngine;
using Xunit;

public class DiagnoseTests
{
    const NPCEnum.NpcID Patient = NPCEnum.NpcID.LAURA;
    static readonly string[] Directions = { "Down", "Right", "Up", "Left" };

    static SymptomPointData Symptom => DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(Patient).symptomDataList[0];

    /// <summary>A new game; the patient falls sick (as on a disease day) and lies in a clinic bed, where the player
    /// talks to her: she complains (the first press shows it whole, the second goes on), the body shows (the
    /// diagnose tutorial closed).</summary>
    static GameRun AtThePatient()
    {
        var game = new GameRun();
        game.NewGame();
        PlayerData.AddItem(ItemDataManager.CREATE_ITEM_DATA(ItemEnum.ItemID.POTION_WOUND_CLEANSER, 1), false);
        DiseaseDataManager.ASSIGN_DISEASE_FOR_NPC(Patient);
        var npc = NPCManager.GET_NPC(Patient);
        npc.Sleep(Object.FindObjectOfType<CampBedObject>());
        npc.Interact(PlayerCharacter.Instance);
        game.Wait(2f);
        game.Press("CONFIRM_BUTTON");
        game.Press("CONFIRM_BUTTON", 1f);
        CloseTutorial(game, "DIAGNOSE");
        return game;
    }

    static void CloseTutorial(GameRun game, string tutorial)
    {
        Assert.True(game.WaitFor("TUTORIAL_" + tutorial + "_TITLE", 10f), game.Screen);
        game.Press("CONFIRM_BUTTON", 1f);
    }

    /// <summary>The magnifier down the body until it finds the symptom, then the memory game (its tutorial closed):
    /// the blinking inputs watched on the screen and answered, rightly or with one wrong input a round.</summary>
    static void DiagnoseWithTheMemoryGame(GameRun game, bool right)
    {
        HostInput.Hold("Down");
        for (int f = 0; f < 300 && Symptom.isHidden; f++) PlayerLoop.Frame();
        HostInput.Release("Down");
        game.Wait(0.5f);
        game.Press("CONFIRM_BUTTON", 1f);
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
            if (right) foreach (var d in seen) game.Press(d, 0.6f);
            else game.Press(Directions[(System.Array.IndexOf(Directions, seen[0]) + 1) % 4], 0.6f);
            seen.Clear();
        }
        game.Wait(3f);
    }

    [Fact]
    public void A_patient_is_diagnosed_by_the_memory_game_and_cured_with_the_potion_of_her_symptom()
    {
        using var game = AtThePatient();

        DiagnoseWithTheMemoryGame(game, true);
        Assert.Equal(DiseaseEnum.SymptomState.SICK, Symptom.symptomState);
        // the potion on the symptom, the diagnosis complete, the patient's thanks
        for (int i = 0; i < 6; i++) game.Press("CONFIRM_BUTTON", 2f);
        game.Wait(3f);

        Assert.True(NPCManager.GET_NPC_DATA(Patient).GetHealthData.isCure);
        Assert.Null(DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(Patient));
        Assert.Equal(0, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_WOUND_CLEANSER));
        Assert.Equal(EventState.COMPLETED, ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04));
    }

    [Fact]
    public void A_failed_memory_game_leaves_the_symptom_undiagnosed_and_the_patient_sick_in_the_journal()
    {
        using var game = AtThePatient();

        DiagnoseWithTheMemoryGame(game, false);
        game.Press("CANCEL_BUTTON", 1f);

        Assert.Equal(DiseaseEnum.SymptomState.DIAGNOSE, Symptom.symptomState);
        Assert.False(Symptom.isHidden);
        Assert.Contains(DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(Patient), DiseaseDataManager.GET_ALL_NPC_DIAGNOSE_DATA);
        Assert.False(NPCManager.GET_NPC_DATA(Patient).GetHealthData.isCure);
        Assert.Equal(1, PlayerData.GetTotalItem(ItemEnum.ItemID.POTION_WOUND_CLEANSER));
        Assert.Equal(0, UIManager.ACTIVE_UI_COUNT);
    }
}

/*
 * Bathhouse menu: opening it shows all of its layouts, and confirming with X hides them and plays
 * one bath event chosen at random from a fixed list. When the event calls back, ResumeGame locks
 * input, advances time by hourSpend hours, restores part of the player's health and stamina,
 * closes the menu and counts one bath toward achievements, then reopens input after a short delay.
 */
using System.Collections.Generic;
public class BathhouseUI : ChemistCustomUI {
    private List<ChemistEventEnum.ChemistEventID> eventIDList;
    [UnityEngine.SerializeField]
    private int hourSpend;
    [UnityEngine.SerializeField]
    private float staminaRestorePercentage;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        eventIDList = new List<ChemistEventEnum.ChemistEventID>();
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_01);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_02);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_03);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_04);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_05);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_06);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_06);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_08);
        eventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_BATH_09);
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        
        ShowLayout(-1);
    }

    public override void OnXButtonPress()
    {
        HideLayout(-1);
        // With int bounds Random.Range excludes the upper bound, so the index runs from 0 to Count
        // - 1.
        ChemistEventManager.PLAY_EVENT(eventIDList[UnityEngine.Random.Range(0, eventIDList.Count)], () => ResumeGame());
    }

    public override void OnCircleButtonPress()
    {
        base.OnCircleButtonPress();
    }

    private void ResumeGame()
    {
        ControllerManager.CONTROL_ACTIVE = false;
        TimeManager.SKIP_TIME(hourSpend);

        PlayerCharacter playerCharacter = (PlayerCharacter)World.GET_PLAYER;

        // Health and stamina both use staminaRestorePercentage of their maximum, rounded: a max of
        // 100 at 0.25 gives 25.
        int healthValue = UnityEngine.Mathf.RoundToInt(playerCharacter.characterStatus.maxHealth * staminaRestorePercentage);
        int staminaValue = UnityEngine.Mathf.RoundToInt(playerCharacter.characterStatus.maxStamina * staminaRestorePercentage);
        playerCharacter.characterStatus.CalculateStatus(healthValue, 0, 0, 0.0f);
        playerCharacter.characterStatus.CalculateStatus(0, staminaValue, 0, 0.0f);

        Remove();
        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.BATH, 1);

        // Input stays off for 0.1 s after the menu is removed.
        LeanTween.value(0.0f, 1.0f, 0.1f).setOnComplete(() => {
            ControllerManager.CONTROL_ACTIVE = true;
        });
    }
}

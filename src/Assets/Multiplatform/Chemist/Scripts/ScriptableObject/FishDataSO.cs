/*
 * ScriptableObject asset for one fish, holding its ID, find type, weather, weight tier, experience
 * and struggle tuning read through getters. GetFish rolls a weight and compares it with the record
 * kept by FishingManager. It then updates that record and the fishing experience, posts a journal
 * notification on a new best, and returns a FishCaught with the localized name. The chest subclass
 * adds its rewards after this base step.
 */
using System.Collections.Generic;
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Fish Data", fileName = "FishData_")]
public class FishDataSO : ScriptableObject
{
    public enum FishFindType
    {
        NORMAL,
        CHEST
    }

    [System.Serializable]
    public class FishTier
    {
        public float weightMin;
        public float weightMax;
    }

    [System.Serializable]
    public class FishChanceDict : SerializableDictionaryBase<MiniGameEnum.FishBehavior, int> { }

    public MiniGameEnum.FishID ID;
    public FishFindType fishType;
    public TimeEnum.WeatherState weatherState;

    [Header("Tier")]
    [SerializeField] private FishTier fishTier;
    [SerializeField] private int fishExp;

    [Header("Struggle")]
    [SerializeField] private float durationPlaying;
    [SerializeField] private float delayForCounter;
    [SerializeField] private float penaltyStruggleTime;
    [SerializeField] private Vector2 coldDownDecisionsStruggle;
    [SerializeField] private Vector2 coldDownDecisionsIdle;
    [SerializeField] private FishChanceDict fishChanceWhileNoTired;
    [SerializeField] private FishChanceDict fishChanceWhileTired;
    [SerializeField] private List<GlobalEnum.Direction> listDirectionCanMoved_ToMC;

    public FishTier FISH_TIER => fishTier;
    public float DurationPlaying => durationPlaying;
    public float DelayForCounter => delayForCounter;
    public float PenaltyStruggleTime => penaltyStruggleTime;
    public Vector2 ColdDownDecisionsStruggle => coldDownDecisionsStruggle;
    public Vector2 ColdDownDecisionsIdle => coldDownDecisionsIdle;
    public FishChanceDict FishChanceWhileNoTired => fishChanceWhileNoTired;
    public FishChanceDict FishChanceWhileTired => fishChanceWhileTired;
    public List<GlobalEnum.Direction> ListDirectionCanMoved_ToMC => listDirectionCanMoved_ToMC;

    public virtual FishCaught GetFish()
    {
        // Float Random.Range includes both ends, so weightMin 2 and weightMax 5 can give any
        // weight from 2 to 5.
        float lbs = Random.Range(fishTier.weightMin, fishTier.weightMax);
        FishRecord record = FishingManager.GetFishRecord(ID);
        // A missing record always counts as a new best. An equal weight does not: with a best of
        // 3.2, a roll of 3.2 keeps the old best.
        bool isBest = record == null || lbs > record.BEST_LBS;
        float bestLbs = isBest ? lbs : record.BEST_LBS;

        // The record and the experience change on every call, so GetFish cannot be used to preview
        // a catch without altering FishingManager state.
        FishingManager.FishRecordListUpdate(ID, bestLbs);
        FishingManager.AddFishExp(FishingManager.GetFishingRodLevel(), fishExp);
        if (isBest)
            JournalNotificationManager.ADD_NOTIFICATION(ID, record != null);

        FishCaught fishCaught = new FishCaught();
        fishCaught.FISH_ID = ID;
        fishCaught.FISH_NAME = FungsiJagat.GetLocalizeText("Fish/" + ID.ToString() + "_NAME");
        fishCaught.LBS = lbs;
        fishCaught.LBS_BEST = bestLbs;
        fishCaught.IS_BEST = isBest;
        return fishCaught;
    }
}

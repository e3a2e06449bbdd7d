/*
 * Tuning values for two mini games, each in its own asset type: a diagnose rhythm game and a dodge
 * game. Each has a speed, a pattern count and a score multiplier, plus spawn rate or penalty
 * settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DIAGNOSE_RHYTHM_SETTING", menuName = "Chemist/Settings/DiagnoseRhythmController")]
public class DiagnoseRhythmSetting : ScriptableObject
{
    #region DIAGNOSE RHYTHM

    public float            SPEED = 1;

    public float            SPAWN_RATE = 1;

    public int              PATTERN_COUNT = 5;

    public int              SCORE_MULTIPLIER = 10;

    #endregion

}

/// <summary>
/// Separate asset type with its own menu entry, holding the dodge game's speed, score increase,
/// penalty, pattern count and multiplier.
/// </summary>
[CreateAssetMenu(fileName = "DODGE_GAME_SETTING", menuName = "Chemist/Settings/DodgeGameSetting")]
public class DodgeGameSetting : ScriptableObject
{
    public float SPEED = 1f;


    public float SCORE_MULTI_INCREASE = 1;

    public float PENALTY_VALUE = 1;

    public int PATTERN_COUNT = 5;

    public float SCORE_MULTIPLIER = 0.5f;
    
}
